/*
 * Describes one DataGrid column in a column-customisation list: its ordinal position, whether it
 * is shown, and its caption, all of which can be reassigned after construction.
 */
using System;

namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    /// <summary>
    /// DataGrid自定义列头显示类(用于自定义列头时绑定显示)
    /// </summary>
    public class CustomDataHeader
    {
        /// <summary>
        /// Arguments are stored unchanged, with no range or null checks.
        /// </summary>
        public CustomDataHeader(int index, bool isShow, string name)
        {
            Index = index;
            IsShow = isShow;
            Name = name;
        }
        /// <summary>
        /// 序号
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 显示选中
        /// </summary>
        public bool IsShow { get; set; }

        /// <summary>
        /// 列头名称
        /// </summary>
        public string Name { get; set; }
    }
}
