namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    /// <summary>
    /// 自定义数据列头
    /// </summary>
    public class CustomDataHeader
    {
        /// <summary>
        /// Column header record holding its position, whether it is shown, and its display name.
        /// All three stay settable after construction.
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
        /// 是否显示
        /// </summary>
        public bool IsShow { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
    }
}
