using System.Collections.Generic;

namespace CustomerTradingSystem
{
    /// <summary>
    /// app.xml对应C#类
    /// </summary>
    public class APPROOT
    {
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// 是否全量安装标识
        /// </summary>
        public string IsAllSetup { get; set; }
        /// <summary>
        /// 全量安装配置的URL
        /// </summary>
        public string AllSetupConfigUrl { get; set; }
        /// <summary>
        /// 指定文件库的URL
        /// </summary>
        public string RootUrl { get; set; }
        /// <summary>
        /// 文件列表
        /// </summary>
        public List<FileItem> Files { get; set; }
    }
}
