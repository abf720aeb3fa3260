using System.Runtime.Serialization;

namespace CustomerTradingSystem
{
    /// <summary>
    /// 启动参数：GetStartDataServlet返回的JSON。
    /// </summary>
    [DataContract]
    public class StarterConfigation
    {
        /// <summary>
        /// 启动标志：2全量安装修复，1运行修复程序，其他运行更新器。
        /// </summary>
        [DataMember]
        public string StartFlag { get; set; }
        /// <summary>
        /// 启动器的key、iv（加密传输）。
        /// </summary>
        [DataMember]
        public string StarterKey { get; set; }
        [DataMember]
        public string StarterIV { get; set; }
        /// <summary>
        /// 全量安装包地址。
        /// </summary>
        [DataMember]
        public string BackupPath { get; set; }
        /// <summary>
        /// 修复清单地址。
        /// </summary>
        [DataMember]
        public string RepairPath { get; set; }
        /// <summary>
        /// 更新请求路径。
        /// </summary>
        [DataMember]
        public string UpdateRepuest { get; set; }
    }
}
