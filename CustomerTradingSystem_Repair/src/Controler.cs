/*
 * Static helpers used by the repair program: AES string encryption with hex and Base64 wrapping,
 * Windows registry reads and writes, and HTTPS GET and POST, plus a throttled file download that
 * returns the file's SHA1. It also holds startup integrity checks and a cached user configuration
 * file. The network methods set process-wide TLS and certificate-validation settings in
 * ServicePointManager, so they affect every later web request. The integrity checks and the
 * certificate callback share one pattern: log, start a five-second timer that ends the process,
 * and show a message box whose OK also exits. m_UserDataConfig is the only shared mutable state,
 * opened lazily by the config methods.
 */
using Microsoft.Win32;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Timers;
using System.Windows;
using System.Xml.Serialization;

namespace CustomerTradingSystem
{
    /// <summary>
    /// This is a stateless helper class apart from m_UserDataConfig; every member is static.
    /// </summary>
    public class Controler
    {
        /// <summary>
        /// 64位获取注册表中的数据方法需要的key值
        /// </summary>
        private static UIntPtr HKEY_CLASSES_ROOT = (UIntPtr)(0x80000000u);
        /// <summary>
        /// Together with HKEY_CLASSES_ROOT above, these are the predefined Windows root-key handle
        /// values. RegOpenKeyEx needs them as raw handles, and TransferKeyName maps root-key names
        /// onto them.
        /// </summary>
        private static UIntPtr HKEY_CURRENT_USER = (UIntPtr)(0x80000001u);
        private static UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)(0x80000002u);
        private static UIntPtr HKEY_USERS = (UIntPtr)(0x80000003u);
        private static UIntPtr HKEY_CURRENT_CONFIG = (UIntPtr)(0x80000005u);

        /// <summary>
        /// 保存配置文件读取器
        /// </summary>
        private static System.Configuration.Configuration m_UserDataConfig;

        #region 外部接口
        
