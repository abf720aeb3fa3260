/*
 * Contract for objects that expose a settable status message string.
 */
namespace CustomerTradingSystem
{
    public interface IShowInfomationObj
    {
        /// <summary>
        /// 提示语。
        /// </summary>
        string Infomation { get; set; }
    }
}
