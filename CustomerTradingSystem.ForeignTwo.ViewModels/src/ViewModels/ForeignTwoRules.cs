/*
 * Static helpers that turn server strings into values and tables and check user input before a
 * trade is sent, holding no state of their own. Parsing follows the reply formats: "a|b" currency
 * pairs, "code-name" lists, "#"-joined table rows and "###"-joined tile orders. The check methods
 * return null on success or a tip to show, and hand back the parsed number through an out
 * parameter; Scale and TotalAmount turn checked numbers into text to send or display.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.ForeignTwo.Models;

namespace CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels
{
    /// <summary>
    /// ForeignTwoViewModel所用的数据规则（解析、校验、换算），不含界面类型
    /// </summary>
    public static class ForeignTwoRules
    {
        /// <summary>
        /// 货币对中的美元代码：交易币种是货币对里另一个币种
        /// </summary>
        public const string USDCurrType = "014";

        /// <summary>
        /// 挂单价格上送时放大的位数
        /// </summary>
        public const int StayPricePrePoint = 4;

        /// <summary>
        /// 货币对"a|b"的交易币种：不是"014"的那一个，如"014|038"与"038|014"都为"038"
        /// </summary>
        public static string TradeCurrOf(string currs)
        {
            // Null or empty input gives an empty string, not null.
            if (string.IsNullOrEmpty(currs))
            {
                return string.Empty;
            }
            string[] arr = currs.Split('|');
            // Anything but exactly two parts comes back unchanged, e.g. "038" stays "038".
            if (arr.Length != 2)
            {
                return currs;
            }
            // Only the first part is tested: "014|014" gives "014", and a pair without "014" gives
            // its first code.
            return arr[0] == USDCurrType ? arr[1] : arr[0];
        }

        /// <summary>
        /// 是否在交易时间内：时间段"09:00-11:30|13:00-15:00"只在交易日当天生效，其他日期视为可交易；
        /// 时间段为空时不可交易，格式不对的时间段跳过
        /// </summary>
        public static bool IsInTradeTime(string tradeTime, DateTime tradeDate, DateTime now)
        {
            // An empty schedule blocks trading even on other dates, since this check comes first.
            if (string.IsNullOrEmpty(tradeTime))
            {
                return false;
            }
            // Only calendar dates are compared; times of day are ignored here.
            if (!now.Date.Equals(tradeDate.Date))
            {
                return true;
            }
            // Example: on the trade date at 10:00, "09:00-11:30|13:00-15:00" matches the first
            // range; at 12:00 neither matches and false is returned.
            foreach (string item in tradeTime.Split('|'))
            {
                string[] parts = item.Split('-');
                DateTime beginTime;
                DateTime endTime;
                // Each bound is read as a time on tradeDate's date; a bound that fails TryParse
                // skips that range instead of failing the call.
                if (parts.Length == 2
                    && DateTime.TryParse(tradeDate.ToString("yyyy-MM-dd") + " " + parts[0], out beginTime)
                    && DateTime.TryParse(tradeDate.ToString("yyyy-MM-dd") + " " + parts[1], out endTime))
                {
                    // Both ends are inclusive, so exactly 11:30 is still inside.
                    if (now >= beginTime && now <= endTime)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// "编号-名称|编号-名称"填入字典；重复的编号取第一个，格式不对的项跳过
        /// </summary>
        public static void FillCodeNames(Dictionary<string, string> dic, string codeNames)
        {
            // Cleared first, so the dictionary ends empty for null or empty input.
            dic.Clear();
            if (string.IsNullOrEmpty(codeNames))
            {
                return;
            }
            foreach (string str in codeNames.Split('|'))
            {
                // A name containing '-' splits into three parts and is skipped like any malformed
                // item.
                string[] s = str.Split('-');
                if (s.Length == 2)
                {
                    // Keeps the first name for a repeated code instead of letting Dictionary.Add
                    // throw.
                    if (!dic.ContainsKey(s[0]))
                    {
                        dic.Add(s[0], s[1]);
                    }
                }
            }
        }

        /// <summary>
        /// 持仓/挂单数据：首行为列头"序号|是否显示|名称#…"（可为空），其后每行为"#"连接的各列数据
        /// </summary>
        public static DataTable BuildTable(IList<string> rows, List<CustomDataHeader> headers)
        {
            DataTable dt = new DataTable();
            for (int index = 0; index < rows.Count; index++)
            {
                string data = rows[index];
                // Only index 0 is read as the header; data rows never add columns.
                if (index == 0)
                {
                    // An empty header adds no columns, so any data row that follows has nowhere to
                    // write and the DataRow indexer throws.
                    if (string.IsNullOrEmpty(data))
                    {
                        continue;
                    }
                    foreach (string st in data.Split('#'))
                    {
                        // Example: "1|1|Name#2|0|Amt" adds columns Name and Amt and headers (1,
                        // true, Name) and (2, false, Amt); any nonzero flag means shown.
                        string[] s1 = st.Split('|');
                        // Names must be unique, since DataTable rejects a duplicate column name; a
                        // field with fewer than three parts or a non-numeric index or flag throws.
                        dt.Columns.Add(new DataColumn(s1[2], typeof(string)));
                        // headers is only appended to; entries from earlier calls stay in the
                        // list.
                        headers.Add(new CustomDataHeader(Convert.ToInt32(s1[0]), Convert.ToBoolean(Convert.ToInt32(s1[1])), s1[2]));
                    }
                }
                else
                {
                    string[] s = data.Split('#');
                    DataRow drNew = dt.NewRow();
                    // Fields are placed by position: more fields than columns throws, fewer leaves
                    // the rest DBNull.
                    for (int i = 0; i < s.Length; i++)
                    {
                        drNew[i] = s[i];
                    }
                    dt.Rows.Add(drNew);
                }
            }
            return dt;
        }

        /// <summary>
        /// 交易金额校验，通过时返回null，否则返回提示。
        /// 最低金额与递增单位：实时交易取limit_ins/step_ins，挂单取limit_com/step_com
        /// </summary>
        public static string CheckTransAmt(string text, int decimals, string minAmt, string step, bool isRealTime, out double amt)
        {
            // amt is 0 when the text is empty and keeps the parsed value on every later failure.
            amt = 0;
            if (string.IsNullOrEmpty(text))
            {
                return ForeignTwoTipMessages.Trade_CheckError1;
            }
            if (!double.TryParse(text, out amt))
            {
                return ForeignTwoTipMessages.Trade_CheckError2;
            }
            // Zero reuses the empty-input tip, so zero and blank are reported alike.
            if (amt == 0)
            {
                return ForeignTwoTipMessages.Trade_CheckError1;
            }
            if (amt < 0)
            {
                return ForeignTwoTipMessages.Trade_CheckError3;
            }
            // The bound is 10^11 and equal is allowed.
            if (amt > Math.Pow(10, 11))
            {
                return ForeignTwoTipMessages.Trade_CheckError7;
            }
            // The tip ends with the full-width count, e.g. 2 gives "２位！".
            if (TradeHelper.CheckDecimal(amt) > decimals)
            {
                return ForeignTwoTipMessages.Trade_CheckError4 + ToFullWidth(decimals) + "位！";
            }
            double min;
            // When minAmt does not parse, both the minimum and the step checks are skipped.
            if (double.TryParse(minAmt, out min))
            {
                if (amt < min)
                {
                    return isRealTime ? ForeignTwoTipMessages.Trade_CheckError23 : ForeignTwoTipMessages.Trade_CheckError5;
                }
                double stepValue;
                // A zero or unparseable step skips the check, which also avoids division by zero.
                // Example: min 100, step 10: 150 passes since (150-100)%10 is 0, while 155 fails
                // with the step tip.
                if (double.TryParse(step, out stepValue) && stepValue != 0)
                {
                    // 按decimal取余，避免0.1之类的步长留下浮点误差
                    if (((decimal)amt - (decimal)min) % (decimal)stepValue != 0)
                    {
                        return isRealTime ? ForeignTwoTipMessages.Trade_CheckError24 : ForeignTwoTipMessages.Trade_CheckError6;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 挂单价格校验，通过时返回null，否则返回提示（各提示按获利/止损传入）
        /// </summary>
        public static string CheckStayPrice(string text, int decimals, string emptyMsg, string nanMsg, string negativeMsg, string decimalMsg, out double price)
        {
            price = 0;
            if (string.IsNullOrEmpty(text))
            {
                return emptyMsg;
            }
            if (!double.TryParse(text, out price))
            {
                return nanMsg;
            }
            if (price < 0)
            {
                return negativeMsg;
            }
            // Zero gets emptyMsg, after the negative check.
            if (price == 0)
            {
                return emptyMsg;
            }
            // The integer part may have at most 8 digits: 12345678.9 passes, 123456789.5 fails.
            if (Math.Floor(price).ToString().Length > 8)
            {
                return ForeignTwoTipMessages.Trade_CheckError20;
            }
            if (TradeHelper.CheckDecimal(price) > decimals)
            {
                return decimalMsg + ToFullWidth(decimals) + "位！";
            }
            return null;
        }

        /// <summary>
        /// 放大10^decimals后取整的上送值，如1234.56按2位为"123456"
        /// </summary>
        public static string Scale(double value, int decimals)
        {
            // In decimal, 1234.56 × 100 comes out as 123456 exactly instead of a value just below
            // it.
            decimal scaled = (decimal)value;
            for (int i = 0; i < decimals; i++)
            {
                scaled *= 10;
            }
            // Extra digits are dropped, not rounded: 1.23456 at 4 places gives "12345".
            return decimal.Truncate(scaled).ToString();
        }

        /// <summary>
        /// 挂单金额：交易金额×挂单价格，保留两位；任一项不是正数时为空
        /// </summary>
        public static string TotalAmount(string transAmt, string price)
        {
            double amt;
            double p;
            // Zero, negative or unparseable input in either field gives an empty string, not
            // "0.00".
            if (!double.TryParse(transAmt, out amt) || !double.TryParse(price, out p) || amt <= 0 || p <= 0)
            {
                return string.Empty;
            }
            // Example: "1000" × "6.5" gives "6500.00"; the format rounds to two places.
            return ((decimal)amt * (decimal)p).ToString("0.00");
        }

        /// <summary>
        /// 图块顺序"代码|1###代码"（|1为锁定）：按其中的顺序排列并设置锁定，其余报价按原顺序排在后面
        /// </summary>
        public static List<Quote> OrderByPosition(IList<Quote> quotes, string position)
        {
            List<Quote> ordered = new List<Quote>();
            if (!string.IsNullOrEmpty(position))
            {
                // Example: quotes [B, C, A] with "A|1###B" give [A locked, B unlocked, C], and C
                // keeps its IsLock.
                foreach (string item in Regex.Split(position, "###"))
                {
                    string[] parts = item.Split('|');
                    foreach (Quote q in quotes)
                    {
                        // Codes with no matching quote are ignored; the Contains check stops the
                        // same quote from being added twice.
                        if (q.Procode == parts[0] && !ordered.Contains(q))
                        {
                            // IsLock is set on the caller's Quote objects, and only for quotes
                            // named in position.
                            q.IsLock = parts.Length > 1 && parts[1] == "1";
                            ordered.Add(q);
                            break;
                        }
                    }
                }
            }
            // Unlisted quotes follow in their input order.
            foreach (Quote q in quotes)
            {
                if (!ordered.Contains(q))
                {
                    ordered.Add(q);
                }
            }
            return ordered;
        }

        /// <summary>
        /// 手机号须为11位数字
        /// </summary>
        public static bool IsMobileNo(string mobileNo)
        {
            // Null fails before matching; the pattern needs exactly 11 digits and nothing else.
            return mobileNo != null && Regex.IsMatch(mobileNo, @"^(\d{11})$");
        }

        /// <summary>
        /// 提示中的位数用全角数字（提示信息的约定）
        /// </summary>
        private static string ToFullWidth(int number)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in number.ToString())
            {
                // Shifts each ASCII digit to its full-width form, e.g. 12 becomes "１２".
                sb.Append((char)(c - '0' + '０'));
            }
            return sb.ToString();
        }
    }
}
