/*
 * Groups the settings for a graph for marshaling: a type, two handles, a block id, the embedded
 * commodity identity and the formula settings.
 */
using System;
using System.Runtime.InteropServices;

namespace CustomerTradingSystem.Common.ViewModels
{
   public struct UI_GraphParam
    {
        public int nType;
        public IntPtr hParent;
        public IntPtr hWnd;
        public int nBlockId;
        /// <summary>
        /// 品种
        /// </summary>
        public UI_CommodityIdent commodity;
        public int nFxzq;
        public int nFormulaCount;

        /// <summary>
        /// This is marshaled as an inline 120-character buffer that includes the terminating null,
        /// so longer names are truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 120)]
        public string csFormulaName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string csFocusFormula;
    }
}
