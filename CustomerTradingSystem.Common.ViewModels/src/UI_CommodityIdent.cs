/*
 * Identifies a commodity by market, trade type and a fixed-length code, laid out for interop
 * marshaling.
 */
using System.Runtime.InteropServices;

namespace CustomerTradingSystem.Common.ViewModels
{
   public struct UI_CommodityIdent
    {
        public ushort wMarket;
        public ushort wTradeType;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string csCode;
    }
}
