/*
 * Static properties shared by the whole process hold the repair settings; each stays null until
 * something assigns it.
 */
namespace CustomerTradingSystem
{
    /// <summary>
    /// 修复参数：由启动器传入。
    /// </summary>
    public class RepairConfigation
    {
        //修复清单地址
        public static string RepairPath { get; set; }
        //修复后交给更新器的更新请求路径
        public static string UpdateRepuest { get; set; }
        //启动器的key、iv
        public static string StarterKey { get; set; }
        /// <summary>
        /// StarterIV is kept beside StarterKey and has no link to it beyond that.
        /// </summary>
        public static string StarterIV { get; set; }
    }
}
