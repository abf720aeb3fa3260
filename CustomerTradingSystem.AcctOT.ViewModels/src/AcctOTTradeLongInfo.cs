/*
 * Copies a trade-parameter response into the static AcctOTValues, with defaults for the refresh
 * intervals and the trade date. It normalises the limit-query switch and sets the global discount
 * flag. It also rebuilds the order-type and order-validity tables from their "key-name|key-name"
 * strings. SaveToValues returns false when any of the six trade or query page paths is empty or
 * when no trade products are stored. Because everything lands in static state, a field the
 * response leaves null or empty can keep the value from an earlier call. This applies to the
 * products, the order types, the limit-switch save and the discount setting.
 */
using System;
using System.Collections.Generic;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.AcctOT.ViewModels
{
    /// <summary>
    /// 交易参数查询(AcctOTTradeLongRequest)应答写入AcctOTValues
    /// </summary>
    public static class AcctOTTradeLongInfo
    {
        /// <summary>
        /// 把应答中的刷新间隔、交易日期、页面路径、账户信息、产品和挂单类型写入AcctOTValues
        /// </summary>
        /// <returns>false：交易、查询所需的页面或交易产品缺失</returns>
        public static bool SaveToValues(AcctOTTradeLongResponse resp)
        {
            #region 报价刷新时间
            // 刷新时间(秒)不是数字时取30
            if (!int.TryParse(resp.RenovateInterval, out AcctOTValues.QuoteRefreshTime))
            {
                // int.TryParse writes 0 to the out field on failure, so the default has to be
                // assigned after it; for example "abc" ends as 30.
                AcctOTValues.QuoteRefreshTime = 30;
            }
            // 行情订阅端刷新间隔(毫秒)不是数字时取1000
            if (!int.TryParse(GlobalValues.RenovateIntervalFromQuotas, out AcctOTValues.QuoteRefreshTimeFromQuotas))
            {
                AcctOTValues.QuoteRefreshTimeFromQuotas = 1000;
            }
            #endregion

            #region 交易日期
            if (!DateTime.TryParse(resp.TradeDate, out AcctOTValues.TradeDate))
            {
                // An unparseable date is stored as DateTime.MinValue.
                AcctOTValues.TradeDate = DateTime.MinValue;
            }
            #endregion

            #region 查额度
            // 空为"0"；"2"沿用上次保存的开关；其他值左补0到三位后保存，如"1"为"001"
            if (string.IsNullOrEmpty(resp.QueryLimitSwitch))
            {
                AcctOTValues.QueryLimitSwitch = "0";
            }
            else if (resp.QueryLimitSwitch == "2")
            {
                // QueryLimitSwitchSave is static, so "2" restores the value saved by the last call
                // that received a real switch.
                AcctOTValues.QueryLimitSwitch = AcctOTValues.QueryLimitSwitchSave;
            }
            else
            {
                AcctOTValues.QueryLimitSwitch = resp.QueryLimitSwitch.PadLeft(3, '0');
                AcctOTValues.QueryLimitSwitchSave = AcctOTValues.QueryLimitSwitch;
            }
            // The page path is copied whatever the switch value.
            AcctOTValues.QueryLimitPage = resp.QueryLimitPage;
            #endregion

            // These fields are copied as received, empty or not. Only the six page paths checked
            // at the end affect the return value.
            AcctOTValues.MyProPage = resp.MyProPage;
            AcctOTValues.MyResProPage = resp.MyResProPage;
            AcctOTValues.MyRepeal = resp.MyRepeal;
            AcctOTValues.MyAcctOTPage = resp.MyAcctOTPage;
            AcctOTValues.AcctOTTran = resp.AcctOTTran;
            AcctOTValues.AcctOTEntrustTran = resp.AcctOTEntrustTran;
            AcctOTValues.EntrustTime = resp.EntrustTime;
            AcctOTValues.ComAllType = resp.ComAllType;
            AcctOTValues.Fee = resp.Fee;
            AcctOTValues.FeeName = resp.FeeName;
            AcctOTValues.mobileNo = resp.mobileNo;
            AcctOTValues.AcctOTAcctNo = resp.AcctOTAcctNo;
            AcctOTValues.AcctOTMarginAcctNum = resp.AcctOTMarginAcctNum;
            AcctOTValues.AcctOTCardAcctNo = resp.AcctOTCardAcctNo;
            AcctOTValues.OpenDate = resp.OpenDate;
            AcctOTValues.MyProActive = resp.MyProActive;
            AcctOTValues.MyResProActive = resp.MyResProActive;
            AcctOTValues.MyRepealActive = resp.MyRepealActive;
            AcctOTValues.OpenAcctFlag = resp.OpenAcctFlag;
            AcctOTValues.OpenAcctFlagTips = resp.OpenAcctFlagTips;
            AcctOTValues.OpenAcctFlagPath = resp.OpenAcctFlagPath;
            AcctOTValues.GasOpenTips = resp.GasOpenTips;
            AcctOTValues.GasOpenPath = resp.GasOpenPath;
            AcctOTValues.fmtaComInfo_match_trade = resp.fmtaComInfo_match_trade;
            AcctOTValues.FundsApplyPage = resp.FundsApplyPage;
            // The simulation return link goes to GlobalValues rather than AcctOTValues.
            GlobalValues.returnSimulationGameUrl = resp.fmtaComInfo_match_url;

            #region 优惠
            // 每次初始化先关闭优惠开关；仿真界面不读取优惠字段。应答不带isAreaDeRate时沿用上次的值
            GlobalValues.isAreaDeRate = false;
            if (!GlobalValues.IsSimulationInterface)
            {
                if (!string.IsNullOrEmpty(resp.isAreaDeRate))
                {
                    // qurryDeRate is only taken together with isAreaDeRate, so both come from the
                    // same response.
                    AcctOTValues.qurryDeRate = resp.qurryDeRate;
                    AcctOTValues.isAreaDeRate = resp.isAreaDeRate;
                }
                if (AcctOTValues.isAreaDeRate == "1")
                {
                    GlobalValues.isAreaDeRate = true;
                }
            }
            #endregion

            #region 交易产品、挂单类型
            if (resp.ProductIcoll != null)
            {
                // Both collections are copied into new lists. A null collection keeps the previous
                // list, and the success check below then counts that list.
                AcctOTValues.AcctOTTradeProducts = new List<AcctOTTradeProduct>(resp.ProductIcoll);
            }
            if (resp.ComTypeIcoll != null)
            {
                AcctOTValues.AcctOTComTypeIcoll = new List<ComTypeIcoll>(resp.ComTypeIcoll);
            }
            // Both tables are parsed from the values just stored in AcctOTValues.
            InitComAllType(AcctOTValues.ComAllType);
            InitAllEntrustTime(AcctOTValues.EntrustTime);
            #endregion

            // 交易和查询所需的页面缺少任何一个，或没有交易产品，初始化失败
            if (string.IsNullOrEmpty(AcctOTValues.MyProPage) || string.IsNullOrEmpty(AcctOTValues.MyResProPage)
                || string.IsNullOrEmpty(AcctOTValues.MyRepeal) || string.IsNullOrEmpty(AcctOTValues.MyAcctOTPage)
                || string.IsNullOrEmpty(AcctOTValues.AcctOTTran) || string.IsNullOrEmpty(AcctOTValues.AcctOTEntrustTran))
            {
                return false;
            }
            if (AcctOTValues.AcctOTTradeProducts == null || AcctOTValues.AcctOTTradeProducts.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 初始化挂单类型："类型-名称|类型-名称"，格式不对的项跳过，重复的类型取第一项
        /// </summary>
        public static void InitComAllType(string comAllType)
        {
            // Both stores are reset before parsing, so an empty input leaves them empty rather
            // than stale. For example, "1-A|2-B|1-C|X|3-D-E" yields 1→A and 2→B; "1-C" is dropped
            // as a duplicate, and "X" and "3-D-E" are logged.
            AcctOTValues.DicComAllType.Clear();
            AcctOTValues.AcctOTStayTypes = new List<AcctOTStayType>();
            if (string.IsNullOrEmpty(comAllType))
            {
                return;
            }
            foreach (string str in comAllType.Split('|'))
            {
                string[] s = str.Split('-');
                if (s.Length == 2)
                {
                    if (!AcctOTValues.DicComAllType.ContainsKey(s[0]))
                    {
                        AcctOTValues.DicComAllType.Add(s[0], s[1]);
                        // The list keeps the order of the first occurrences and mirrors the
                        // dictionary entries.
                        AcctOTValues.AcctOTStayTypes.Add(new AcctOTStayType { StayTypeID = s[0], StayTypeDisplay = s[1] });
                    }
                }
                else
                {
                    WriteRuntimeLog("[InitComAllType]挂单类型初始化，服务器返回格式有误。值为：" + str);
                }
            }
        }

        /// <summary>
        /// 初始化挂单有效期："有效期-名称|有效期-名称"，格式不对的项跳过，重复的取第一项
        /// </summary>
        public static void InitAllEntrustTime(string allEntrustTime)
        {
            // Same parsing and duplicate rule as InitComAllType, but only the dictionary is
            // filled.
            AcctOTValues.DicAllEntrustTime.Clear();
            if (string.IsNullOrEmpty(allEntrustTime))
            {
                return;
            }
            foreach (string str in allEntrustTime.Split('|'))
            {
                string[] s = str.Split('-');
                if (s.Length == 2)
                {
                    if (!AcctOTValues.DicAllEntrustTime.ContainsKey(s[0]))
                    {
                        AcctOTValues.DicAllEntrustTime.Add(s[0], s[1]);
                    }
                }
                else
                {
                    WriteRuntimeLog("[InitAllEntrustTime]挂单有效期初始化，服务器返回格式有误。值为：" + str);
                }
            }
        }

        private static void WriteRuntimeLog(string msg)
        {
            // Every runtime log line from this class carries the same prefix.
            LogHelper.WriteRuntimeLog("[AcctOTViewModel] " + msg);
        }
    }
}
