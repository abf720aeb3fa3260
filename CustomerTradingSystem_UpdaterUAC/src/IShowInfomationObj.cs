/*
 * Declares a contract for objects that expose a readable and writable status message.
 */
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem
{
    public interface IShowInfomationObj
    {
        string Infomation { set; get; }
    }
}
