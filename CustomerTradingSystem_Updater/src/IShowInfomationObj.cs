/*
 * Contract for objects that expose a settable status message.
 */
namespace CustomerTradingSystem
{
    /// <summary>
    /// 具有显示状态信息的对象的接口
    /// </summary>
    public interface IShowInfomationObj
    {
        string Infomation { get; set; }
    }
}
