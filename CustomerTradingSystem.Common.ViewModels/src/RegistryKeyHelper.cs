/*
 * Reads and writes values under HKEY_LOCAL_MACHINE and the other registry roots. On a 64-bit OS a
 * read can go through Advapi32 P/Invoke with KEY_WOW64_64KEY, which queries the 64-bit registry
 * view even from a 32-bit process. Other reads and all writes go through
 * Microsoft.Win32.Registry.LocalMachine. GetRegistData picks the route from the OS bitness and a
 * caller flag. The managed methods take one path whose last backslash separates the key from the
 * value name, and an exception in the native read is logged through LogHelper and returned as an
 * empty string.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// 注册表操作辅助类
    /// </summary>
    public static class RegistryKeyHelper
    {
        #region 注册表总键定义

        /// <summary>
        /// Predefined root handle values passed as hKey to RegOpenKeyEx; TransferKeyName maps root
        /// names onto them.
        /// </summary>
        private static UIntPtr HKEY_CLASSES_ROOT = (UIntPtr)(0x80000000);

        private static UIntPtr HKEY_CURRENT_USER = (UIntPtr)(0x80000001);

        private static UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)(0x80000002);

        private static UIntPtr HKEY_USERS = (UIntPtr)(0x80000003);

        private static UIntPtr HKEY_CURRENT_CONFIG = (UIntPtr)(0x80000005);

        #endregion 注册表总键定义

        #region 调用Advapi32.dll中的RegOpenKeyEx方法、RegQueryValueEx方法

        /// <summary>
        /// 打开注册表
        /// </summary>
        /// <param name="hKey">要打开的注册表总键</param>
        /// <param name="lpSubKey">要打开的注册表子键</param>
        /// <param name="ulOptions">该形参恒为0</param>
        /// <param name="samDesired">为常量,此处为[KEY_READ | KEY_WRITE]</param>
        /// <param name="phkResult">返回要打开的注册表</param>
        /// <returns></returns>
        [DllImport("Advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint RegOpenKeyEx(UIntPtr hKey, string lpSubKey, uint ulOptions, int samDesired, out IntPtr phkResult);

        /// <summary>
        /// 读取注册表中的键值
        /// </summary>
        /// <param name="hKey">要读取的注册表总键</param>
        /// <param name="lpValueName">要读取的注册表键名</param>
        /// <param name="lpReserved">该形参恒为0</param>
        /// <param name="lpType">返回该键值的类型</param>
        /// <param name="lpData">返回该键的键值</param>
        /// <param name="lpcbData">返回该键值所占的字段数</param>
        /// <returns></returns>
        [DllImport("Advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int lpReserved, out uint lpType, StringBuilder lpData, ref uint lpcbData);

        #endregion 调用Advapi32.dll中的RegOpenKeyEx方法、RegQueryValueEx方法

        #region 关闭和打开64->32的重定向

        /// <summary>
        /// 关闭64->32的重定向
        /// </summary>
        /// <param name="ptr">打开的函数句柄</param>
        /// <returns></returns>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        /// <summary>
        /// 打开64->32的重定向
        /// </summary>
        /// <param name="ptr">关闭后的函数句柄</param>
        /// <returns></returns>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        /// <summary>
        /// 禁止64位注册表访问64->32的重定向
        /// </summary>
        /// <param name="hKey">打开的注册表</param>
        /// <returns>注册表操作结果,0成功</returns>
        [DllImport("Advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public extern static long RegDisableReflectionKey(IntPtr hKey);

        /// <summary>
        /// 启用64位注册表访问64->32的重定向
        /// </summary>
        /// <param name="hKey">打开的注册表</param>
        /// <returns>注册表操作结果,0成功</returns>
        [DllImport("Advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public extern static long RegEnableReflectionKey(IntPtr hKey);

        #endregion 关闭和打开64->32的重定向

        #region 转换注册表总键方法

        /// <summary>
        /// 转换注册表总键
        /// </summary>
        /// <param name="keyName">准备转换的总键</param>
        /// <returns>返回转换后的总键值</returns>
        private static UIntPtr TransferKeyName(string keyName)
        {
            // Matching is exact and case-sensitive, so any other string, including null or a short
            // form such as HKLM, falls to the default and yields HKEY_CLASSES_ROOT.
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
                    return HKEY_CLASSES_ROOT;
            }
        }

        #endregion 转换注册表总键方法

        #region 64位注册表读取方法

        /// <summary>
        /// 64位的系统获取注册表中，保存安装目录
        /// </summary>
        /// <param name="parentKeyName">总键</param>
        /// <param name="subKeyName">子键</param>
        /// <param name="keyName">具体的注册表键名</param>
        /// <returns>该键下保存的信息</returns>
        public static string Get64BitRegistryKey(string parentKeyName, string subKeyName, string keyName)
        {
            // The access mask 0x1 | 0x100 = 0x101 asks for read access in the 64-bit registry view
            // and is passed to RegOpenKeyEx as samDesired.
            int KEY_WOW64_64KEY = 0x100;
            int KEY_READ = 0x1;
            //最终的Key
            int finalKey = KEY_READ | KEY_WOW64_64KEY;
            try
            {
                // Despite its name, this local holds whatever root TransferKeyName returned for
                // parentKeyName, and it hides the static field of the same name.
                UIntPtr HKEY_LOCAL_MACHINE = TransferKeyName(parentKeyName);
                //调用X64（64位）的注册表完整路径
                //打开key获取注册表句柄
                IntPtr pKeyHandle = new IntPtr();

                //返回的字符串
                StringBuilder pValue = new StringBuilder("".PadLeft(1024));

                // The buffer size is passed by reference; RegQueryValueEx replaces it with the
                // size of the data it wrote.
                uint pValueLen = 1024;
                uint pKeyType = 0;

                //句柄指针
                IntPtr ptr;
                ptr = default(IntPtr);
                // On return, ptr holds the previous redirection state, which
                // Wow64RevertWow64FsRedirection needs after the query to restore it.
                Wow64DisableWow64FsRedirection(ref ptr);
                {
                    //弹出访问
                    RegOpenKeyEx(HKEY_LOCAL_MACHINE, subKeyName, 0, finalKey, out pKeyHandle);

                    // Reflection is turned off on the opened key only around the RegQueryValueEx
                    // call and is turned back on right after it.
                    RegDisableReflectionKey(pKeyHandle);

                    //获取注册表
                    RegQueryValueEx(pKeyHandle, keyName, 0, out pKeyType, pValue, ref pValueLen);

                    //启用64位注册表访问64->32的重定向(当读取完毕后 安装进程读取还需要访问注册表时适用，属于扫尾工作哈)
                    RegEnableReflectionKey(pKeyHandle);
                }
                Wow64RevertWow64FsRedirection(ptr);
                // Trim removes leading and trailing whitespace from the text read into the padded
                // buffer.
                return pValue.ToString().Trim();
            }
            catch (Exception ex)
            {
                // Any exception is logged with the method name and its message, and the caller
                // gets an empty string instead of the exception.
                LogHelper.WriteRuntimeLog("调用方法[Get64BitRegistryKey]异常，异常信息：" + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取32位系统相应键值
        /// </summary>
        /// <param name="Keypath"></param>
        /// <returns></returns>
        public static string GetRegistDataFor32(string Keypath)
        {
            string s;
            RegistryKey myReg;            //要存储到的注册表
            RegistryKey localMachine;
            string sKeyName;
            string sSubKeyName;
            localMachine = Registry.LocalMachine;

            //获取注册表位置
            sKeyName = Keypath.Substring(0, Keypath.LastIndexOf('\\'));

            // Keypath must contain a backslash, because without one LastIndexOf returns -1 and
            // Substring throws ArgumentOutOfRangeException; e.g. SOFTWARE\App\InstallDir splits
            // into key SOFTWARE\App and, below, value name InstallDir.
            myReg = localMachine.OpenSubKey(sKeyName, true);

            if (myReg != null)
            {
                //获取Key变量值
                sSubKeyName = Keypath.Substring(Keypath.LastIndexOf('\\') + 1, Keypath.Length - Keypath.LastIndexOf('\\') - 1);

                // IsRegeditExist reopens the same key and compares value names exactly, so a name
                // that differs only in case gives an empty string here even though the registry
                // treats names case-insensitively.
                if (IsRegeditExist(sKeyName, sSubKeyName))
                {
                    // The value goes through ToString, so a non-string value comes back in its
                    // .NET text form, such as a DWORD as its decimal number.
                    s = myReg.GetValue(sSubKeyName).ToString();
                    return s;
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
        /// 获取注册表信息
        /// </summary>
        /// <param name="isRead64"></param>
        /// <param name="subKeyName"></param>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public static string GetRegistData(bool isRead64, string subKeyName, string keyName)
        {
            // On a 32-bit OS isRead64 has no effect and the managed path is used; keyName is
            // joined to subKeyName so that GetRegistDataFor32 can split it off again at the last
            // backslash.
            if (CommonHelper.GetOSBit() == 32)
            {
                return GetRegistDataFor32(subKeyName + "\\" + keyName);
            }
            // On a 64-bit OS, true reads HKEY_LOCAL_MACHINE through the native 64-bit view, while
            // false uses Registry.LocalMachine, whose view follows the bitness of the running
            // process.
            if (isRead64) //读取64位
            {
                return Get64BitRegistryKey("HKEY_LOCAL_MACHINE", subKeyName, keyName);
            }
            else
            {
                return GetRegistDataFor32(subKeyName + "\\" + keyName);
            }
        }

        #endregion 64位注册表读取方法

        /// <summary>
        /// 设置CS客户端地址注册表值
        /// </summary>
        /// <param name="Keypath"></param>
        /// <param name="keyvalue"></param>
        public static void SetRegistData(string Keypath, string keyvalue)
        {
            RegistryKey localMachine = Registry.LocalMachine;
            //获取注册表位置
            string sKeyName = Keypath.Substring(0, Keypath.LastIndexOf('\\'));

            // CreateSubKey opens sKeyName under HKEY_LOCAL_MACHINE for writing, creating any
            // missing levels, and SetValue then stores keyvalue as a string under the value name
            // after the last backslash, replacing any value of that name.
            var myReg = localMachine.CreateSubKey(sKeyName); //要存储到的注册表

            //获取Key变量值
            string sSubKeyName = Keypath.Substring(Keypath.LastIndexOf('\\') + 1, Keypath.Length - Keypath.LastIndexOf('\\') - 1);

            myReg.SetValue(sSubKeyName, keyvalue);
        }

        /// <summary>
        /// 判断注册表项是否存在
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private static bool IsRegeditExist(string Path, string name)
        {
            bool _exit = false;

            RegistryKey localMachine = Registry.LocalMachine;
            // Returns false when the key is missing; otherwise it scans the value names and
            // returns true at the first exact, case-sensitive match.
            RegistryKey key = localMachine.OpenSubKey(Path, true);
            if (key == null)
            {
                return false;
            }
            string[] keyNames = key.GetValueNames();
            foreach (string keyName in keyNames)
            {
                if (keyName == name)
                {
                    _exit = true;
                    return _exit;
                }
            }
            return _exit;
        }
    }
}
