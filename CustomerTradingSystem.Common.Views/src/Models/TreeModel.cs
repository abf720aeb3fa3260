/*
 * Node of a checkable tree that raises PropertyChanged for IsChecked and IsExpanded so bound views
 * update; Id, Name, Parent and Children are plain properties, so replacing them notifies nothing.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace CustomerTradingSystem.Common.Views.Models
{
    /// <summary>
    /// 勾选树的节点
    /// </summary>
    public class TreeModel : INotifyPropertyChanged
    {
        private bool m_IsChecked;
        private bool m_IsExpanded;

        public TreeModel()
        {
            // Children starts as an empty list so nodes can be appended without a null check.
            Children = new List<TreeModel>();
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public TreeModel Parent { get; set; }
        public IList<TreeModel> Children { get; set; }

        public bool IsExpanded
        {
            get { return m_IsExpanded; }
            // The event fires on every set, even when the value is unchanged.
            set { m_IsExpanded = value; OnPropertyChanged("IsExpanded"); }
        }

        public bool IsChecked
        {
            get { return m_IsChecked; }
            // Setting this changes only this node; Parent and Children are not updated here.
            set { m_IsChecked = value; OnPropertyChanged("IsChecked"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
