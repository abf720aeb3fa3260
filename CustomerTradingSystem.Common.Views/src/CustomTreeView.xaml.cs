using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Common.Views.Models;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 勾选树：勾选或取消一个节点时，其下级节点随之改变
    /// </summary>
    public partial class CustomTreeView : UserControl
    {
        private IList<TreeModel> m_ItemsSourceData = new List<TreeModel>();

        public CustomTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 树的数据
        /// </summary>
        public IList<TreeModel> ItemsSourceData
        {
            get { return m_ItemsSourceData; }
            set
            {
                m_ItemsSourceData = value;
                treeView.ItemsSource = value;
            }
        }

        /// <summary>
        /// 全部勾选的节点，只看节点自身的状态
        /// </summary>
        public IList<TreeModel> CheckedItemsIgnoreRelation()
        {
            return FindItems(m_ItemsSourceData, true, new List<TreeModel>());
        }

        /// <summary>
        /// 全部未勾选的节点，只看节点自身的状态
        /// </summary>
        public IList<TreeModel> UnCheckedItemsIgnoreRelation()
        {
            return FindItems(m_ItemsSourceData, false, new List<TreeModel>());
        }

        /// <summary>
        /// 勾选全部节点
        /// </summary>
        public void CheckedAllMenu()
        {
            foreach (TreeModel item in m_ItemsSourceData)
            {
                SetChecked(item, true);
            }
        }

        private static IList<TreeModel> FindItems(IList<TreeModel> items, bool isChecked, IList<TreeModel> found)
        {
            foreach (TreeModel item in items)
            {
                if (item.IsChecked == isChecked)
                {
                    found.Add(item);
                }
                FindItems(item.Children, isChecked, found);
            }
            return found;
        }

        private static void SetChecked(TreeModel item, bool isChecked)
        {
            item.IsChecked = isChecked;
            foreach (TreeModel child in item.Children)
            {
                SetChecked(child, isChecked);
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            TreeModel item = (TreeModel)((FrameworkElement)sender).DataContext;
            SetChecked(item, item.IsChecked);
        }
    }
}
