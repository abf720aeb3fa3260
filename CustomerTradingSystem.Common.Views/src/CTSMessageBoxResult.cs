namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 消息框结果：OK为第一个按钮，Cancel为第二个按钮，None为直接关闭
    /// </summary>
    public enum CTSMessageBoxResult
    {
        None,
        OK,
        Cancel
    }
}