        /// <summary>
        /// 禁用32位到64位的文件目录重定向，每一个线程只能禁用与自身一次，多次禁用该函数会报错
        /// </summary>
        /// <param name="ptr"></param>
        /// <returns>禁用成功返回true ,失败返回false</returns>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);
        /// <summary>
        /// 文件目录重定向恢复，每调一次Wow64DisableWow64FsRedirection()函数，必须调一次这个函数进行恢复
        /// </summary>
        /// <param name="ptr"></param>
        /// <returns>禁用成功返回true ,失败返回false</returns>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);
        /// <summary>
        /// 禁用64位到32位的装载点映射
        /// </summary>
        /// <param name="hKey">开启DisableReflection的注册表hkey值，64位的注册表不需要装载点映射，禁用了映射可以提高访问速度</param>
        /// <returns></returns>
        [DllImport("Advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern long RegDisableReflectionKey(IntPtr hKey);
        /// <summary>
        /// 恢复64位注册表的映射机制，每调一次RegDisableReflectionKey()函数，必须调一次这个函数进行恢复
        /// </summary>
        /// <param name="hKey">开启DisableReflection的注册表hkey值</param>
        /// <returns></returns>
        [DllImport("Advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern long RegEnableReflectionKey(IntPtr hKey);
        /// <summary>
        /// 打开注册表键值
        /// </summary>
        /// <param name="hKey">根键HKEY_LOCAL_MACHINE</param>
        /// <param name="lpSubKey">要访问的键值全路径，地址在注册表中表现为一个folder</param>
        /// <param name="ulOptions">处理注册表重定向的标示，如果不忽略注册表重定向，该值为零</param>
        /// <param name="samDesired">访问操作权限控制掩码，你所需要的操作权限</param>
        /// <param name="phkResult">打开的注册表句柄地址，是个指向指针的指针，在操作完该句柄后必须调用RegCloseKey来关闭,否则容易发生内存泄漏</param>
        /// <returns></returns>
        [DllImport("Advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint RegOpenKeyEx(UIntPtr hKey, string lpSubKey, uint ulOptions, int samDesired, out IntPtr phkResult);
        /// <summary>
        /// 读取注册表键值
        /// </summary>
        /// <param name="hKey">注册表句柄地址</param>
        /// <param name="lpValueName">待取值的名称（键名）,短文件名</param>
        /// <param name="lpReserved">保留字段</param>
        /// <param name="lpType">键值类型码</param>
        /// <param name="lpData">缓冲区地址</param>
        /// <param name="lpcbData">缓冲区长度</param>
        /// <returns></returns>
        [DllImport("Advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int lpReserved, out uint lpType, StringBuilder lpData, ref uint lpcbData);

        #endregion

        #region 普通方法
        /// <summary>
        /// Aes加密
        /// </summary>
        /// <param name="toEncrypt">待加密字符串</param>
        /// <param name="key">密钥</param>
        /// <param name="iv">初始向量，十六进制</param>
        /// <returns>加密后的字符串(Base64编码格式)</returns>
        public static string Encrypt(string toEncrypt, string key, string iv)
        {
            // The key is taken as ASCII bytes, so its character count sets the AES key size: 16,
            // 24 or 32 characters give AES-128, -192 or -256. Any other length makes the Key
            // assignment throw.
            byte[] keyArray = UTF8Encoding.ASCII.GetBytes(key);
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            //声明一个使用AES算法的加密对象
            Aes rDel = Aes.Create("AES");
            //设置加密模式为ECB模式
            rDel.Mode = CipherMode.ECB;
            // ECB encrypts each 16-byte block independently, and PKCS7 pads the last block.
            // Decrypt must use the same mode, padding and key to reverse the result.
            rDel.Padding = PaddingMode.PKCS7;
            //设置内存中保存密钥的字节数组
            rDel.Key = keyArray;
            //据rijndaelIV;这里转化为十六进制
            rDel.IV = Hex_16To2(iv);
            // Hex_16To2 turns the IV text into bytes, two hex characters per byte; for example
            // "0A1B" becomes 0x0A, 0x1B.
            ICryptoTransform cTransform = rDel.CreateEncryptor();
            //加密后的输出
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            // The output is wrapped twice: the cipher bytes become an uppercase hex string, and
            // that string's UTF-8 bytes are Base64-encoded. Decrypt undoes these steps in reverse
            // order.
            string strHex = Hex_2To16(resultArray);

            //只用base64加密，不用转译
            byte[] utf8Bytes = UTF8Encoding.UTF8.GetBytes(strHex);
            // Base64 of the hex text yields only letters, digits, '+', '/' and '='.
            string xEncStr = Convert.ToBase64String(utf8Bytes);
            return xEncStr;
        }
        /// <summary>
        /// Aes解密
        /// </summary>
        /// <param name="encryptedSource">待解密字符串(Base64编码格式)</param>
        /// <param name="key">密钥</param>
        /// <param name="iv">初始向量，十六进制</param>
        /// <returns>解密后的字符串</returns>
        public static string Decrypt(string encryptedSource, string key, string iv)
        {
            // Decrypt mirrors Encrypt step by step. The key bytes and the AES settings must match
            // exactly, or TransformFinalBlock throws on the padding check or returns wrong text.
            byte[] keyArray = UTF8Encoding.ASCII.GetBytes(key);  //获取key的ASCII编码字节

            //解密对象设置
            Aes rDel = Aes.Create("AES");
            //设置解密模式为ECB模式
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            //设置内存中保存密钥的字节数组
            rDel.Key = keyArray;
            //据rijndaelIV;这里转化为十六进制
            rDel.IV = Hex_16To2(iv);
            //实例化一个解密对象
            ICryptoTransform cTransform = rDel.CreateDecryptor();

            //反base64加密
            byte[] base64Bytes = Convert.FromBase64String(encryptedSource);
            // This undoes the Base64 layer and recovers the hex string produced by Hex_2To16. That
            // string is then parsed back into cipher bytes.
            string strHex = UTF8Encoding.UTF8.GetString(base64Bytes);
            //十六进制转化为byte数组
            byte[] toDecryptArray = Hex_16To2(strHex);

            //成功将密文解密，从byte数组中取出字符串
            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            // The plaintext bytes are read as UTF-8, matching the encoding Encrypt used on the
            // input.
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
        #region
        /// <summary>
        /// 二进制转16进制
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static string Hex_2To16(byte[] bytes)
        {
            // A null array gives an empty string rather than throwing.
            string returnStr = String.Empty;
            if (bytes != null)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    // X2 writes every byte as exactly two uppercase hex digits, for example 0x0F
                    // as "0F" and 0xAB as "AB". The output is therefore always twice the byte
                    // count.
                    sb.Append(bytes[i].ToString("X2"));
                }
                returnStr = sb.ToString();
            }
            return returnStr;
        }

        /// <summary>
        /// 16进制转为 byte[]2进制数
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        private static byte[] Hex_16To2(string hexString)
        {
            // Any odd-length input is padded with a space so the length divides by two; the last
            // pair then contains that space when parsed.
            if (hexString.Length % 2 != 0)
            {
                hexString += " ";
            }
            // Each output byte comes from one pair of characters, so "0A1B" (length 4) yields two
            // bytes, 0x0A and 0x1B. A character outside 0-9, a-f and A-F makes Convert.ToByte
            // throw.
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return returnBytes;
        }
        #endregion
        /// <summary>
        /// 判断操作系统位数
        /// </summary>
        /// <returns>64返回64位操作系统，32返回32位操作系统</returns>
        public static int GetOSBit()
        {
            // Any failure, including an empty result that int.Parse rejects, is logged and treated
            // as a 32-bit system.
            try
            {
                string sAddressWidth = string.Empty;
                ConnectionOptions oConn = new ConnectionOptions();
                // The WMI query runs against the local machine's default namespace with default
                // connection options.
                ManagementScope oMs = new ManagementScope("\\\\localhost", oConn);
                ObjectQuery oQuery = new ObjectQuery("select AddressWidth from Win32_Processor");
                ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
                ManagementObjectCollection oReturnCollection = oSearcher.Get();
                // On machines with several processors the loop keeps overwriting the value, so the
                // last processor's AddressWidth decides the result.
                foreach (ManagementObject oReturn in oReturnCollection)
                {
                    sAddressWidth = oReturn["AddressWidth"].ToString();
                }
                return int.Parse(sAddressWidth);
            }catch (Exception ex)
            {
                LogHelper.WriteRuntimeLog("调用方法[GetOSBit]异常。ExcwptionMessage：" + ex.Message);
                // Callers such as GetRegistData therefore take the 32-bit registry path whenever
                // detection fails.
                return 32;
            }
            
        }
        /// <summary>
        /// 字符串转化为由注册表导出的字符串
        /// </summary>
        /// <param name="keyName"></param>
        /// <returns></returns>
        private static UIntPtr TransferKeyName(string keyName)
        {
            // Names are matched exactly and case-sensitively.
            switch (keyName)
            {
                case "HKEY_CLASSES_ROOT":
                    return HKEY_CLASSES_ROOT;
                case "HKEY_CURRENT_USER":
                    return HKEY_CURRENT_USER;
                case "HKEY_LOCAL_MACHINE":
                    return HKEY_LOCAL_MACHINE;
                case "HKEY_USERS":
                    return HKEY_USERS;
                case "HKEY_CURRENT_CONFIG":
                    return HKEY_CURRENT_CONFIG;
                default:
                    // An unrecognized name, including a lowercase spelling, silently falls back to
                    // HKEY_CLASSES_ROOT rather than failing.
                    return HKEY_CLASSES_ROOT;
            }
        }
        /// <summary>
        /// 获取64位操作系统注册表数据
        /// 其中获取64位数据需要 禁用32位到64位的文件目录重定向、禁用64位到32位的装载点映射两个操作（获取完数据需要重新开启，否则会有不可预知的影响）
        /// </summary>
        /// <param name="parentKeyName"></param>
        /// <param name="subKeyName"></param>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public static string Get64BitRegistryKey(string parentKeyName, string subKeyName, string keyName)
        {
            // These are the Win32 access flags. Combining the query-value right with the 64-bit
            // view flag lets a 32-bit process read the native 64-bit registry instead of the
            // WOW6432Node view.
            int KEY_WOW64_64KEY = 0x0100;//使用64位注册表
            int KEY_QUERY_VALUE = 0x0001;//获取64位注册表值
            int regAccess = KEY_QUERY_VALUE | KEY_WOW64_64KEY;//给WIN操作系统访问注册表时设置权限位
            // The redirection steps come in pairs: each disable is matched by an enable or revert
            // on the same handle or pointer, so the thread's redirection state is restored before
            // returning.
            try
            {
                UIntPtr HKEY = TransferKeyName(parentKeyName);
                //定义64位注册表句柄
                IntPtr KeyHWND = IntPtr.Zero;
                //定义pszValue，用于存放32位的路径
                StringBuilder pszValue = new StringBuilder("".PadLeft(1024));
                //定义pcbData，用于存放pszValue缓冲区的长度
                uint pcbData = 1024;
                //指向该值的类型
                uint pdwType = 0;

                // This pointer receives the redirection state from Wow64DisableWow64FsRedirection
                // and must be passed unchanged to Wow64RevertWow64FsRedirection.
                IntPtr disableWow64FsRedirection = new IntPtr();
                //禁用32位到64位文件目录重定向，禁用成功返回true
                if (Wow64DisableWow64FsRedirection(ref disableWow64FsRedirection))
                {
                    //querypath为32位的注册表地址,   KeyHWND为64位注册表句柄
                    RegOpenKeyEx(HKEY, subKeyName, 0, regAccess, out KeyHWND);

                    //禁用64位到32位的装载点映射，不读取重定向到WOW64下的注册表项
                    RegDisableReflectionKey(KeyHWND);

                    //获取注册表值存放到pszValue中，type为数据类型
                    RegQueryValueEx(KeyHWND, keyName, 0, out pdwType, pszValue, ref pcbData);
                    //恢复64位到32位的装载点映射
                    RegEnableReflectionKey(KeyHWND);
                }
                //恢复32位到64位的重定向
                Wow64RevertWow64FsRedirection(disableWow64FsRedirection);

                // The buffer starts as 1024 spaces, and Trim removes the padding around the value
                // that was read. If redirection could not be disabled, no query is made and the
                // result is an empty string.
                return pszValue.ToString().Trim();
            }
            catch (Exception ex)
            {
                // On any exception the error is logged and an empty string is returned, the same
                // result as a value not found.
                LogHelper.WriteRuntimeLog("调用方法[Get64BitRegistryKey]异常，异常信息：" + ex.Message);
                return string.Empty;
            }

        }
        /// <summary>
        /// 获取32位操作系统注册表数据
        /// </summary>
        /// <param name="Keypath"></param>
        public static string GetRegistDataFor32(string Keypath)
        {
            // Keypath holds a key path and a value name separated by the last backslash. For
            // example, "SOFTWARE\A\B" reads value "B" of key "SOFTWARE\A" under
            // HKEY_LOCAL_MACHINE. A path without any backslash makes Substring throw.
            string dataValue = String.Empty;
            RegistryKey rsg = Registry.LocalMachine;
            string topDirPath = Keypath.Substring(0, Keypath.LastIndexOf('\\'));
            // The key is opened writable, which needs write access to HKEY_LOCAL_MACHINE even
            // though the method only reads.
            RegistryKey myreg = rsg.OpenSubKey(topDirPath, true);
            if (myreg != null)
            {
                string keyName_sec = Keypath.Substring(Keypath.LastIndexOf('\\') + 1, Keypath.Length - Keypath.LastIndexOf('\\') - 1);
                // Checking the value name first keeps GetValue from returning null, which would
                // make ToString throw.
                if (IsRegeditExist(topDirPath, keyName_sec))
                {
                    dataValue = myreg.GetValue(keyName_sec).ToString();
                    // A missing key or a missing value both give an empty string, so callers
                    // cannot tell "absent" from "empty".
                    return dataValue;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 读取注册表数据方法
        /// </summary>
        /// <param name="isRead64">当前系统是否64，1-是于部署程序位数一致，0-与部署程序位数不一致</param>
        /// <param name="subKeyName">子键名</param>
        /// <param name="keyName">键名</param>
        /// <returns></returns>
        public static string GetRegistData(bool isRead64, string subKeyName, string keyName)
        {

            ///判断当前操作系统为32位，无论是32位和64位程序都返回实际注册表值（32位注册表存放是32位软件）
            if (GetOSBit() == 32)
            {
                // The key path and value name are joined with a backslash, and GetRegistDataFor32
                // splits them apart again at that last backslash.
                return GetRegistDataFor32(subKeyName + @"\" + keyName);
            }
            else//如果当前操作系统为64位，会存在32位和64位注册表分别存于不同目录项中且值可能不一致，需要判断当前程序是否64位
            {
                // On a 64-bit OS the flag picks the registry view: true reads the native 64-bit
                // view through the Win32 calls, false uses the managed Registry API in the view of
                // the running process.
                if (isRead64)
                {
                    //如果为64位程序则需要读取64位注册表项
                    return Get64BitRegistryKey("HKEY_LOCAL_MACHINE", subKeyName, keyName);
                }
                else
                {
                    //32位操作系统完全可以读取,一个默认区，一个WOW6432
                    return GetRegistDataFor32(subKeyName + @"\" + keyName);
                }
            }
        }

        /// <summary>
        /// 设置注册表的值
        /// </summary>
        /// <param name="Keypath"></param>
        /// <param name="keyvalue"></param>
        public static void SetRegistData(string Keypath, string keyvalue)
        {
            // This uses the same last-backslash split as GetRegistDataFor32, so "SOFTWARE\A\B"
            // writes value "B" under key "SOFTWARE\A" in HKEY_LOCAL_MACHINE.
            RegistryKey rsg = Registry.LocalMachine;
            string topDirPath = Keypath.Substring(0, Keypath.LastIndexOf('\\'));
            // CreateSubKey opens the key, or creates it and any missing parent keys, so the write
            // does not depend on the key already existing.
            RegistryKey myreg = rsg.CreateSubKey(topDirPath);
            string keyName_sec = Keypath.Substring(Keypath.LastIndexOf('\\') + 1, Keypath.Length - Keypath.LastIndexOf('\\') - 1);
            // The value is always stored as a string.
            myreg.SetValue(keyName_sec, keyvalue);
        }
        /// <summary>
        /// 判断注册表项是否存在
        /// </summary>
        /// <param name="Path">注册表的项</param>
        /// <param name="name">要判断的值名称</param>
        /// <returns></returns>
        private static bool IsRegeditExist(string Path, string name)
        {
            bool _exit = false;
            RegistryKey rsg = Registry.LocalMachine;
            // The key is opened writable here as well, so the check needs the same rights as
            // GetRegistDataFor32.
            RegistryKey myreg = rsg.OpenSubKey(Path, true);
            if (myreg == null) { return false; }
            string[] subkeyNames;
            // Despite the variable name, these are value names under the key, not subkey names.
            subkeyNames = myreg.GetValueNames();
            foreach (string keyName in subkeyNames)
            {
                // The comparison is ordinal and case-sensitive, so a value stored as "Path" is not
                // found when looking for "path".
                if (keyName == name)
                {
                    _exit = true;
                    return _exit;
                }
            }
            return false;
        }
       
        /// <summary>
        /// 计算文件SHA1摘要信息
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string ComputeSHA1(string fileName)
        {
            string sha1 = string.Empty;
            // A missing file gives an empty string, which never equals a real 40-character digest,
            // so hash comparisons against it fail.
            if (System.IO.File.Exists(fileName))
            {
                using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    SHA1 calculator = SHA1.Create();
                    byte[] dataHash = calculator.ComputeHash(file);
                    calculator.Clear();
                    StringBuilder sbHash = new StringBuilder();
                    for (int i = 0; i < dataHash.Length; ++i)
                    {
                        // "x2" writes each of the 20 SHA1 bytes as two lowercase hex digits,
                        // giving 40 characters. Callers comparing digests must match this
                        // lowercase form.
                        sbHash.Append(dataHash[i].ToString("x2"));
                    }
                    sha1 = sbHash.ToString();
                }
            }
            return sha1;
        }
        /// <summary>
        /// 获取Response的字符串
        /// </summary>
        /// <param name="respose"></param>
        /// <returns></returns>
        public static string GetResponseString(HttpWebResponse respose)
        {
            // The body is always decoded as UTF-8, whatever charset the server declares.
            Stream resStream = respose.GetResponseStream();
            StreamReader reader = new StreamReader(resStream, Encoding.UTF8);
            return reader.ReadToEnd();
        }
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="json"></param>
        /// <returns></returns>
        public static T Deserialize<T>(string json)
        {
            // The created instance is used only to get the runtime type, so T needs a public
            // parameterless constructor or CreateInstance throws.
            T obj = Activator.CreateInstance<T>();
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());

                // The input must be UTF-8 JSON shaped for DataContractJsonSerializer. Malformed
                // input throws, because this overload has no catch.
                return (T)serializer.ReadObject(ms);
            }
        }
        /// <summary>
        /// 反序列化XML字符
        /// </summary>
        /// <param name="type"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static object XMLDeserialize(Type type, string xml)
        {
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    XmlSerializer xmldes = new XmlSerializer(type);
                    // Any deserialization error is logged and turned into a null return, so
                    // callers must check for null.
                    return xmldes.Deserialize(sr);
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteRuntimeLog("调用方法[XMLDeserialize]异常，异常信息：" + e.Message);
                return null;
            }
        }
        /// <summary>
        /// 反序列化XML流
        /// </summary>
        /// <param name="type"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static object XMLDeserialize(Type type, Stream stream)
        {
            // Unlike the string overload, this one lets exceptions reach the caller.
            XmlSerializer xmldes = new XmlSerializer(type);
            return xmldes.Deserialize(stream);
        }
        /// <summary>
        /// 获取XML
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetXMLResponse(string url)
        {
            //启用TLS
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            //验证证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
            HttpWebResponse myResponse = null;
            try
            {
                Uri uri = new Uri(url);
                HttpWebRequest myReq = WebRequest.Create(uri) as HttpWebRequest;
                // GolbalData.TimeOut is in seconds and is converted here to the milliseconds
                // HttpWebRequest expects.
                myReq.Timeout = GolbalData.TimeOut * 1000;
                myReq.Method = "GET";
                myResponse = myReq.GetResponse() as HttpWebResponse;
                // A non-OK success code such as 204 or a 3xx is turned into a plain Exception. The
                // WebException handler below does not catch it, so it goes straight to the caller.
                if (myResponse.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception("获取xml文件失败,服务器返回状态:" + myResponse.StatusCode.ToString());
                }
                else
                {
                    return GetResponseString(myResponse);
                }


            }
            catch (WebException e)
            {
                LogHelper.WriteRuntimeLog("调用服务器请求[GetXMLResponse]异常，请求URL：" + url + "，异常信息：" + e.Message);
                // For HTTP error codes the server's status and body are folded into a new
                // exception message. Without a response, for example on a timeout or DNS failure,
                // the original WebException is thrown again.
                var res = e.Response as HttpWebResponse;
                if (res != null)
                {
                    throw new Exception("'失败,result:" + res.StatusCode.ToString() + " response data:" + GetResponseString(res));
                }
                else
                {
                    throw e;
                }

            }
            finally
            {
                // Closing is wrapped so that a failure while closing cannot replace the exception
                // or the return value.
                try
                {
                    if (myResponse != null)
                    {
                        myResponse.Close();
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// 使用Http Post 方式获取数据
        /// </summary>
        /// <param name="url">请求URL</param>
        /// <returns></returns>
        public static string GetPostResponse(string url, string datastr)
        {
            // These are the same process-wide settings as in GetXMLResponse, so whichever request
            // runs first installs them for all others.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;//启用TLS
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;//验证证书
            HttpWebResponse myResponse = null;
            try
            {
                Uri uri = new Uri(url);
                HttpWebRequest myReq = WebRequest.Create(uri) as HttpWebRequest;
                myReq.Timeout = GolbalData.TimeOut * 1000;
                myReq.Method = "POST";
                // KeepAlive off makes each POST use a new connection.
                myReq.KeepAlive = false;
                byte[] data = Encoding.UTF8.GetBytes(datastr);
                // datastr is sent as-is in UTF-8. The caller must supply a correctly URL-encoded
                // form body.
                myReq.ContentType = "application/x-www-form-urlencoded";
                // The length is in bytes, not characters, so multi-byte UTF-8 text is counted
                // correctly.
                myReq.ContentLength = data.Length;
                using (Stream reqStream = myReq.GetRequestStream())
                {
                    reqStream.Write(data, 0, data.Length);
                    reqStream.Close();
                }
                myResponse = (HttpWebResponse)myReq.GetResponse();
                if (myResponse.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception("发送Post请求，服务器返回状态异常，服务器返回状态:" + myResponse.StatusCode.ToString());
                }
                return GetResponseString(myResponse);
            }
            catch (WebException e)
            {
                // The request parameters are written to the runtime log together with the URL.
                LogHelper.WriteRuntimeLog("调用服务器请求[GetPostResponse]异常，请求URL：" + url + "，上送参数：" + datastr + "，异常信息：" + e.Message);
                var res = e.Response as HttpWebResponse;
                if (res != null)
                {
                    throw new Exception("'失败,result:" + res.StatusCode.ToString() + " response data:" + GetResponseString(res));
                }
                else
                {
                    throw e;
                }
            }
            finally
            {
                try
                {
                    if (myResponse != null)
                    {
                        myResponse.Close();
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="remotepath"></param>
        /// <param name="localFile"></param>
        /// <returns></returns>
        public static string DownLoadFile(string remotepath, string localFile, IShowInfomationObj showinfo = null)
        {
            //启用TLS
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // MaxSpeed is in KB per second. For example, 512 gives 524,288 bytes per second as the
            // throttle limit.
            int downloadspeed = GolbalData.MaxSpeed * 1024;//控制下载速度

            Uri uri = new Uri(remotepath);
            WebRequest myReq = WebRequest.Create(uri);
            // The response is not disposed if GetResponse or a later step throws, so callers
            // should expect exceptions from this method.
            myReq.Timeout = GolbalData.TimeOut * 1000;
            myReq.Method = "GET";
            WebResponse myResponse = myReq.GetResponse();

            // The read buffer size follows the limit: 524,288 / 512 gives 1,024 bytes per read. A
            // MaxSpeed of 0 would give a zero-length buffer, and Read would then return 0 at once.
            byte[] bt = new byte[downloadspeed / 512];
            DateTime start = DateTime.Now;
            double currentspeed = 0;

            using (Stream myResponseStream = myResponse.GetResponseStream())
            {
                // FileMode.Create overwrites any existing file at localFile.
                using (Stream myStreamFile = new FileStream(localFile, FileMode.Create, FileAccess.Write))
                {
                    int ireadlength = 0;
                    int readlength = 0;
                    while ((readlength = myResponseStream.Read(bt, 0, bt.Length)) != 0)
                    {
                        myStreamFile.Write(bt, 0, readlength);
                        ireadlength += readlength;
                        TimeSpan ts = DateTime.Now - start;
                        //计算当前下载速度
                        double totalSeconds = ts.TotalSeconds;
                        if (totalSeconds > 0)
                        {
                            // This is the average rate since the download began, in bytes per
                            // second, and not the rate of the last chunk.
                            currentspeed = Convert.ToDouble(ireadlength) / totalSeconds;
                        }
                        //控制速度,只有当前速度大于设定速度才延迟
                        if (currentspeed > 0 && currentspeed < int.MaxValue && (currentspeed - downloadspeed) > bt.Length / 10)
                        {
                            // The sleep grows with the overshoot. For example, at 786,432 bytes/s
                            // against a 524,288 limit, the overshoot of 262,144 exceeds the
                            // 1,024/10 threshold, and the ratio of 0.5 times 100 gives a 50 ms
                            // pause.
                            double donapercenttick = ((currentspeed - downloadspeed) / downloadspeed) * 1000 / 10;
                            System.Threading.Thread.Sleep(Convert.ToInt32(donapercenttick));
                        }
                        if (showinfo != null)
                        {
                            // Progress is reported in whole KB, rounded down by integer division.
                            showinfo.Infomation = "已经下载:" + (ireadlength / 1024).ToString() + "K";
                        }
                    }
                }
            }
            myResponse.Close();

            // The caller gets the SHA1 of the saved file, in ComputeSHA1's lowercase hex form, to
            // compare with an expected digest.
            return Controler.ComputeSHA1(localFile);
        }

        /// <summary>
        /// 检查证书
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // The certificate is examined only when the normal TLS checks passed. Any chain or
            // name error is logged and the connection is rejected.
            if (errors == SslPolicyErrors.None)
            {
                if (GolbalData.IsCheckCertificate)
                {
                    // With checking enabled, the certificate subject must contain the fixed
                    // organization name; any other valid certificate is logged and rejected.
                    if (certificate.Subject.Contains("O=Sample Vendor Corp"))
                    {
                        return true;
                    }
                    LogHelper.WriteRuntimeLog("Certificate check false。certificate.Subject为" + certificate.Subject);
                }
                else
                {
                    return true;
                }

                //定时结束程序
                Timer timer = new Timer();
                timer.Interval = 5 * 1000;

                timer.Elapsed += (object s, ElapsedEventArgs e) =>
                {
                    System.Environment.Exit(0);
                };
                timer.Start();

                MessageBoxResult messageBoxResult = MessageBox.Show(GolbalData.UnHandleErrorTip2);
                if (messageBoxResult == MessageBoxResult.OK)
                {
                    System.Environment.Exit(0);
                }
            }
            else
            {
                LogHelper.WriteRuntimeLog("Certificate error:" + errors);
            }
            // Reached after an SSL error, or after a rejected certificate when the user did not
            // close the box with OK before the timer fired.
            return false;
        }

        /// <summary>
        /// 启动进程，等待完成
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="para"></param>
        public static int RunExeWaitExit(string filename, string para)
        {
            // This blocks the calling thread until the child exits and then returns its exit code.
            // On the UI thread it freezes the window for that time.
            Process UpdateProcess = new Process();
            UpdateProcess.StartInfo.FileName = filename;
            UpdateProcess.StartInfo.Arguments = para;
            UpdateProcess.Start();
            UpdateProcess.WaitForExit();
            return UpdateProcess.ExitCode;
        }

        /// <summary>
        /// 启动可执行程序，不等待完成
        /// </summary>
        /// <param name="filename">可执行程序全路径，其所在目录作为工作目录</param>
        /// <param name="para">可执行程序命令行参数</param>
        /// <returns></returns>
        public static bool RunExeDotWaitExit(string filename, string para)
        {
            Process UpdateProcess = new Process();
            UpdateProcess.StartInfo.FileName = filename; ;
            UpdateProcess.StartInfo.Arguments = para;
            // The working directory is the part before the last backslash, so "C:\a\b.exe" runs in
            // "C:\a". A filename without a backslash makes Substring throw.
            UpdateProcess.StartInfo.WorkingDirectory = filename.Substring(0, filename.LastIndexOf("\\"));
            // Process.Start returns false when no new process was started.
            return UpdateProcess.Start();
        }


        /// <summary>
        /// Both integrity checks call this native library, which must sit where the loader can find
        /// it or the call throws.
        /// </summary>
        [DllImport("CTSSecurity.dll")]
        private static extern int IsDebugging();
        public static void CheckDebuggerPresent()
        {
            bool isDebuger = false;
            // With the check turned off in GolbalData, isDebuger stays false and nothing happens.
            if (GolbalData.IsCheckDebugger)
            {
                // The native call returns 1 to mean a debugger was detected; any other value
                // counts as none.
                if (IsDebugging() == 1)
                {
                    isDebuger = true;
                }
            }
            if (isDebuger)
            {
                LogHelper.WriteRuntimeLog("CheckDebuggerPresent: True");
                //定时结束程序
                Timer timer = new Timer();
                // Five seconds after detection the process ends even if the message box is never
                // answered. Pressing OK ends it sooner.
                timer.Interval = 5 * 1000;

                timer.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    System.Environment.Exit(0);
                };
                timer.Start();

                MessageBoxResult messageBoxResult = MessageBox.Show(GolbalData.UnHandleErrorTip2);
                if (messageBoxResult == MessageBoxResult.OK)
                {
                    System.Environment.Exit(0);
                }
            }
        }

        [DllImport("CTSSecurity.dll")]
        private static extern int CheckSigInPath(string strPath, string strSig);
        public static void CheckSign()
        {
            bool isSignOK = true;
            if (GolbalData.IsCheckSign)
            {
                // The files in the current working directory are checked against the organization
                // name, so the result depends on the folder the program was started from. A return
                // of 0 means the check failed.
                if (CheckSigInPath(System.Environment.CurrentDirectory, "Sample Vendor Corp") == 0)
                {
                    isSignOK = false;
                }
            }
            if (!isSignOK)
            {
                LogHelper.WriteRuntimeLog("CheckSign: False");

                //定时结束程序
                Timer timer = new Timer();
                // This uses the same timed shutdown as CheckDebuggerPresent: the process ends five
                // seconds later or when OK is pressed.
                timer.Interval = 5 * 1000;

                timer.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    System.Environment.Exit(0);
                };
                timer.Start();

                MessageBoxResult messageBoxResult = MessageBox.Show(GolbalData.UnHandleErrorTip2);
                if (messageBoxResult == MessageBoxResult.OK)
                {
                    System.Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// 自定义配置文件保存信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SaveUserDataConfig(string key, string value)
        {
            // The configuration is opened on first use and cached in m_UserDataConfig, so both
            // methods share one instance. Later edits to the file by other code are not re-read.
            if (m_UserDataConfig == null)
            {
                ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap();
                // The path is relative, so it resolves against the current working directory, not
                // the executable's folder.
                configFileMap.ExeConfigFilename = "Configs\\App.User.config";
                m_UserDataConfig = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
            }

            // A missing key is added first because assigning through the indexer would fail on an
            // absent key.
            if (!m_UserDataConfig.AppSettings.Settings.AllKeys.Contains(key))
            {
                m_UserDataConfig.AppSettings.Settings.Add(key, "");
            }
            m_UserDataConfig.AppSettings.Settings[key].Value = value;
            // Every call writes the whole file back to disk.
            m_UserDataConfig.Save();
        }

        /// <summary>
        /// 读取用户自定义配置文件的信息
        /// </summary>
        /// <param name="key"></param>
        public static string GetUserDataConfig(string key)
        {
            if (m_UserDataConfig == null)
            {
                ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap();
                configFileMap.ExeConfigFilename = "Configs\\App.User.config";
                m_UserDataConfig = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
            }

            // A missing key returns an empty string, the same result as a key stored with an empty
            // value.
            if (m_UserDataConfig.AppSettings.Settings.AllKeys.Contains(key))
            {
                return m_UserDataConfig.AppSettings.Settings[key].Value;
            }
            return string.Empty;
        }
        /// <summary>
        /// 获取Mac
        /// </summary>
        /// <returns></returns>
        public static string GetMac()
        {
            string returnMac = string.Empty;
            ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mos.Get();
            foreach (ManagementObject mo in moc)
            {
                // WMI returns the flag as a boolean whose string form is "True", so only adapters
                // with IP enabled are considered.
                if (mo["IPEnabled"].ToString() == "True")
                {
                    returnMac = mo["MacAddress"].ToString();
                    // The first matching adapter wins, and its colon-separated address is returned
                    // with hyphens instead. With no IP-enabled adapter the result is an empty
                    // string.
                    returnMac = returnMac.Replace(':', '-');
                    break;
                }
            }
            return returnMac;
        }
        #endregion
    }
}
