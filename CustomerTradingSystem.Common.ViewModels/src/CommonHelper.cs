/*
 * Static helpers shared across the client: JSON and XML serialization, AES string encryption,
 * startup checks that end the process, WMI queries for OS width and MAC address, version
 * comparison, lookups that map codes to messages or help text, and Win32 and Internet Explorer COM
 * calls to show windows and pages. EncryptAES and DecryptAES undo each other only when given the
 * same key and iv. The only state kept is a read-only message table. Apart from GetOSBit, which
 * falls back to 32, the helpers let exceptions propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Timers;
using System.Windows;
using System.Xml.Serialization;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// 公共方法：序列化、日志加密、安全检查、窗口与浏览器操作
    /// </summary>
    public static class CommonHelper
    {
        #region 序列化

        /// <summary>
        /// JSON反序列化，格式错误时抛出异常
        /// </summary>
        public static T JsonDeserialize<T>(string json)
        {
            // The text is encoded as UTF-8 before parsing, so json must not be null, since
            // GetBytes throws on null.
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                return (T)serializer.ReadObject(ms);
            }
        }

        /// <summary>
        /// JSON序列化
        /// </summary>
        public static string JsonSerialize(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Uses the runtime type rather than a declared one, so a derived object is written
                // with its own contract; obj must not be null.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
                serializer.WriteObject(ms, obj);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// XML序列化
        /// </summary>
        public static string SerializeToXml<T>(T obj)
        {
            using (StringWriter sw = new StringWriter())
            {
                // Unlike JsonSerialize, this uses the declared type T, so a derived instance needs
                // that type known to the XmlSerializer.
                new XmlSerializer(typeof(T)).Serialize(sw, obj);
                return sw.ToString();
            }
        }

        #endregion

        #region AES加解密

        /// <summary>
        /// Aes加密：ECB模式，密钥取ASCII，输出为十六进制串的Base64
        /// </summary>
        /// <param name="toEncrypt">待加密字符串</param>
        /// <param name="key">密钥</param>
        /// <param name="iv">初始向量，十六进制</param>
        public static string EncryptAES(string toEncrypt, string key, string iv)
        {
            // For example, a 5-byte input pads to one 16-byte block, which becomes 32 hex
            // characters and then 44 Base64 characters.
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
            // ECB does not use the IV, but CreateAes still assigns it, so iv must decode to 16
            // bytes or setting it throws.
            byte[] resultArray = CreateAes(key, iv).CreateEncryptor().TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            StringBuilder sb = new StringBuilder();
            foreach (byte b in resultArray)
            {
                // X2 writes two uppercase hex digits per byte, which HexToBytes reads back.
                sb.Append(b.ToString("X2"));
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(sb.ToString()));
        }

        /// <summary>
        /// Aes解密
        /// </summary>
        /// <param name="encryptedSource">待解密字符串(Base64编码格式)</param>
        /// <param name="key">密钥</param>
        /// <param name="iv">初始向量，十六进制</param>
        public static string DecryptAES(string encryptedSource, string key, string iv)
        {
            // Reverses EncryptAES step by step: Base64 to hex text, hex to cipher bytes, then
            // decryption. Input made with another key or format fails in one of these steps with a
            // FormatException or CryptographicException.
            byte[] toDecryptArray = HexToBytes(Encoding.UTF8.GetString(Convert.FromBase64String(encryptedSource)));
            byte[] resultArray = CreateAes(key, iv).CreateDecryptor().TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            return Encoding.UTF8.GetString(resultArray);
        }

        private static Aes CreateAes(string key, string iv)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            // The key bytes come straight from ASCII, one per character, so the key must be 16, 24
            // or 32 characters long for a valid AES key; other lengths throw here.
            aes.Key = Encoding.ASCII.GetBytes(key);
            aes.IV = HexToBytes(iv);
            return aes;
        }

        /// <summary>
        /// Reads two characters per byte. An odd length drops the last character because Length / 2
        /// rounds down, so "ABC" gives the single byte 0xAB. A non-hex pair throws FormatException.
        /// </summary>
        private static byte[] HexToBytes(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        #endregion

        #region 安全检查

        /// <summary>
        /// 检查是否被调试，被调试时提示并退出
        /// </summary>
        public static void CheckDebuggerPresent()
        {
            // Only a return of exactly 1 is treated as a debugger being present; any other value
            // lets startup continue.
            if (NativeMethods.IsDebugging() == 1)
            {
                LogHelper.WriteRuntimeLog("CheckDebuggerPresent: True");
                ShowErrorMessageAndQuit();
            }
        }

        /// <summary>
        /// 检查程序目录的签名，不一致时提示并退出
        /// </summary>
        public static void CheckSign()
        {
            // Checks Environment.CurrentDirectory, the working directory, with a return of 0
            // treated as failure.
            if (NativeMethods.CheckSigInPath(Environment.CurrentDirectory, "Sample Vendor Corp") == 0)
            {
                LogHelper.WriteRuntimeLog("CheckSign: False");
                ShowErrorMessageAndQuit();
            }
        }

        /// <summary>
        /// 提示错误并退出：提示框未关闭时5秒后退出
        /// </summary>
        public static void ShowErrorMessageAndQuit()
        {
            // The timer ends the process after 5 s even if the message box is never closed. If the
            // user closes it first, the Exit below ends the process at once. Both paths exit with
            // code 0.
            Timer timer = new Timer(5 * 1000);
            timer.Elapsed += (sender, e) => Environment.Exit(0);
            timer.Start();
            MessageBox.Show("软件出现未知错误，请尝试重新启动本软件。", "系统提示");
            Environment.Exit(0);
        }

        #endregion

        #region 系统信息

        /// <summary>
        /// 操作系统位数，出错时为32
        /// </summary>
        public static int GetOSBit()
        {
            // Keeps the AddressWidth of the last processor WMI returns. With no result the string
            // stays empty and int.Parse throws, which, like any WMI error, is caught and yields
            // 32.
            try
            {
                string addressWidth = string.Empty;
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select AddressWidth from Win32_Processor"))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        addressWidth = mo["AddressWidth"].ToString();
                    }
                }
                return int.Parse(addressWidth);
            }
            catch (Exception ex)
            {
                LogHelper.WriteRuntimeLog("调用方法[GetOSBit]异常。ExceptionMessage：" + ex.Message);
                return 32;
            }
        }

        /// <summary>
        /// 第一块启用IP的网卡的MAC地址，以"-"分隔
        /// </summary>
        public static string getMac()
        {
            // Returns the first adapter with IPEnabled true, in WMI's enumeration order, with
            // colons turned into dashes. If no adapter matches, the result is an empty string.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration"))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    if (mo["IPEnabled"].ToString() == "True")
                    {
                        return mo["MacAddress"].ToString().Replace(':', '-');
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 菜单需要的版本是否高于当前客户端版本
        /// </summary>
        public static bool IsNeedUpdate(string needVersion)
        {
            // System.Version compares number by number, so "1.10" is newer than "1.9", unlike a
            // string comparison. Both strings must parse; an empty GlobalValues.Version throws
            // ArgumentException.
            return new Version(needVersion) > new Version(GlobalValues.Version);
        }

        #endregion

        #region 提示信息

        /// <summary>
        /// 信息代码与友好提示语的对照
        /// </summary>
        private static readonly Dictionary<string, string> m_ErrMsgDic = new Dictionary<string, string>();

        /// <summary>
        /// 按信息代码取友好提示语，无对照时返回空串
        /// </summary>
        public static string ChangeErrMsg(string errorCode, string errorMsg)
        {
            string msg;
            // A null code stops the check before TryGetValue, which would throw on a null key; an
            // unknown code gives an empty string.
            return (errorCode != null && m_ErrMsgDic.TryGetValue(errorCode, out msg)) ? msg : string.Empty;
        }

        /// <summary>
        /// 显示帮助指导中心的下单说明
        /// </summary>
        /// <param name="id">挂单类型编号</param>
        public static void ShowEntrustTradeHelp(string id)
        {
            string intro;
            // The null check stops TryGetValue from throwing on a null key; an unknown id shows
            // nothing.
            if (id != null && GlobalValues.EntrustTradeHelpIntros.TryGetValue(id, out intro))
            {
                CommonViewModel.CTSMessageBoxShowBroadcast(intro);
            }
        }

        #endregion

        #region 窗口与浏览器

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 还原窗口并置于前台
        /// </summary>
        public static void HandleRunningInstance(IntPtr hwnd)
        {
            // Restores the window first, because bringing it to the foreground does not restore a
            // minimized window.
            NativeMethods.ShowWindow(hwnd, NativeMethods.WindowShowStyle.ShowNormal);
            SetForegroundWindow(hwnd);
        }

        /// <summary>
        /// 用IE打开页面
        /// </summary>
        public static void OpenPageWithIE(string url)
        {
            // Starts the browser by executable name and passes the URL as its command-line
            // argument.
            Process.Start("iexplore.exe", url);
        }

        /// <summary>
        /// 用IE打开不带工具栏和地址栏的页面
        /// </summary>
        public static void OpenPageWithIEWithoutToolBar(string url)
        {
            // Uses late-bound COM calls through reflection. The bars are switched off before
            // Navigate and Visible is set last, so the window appears already without toolbar and
            // address bar.
            object ie = CreateInternetExplorer();
            SetIEProperty(ie, "ToolBar", 0);
            SetIEProperty(ie, "AddressBar", false);
            ie.GetType().InvokeMember("Navigate", BindingFlags.InvokeMethod, null, ie, new object[] { url });
            SetIEProperty(ie, "Visible", true);
        }

        /// <summary>
        /// 用IE以POST方式打开页面
        /// </summary>
        public static void OpenPageWithIEByPost(string url, string postData, Encoding encoding)
        {
            object ie = CreateInternetExplorer();
            // Navigate takes URL, flags, target frame, POST data and headers in that order. The
            // body is encoded with the given encoding, and the header marks it as form-encoded.
            object[] args = { url, null, null, encoding.GetBytes(postData), "Content-Type: application/x-www-form-urlencoded\r\n" };
            ie.GetType().InvokeMember("Navigate", BindingFlags.InvokeMethod, null, ie, args);
            SetIEProperty(ie, "Visible", true);
        }

        /// <summary>
        /// 打开计算器
        /// </summary>
        public static void OpenCalculator()
        {
            Process.Start("calc.exe");
        }

        private static object CreateInternetExplorer()
        {
            // GetTypeFromProgID returns null when the ProgID is not registered, and CreateInstance
            // then throws ArgumentNullException.
            return Activator.CreateInstance(Type.GetTypeFromProgID("InternetExplorer.Application"));
        }

        private static void SetIEProperty(object ie, string name, object value)
        {
            // Sets a property by name through reflection, so a misspelled name fails only at run
            // time.
            ie.GetType().InvokeMember(name, BindingFlags.SetProperty, null, ie, new[] { value });
        }

        #endregion
    }
}
