/*
 * Models the update manifest: instance properties hold the version, install mode, URLs and file
 * list, and FileItem describes one file through XML attributes. The static fields hold launch
 * parameters shared across the updater; XmlSerializer ignores static members, so these never
 * appear in the XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;

namespace CustomerTradingSystem
{
    /// <summary>
    /// 更新传递
    /// </summary>
    [XmlRoot]
    public class UpdaterUACConfigation
    {
        //传入参数：交易系统key、交易系统iv
        public static string TradeKey = string.Empty;
        public static string TradeIV = string.Empty;

        //传入参数：获取版本号的URL
        public static string UpdateServer = string.Empty;
        public static string UpdateTips = string.Empty;

        //传入参数：启动器的key、iv
        public static string StarterKey = string.Empty;
        public static string StarterIV = string.Empty;

        //传入参数：是否强制更新
        public static string IsUpdate = string.Empty;

        [XmlElement]
        public string Version { set; get; }

        [XmlElement]
        public string IsAllSetup { set; get; }

        [XmlElement]
        public string AllSetupConfigUrl { set; get; }

        [XmlElement]
        public string RootUrl { set; get; }

        /// <summary>
        /// Maps to a Files element with one File child per entry.
        /// </summary>
        [XmlArray("Files"), XmlArrayItem(typeof(FileItem), ElementName = "File")]
        public IList<FileItem> Files { set; get; }

    }

    public class FileItem
    {
        [XmlAttribute]
        public string Name { set; get; }

        [XmlAttribute]
        public string Version { set; get; }

        /// <summary>
        /// Relative to the client directory, written with forward slashes.
        /// </summary>
        [XmlAttribute]
        public string LocalPath { set; get; }

        [XmlAttribute]
        public string DownloadPath { set; get; }

        /// <summary>
        /// SHA1 digest text, compared for exact equality against the local file and the download.
        /// </summary>
        [XmlAttribute]
        public string Hash { set; get; }

        /// <summary>
        /// "1" marks a component registered through Regsvr32.
        /// </summary>
        [XmlAttribute]
        public string NeedRegist { set; get; }
    }

}
