using System;

namespace CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels
{
    /// <summary>
    /// 自定义数据Header类型
    /// </summary>
    public class CustomDataHeader
    {
        /// <summary>
        /// Index keeps the column's original position, so it stays known when columns are reordered
        /// or hidden.
        /// </summary>
        public CustomDataHeader(int index, bool isShow, string name)
        {
            Index = index;
            IsShow = isShow;
            Name = name;
        }
        /// <summary>
        /// 原始序号
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool IsShow { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
    }
}
