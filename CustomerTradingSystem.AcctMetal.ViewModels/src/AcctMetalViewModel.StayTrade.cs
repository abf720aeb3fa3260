/*
 * Builds the stay-order validity choices for the four-product YDD form and recomputes stay-order
 * totals, keeping each StayTrade_TotalPrice* field paired with its Trade_TotalPrice* copy and a
 * currency-label visibility flag. InitStayTimeYDD pulls the type-6 entries from each selected
 * product's entrustTime, intersects them, and publishes a sorted StayTrade_StayTime with its first
 * item selected, or a single "-1" placeholder. The total helpers blank the total when the amount
 * is empty, unparsable or negative, and the YDD total takes the largest leg. Other members pick a
 * product for quick trade, test and clear the trade inputs, tear down the quote subscription and
 * shared products, log, draw a watermark and check contest currency.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views;
using CustomerTradingSystem.Common.Views.Views;
using System.Timers;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    // CommonModule.AcctMetal和CommonModule.AcctPersonal工程的公共
    // ViewModel基类
    public partial class AcctMetalViewModel : ViewModelBase
    {
        /// <summary>
        /// 初始化挂单有效期（养老端）
        /// </summary>
        public void InitStayTimeYDD()
        {
            // Holds the parsed validity entries. It is filled only on the path that finds at least
            // one common entry, and it is sorted before being published.
            List<AcctMetalStayTime> tmpStayTimes = new List<AcctMetalStayTime>();

            //通用挂单有效期字符串
            String tmpAllStayTime = "";
            //品种1的可挂单有效期字符串
            String tmpProdStayTime1 = null;
            //品种2的可挂单有效期字符串
            String tmpProdStayTime2 = null;
            //品种3的可挂单有效期字符串
            String tmpProdStayTime3 = null;
            //品种4的可挂单有效期字符串
            String tmpProdStayTime4 = null;

            //若为锁定价成交
            if (StayTrade_SelectedStayType != null)
            {
                // Only stay type "6" rebuilds the list. For any other type, or a null selection,
                // the method returns without touching StayTrade_StayTime or its selection.
                if (StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    // A slot whose productID is "-1" counts as unselected and leaves its list
                    // null, which later means "no constraint" in the intersection. A selected slot
                    // starts from an empty string, and that empty string later empties the whole
                    // result if nothing gets added to it.
                    if (Trade_SelectedProductYDD1!=null&&Trade_SelectedProductYDD1.productID != "-1")
                    {
                        tmpProdStayTime1 = "";
                        // A null or empty entrustTime leaves this slot's list as "", which later
                        // forces the combined result to be empty.
                        if (!String.IsNullOrEmpty(Trade_SelectedProductYDD1.entrustTime))
                        {
                            // entrustTime is a set of '@'-separated entries, each read as
                            // '-'-separated fields. The first two fields form the validity entry
                            // and the third lists the stay types it allows, so each entry is
                            // expected to have at least three fields.
                            String[] tmpArray1a = Trade_SelectedProductYDD1.entrustTime.Split('@');
                            foreach (var entrustTime in tmpArray1a)
                            {
                                var tmpArray1b = entrustTime.Split('-');
                                // The third field is searched for the character '6' anywhere in
                                // it. For example, "A-B-16" and "A-B-6" both qualify, and each
                                // contributes "A-B@".
                                if (tmpArray1b[2].IndexOf('6') != -1)
                                {
                                    tmpProdStayTime1 = tmpProdStayTime1 + tmpArray1b[0]+"-"+tmpArray1b[1]+"@";
                                }
                            }
                            // Drops the trailing '@'. For example, "A-B-6@C-D-2@E-F-6" gives
                            // "A-B@E-F".
                            if (tmpProdStayTime1.Length > 0)
                            {
                                tmpProdStayTime1 = tmpProdStayTime1.Substring(0, tmpProdStayTime1.Length - 1);
                            }
                        }
                    }
                    // Same extraction as for the first slot, applied to the second selected
                    // product.
                    if (Trade_SelectedProductYDD2!=null&&Trade_SelectedProductYDD2.productID != "-1")
                    {
                        tmpProdStayTime2 = "";
                        if (!String.IsNullOrEmpty(Trade_SelectedProductYDD2.entrustTime))
                        {
                            String[] tmpArray2a = Trade_SelectedProductYDD2.entrustTime.Split('@');
                            foreach (var entrustTime in tmpArray2a)
                            {
                                var tmpArray2b = entrustTime.Split('-');
                                if (tmpArray2b[2].IndexOf('6') != -1)
                                {
                                    tmpProdStayTime2 = tmpProdStayTime2 + tmpArray2b[0] + "-" + tmpArray2b[1] + "@";
                                }
                            }
                            if (tmpProdStayTime2.Length > 0)
                            {
                                tmpProdStayTime2 = tmpProdStayTime2.Substring(0, tmpProdStayTime2.Length - 1);
                            }
                        }
                    }
                    // Same extraction, applied to the third selected product.
                    if (Trade_SelectedProductYDD3!=null&&Trade_SelectedProductYDD3.productID != "-1")
                    {
                        tmpProdStayTime3 = "";
                        if (!String.IsNullOrEmpty(Trade_SelectedProductYDD3.entrustTime))
                        {
                            String[] tmpArray3a = Trade_SelectedProductYDD3.entrustTime.Split('@');
                            foreach (var entrustTime in tmpArray3a)
                            {
                                var tmpArray3b = entrustTime.Split('-');
                                if (tmpArray3b[2].IndexOf('6') != -1)
                                {
                                    tmpProdStayTime3 = tmpProdStayTime3 + tmpArray3b[0] + "-" + tmpArray3b[1] + "@";
                                }
                            }
                            if (tmpProdStayTime3.Length > 0)
                            {
                                tmpProdStayTime3 = tmpProdStayTime3.Substring(0, tmpProdStayTime3.Length - 1);
                            }
                        }
                    }
                    // Same extraction, applied to the fourth selected product.
                    if (Trade_SelectedProductYDD4!=null&&Trade_SelectedProductYDD4.productID != "-1")
                    {
                        tmpProdStayTime4 = "";
                        if (!String.IsNullOrEmpty(Trade_SelectedProductYDD4.entrustTime))
                        {
                            String[] tmpArray4a = Trade_SelectedProductYDD4.entrustTime.Split('@');
                            foreach (var entrustTime in tmpArray4a)
                            {
                                var tmpArray4b = entrustTime.Split('-');
                                if (tmpArray4b[2].IndexOf('6') != -1)
                                {
                                    tmpProdStayTime4 = tmpProdStayTime4 + tmpArray4b[0] + "-" + tmpArray4b[1] + "@";
                                }
                            }
                            if (tmpProdStayTime4.Length > 0)
                            {
                                tmpProdStayTime4 = tmpProdStayTime4.Substring(0, tmpProdStayTime4.Length - 1);
                            }
                        }
                    }

                    // A selected product with no type-6 entries yields "" and empties the combined
                    // list, even if other products have entries. Only null (unselected) slots are
                    // skipped by the intersection below.
                    if (tmpProdStayTime1=="" ||tmpProdStayTime2==""||
                        tmpProdStayTime3=="" ||tmpProdStayTime4=="")
                    {
                        //如果品种可挂单信息不存在，则通用可挂单信息为空串
                        tmpAllStayTime = "";
                    }
                    else
                    {
                        //检查挂单有效期的交集，生成通用挂单可选项
                        if (tmpProdStayTime1 != null)
                        {
                            // The first non-null list is the base. Each of its entries is kept
                            // when IndexOf finds its text inside every later non-null list string.
                            // Example: lists "A-B@C-D", null, "C-D", null give "C-D|".
                            foreach (var prodStayTime in tmpProdStayTime1.Split('@'))
                            {
                                //检查挂单信息1-5
                                if ((tmpProdStayTime2 == null || tmpProdStayTime2.IndexOf(prodStayTime) != -1)
                                    && (tmpProdStayTime3 == null || tmpProdStayTime3.IndexOf(prodStayTime) != -1)
                                    && (tmpProdStayTime4 == null || tmpProdStayTime4.IndexOf(prodStayTime) != -1))
                                {
                                    // Each kept entry is followed by '|', and the last one is
                                    // stripped before parsing.
                                    tmpAllStayTime = tmpAllStayTime + prodStayTime + "|";
                                }
                            }
                        }
                        else if (tmpProdStayTime2 != null)
                        {
                            // This condition follows the same rule as the check above: an entry
                            // is kept only if every later non-null list contains it.
                            foreach (var prodStayTime in tmpProdStayTime2.Split('@'))
                            {
                                //检查挂单信息2-5
                                if ((tmpProdStayTime3 == null || tmpProdStayTime3.IndexOf(prodStayTime) != -1)
                                    && (tmpProdStayTime4 == null || tmpProdStayTime4.IndexOf(prodStayTime) != -1))
                                {
                                    tmpAllStayTime = tmpAllStayTime + prodStayTime + "|";
                                }
                            }
                        }
                        else if (tmpProdStayTime3 != null)
                        {
                            // With slots one and two unselected, the third list is the base and
                            // only the fourth constrains it.
                            foreach (var prodStayTime in tmpProdStayTime3.Split('@'))
                            {
                                //检查挂单信息3-5
                                if (tmpProdStayTime4 == null || tmpProdStayTime4.IndexOf(prodStayTime) != -1)
                                {
                                    tmpAllStayTime = tmpAllStayTime + prodStayTime + "|";
                                }
                            }
                        }
                        else if (tmpProdStayTime4 != null)
                        {
                            // With only the fourth slot selected, all of its entries pass
                            // unchanged.
                            foreach (var prodStayTime in tmpProdStayTime4.Split('@'))
                            {
                                //检查挂单信息4-5
                                tmpAllStayTime = tmpAllStayTime + prodStayTime + "|";
                            }
                        }
                    }

                    // Also reached when all four slots are unselected, because every list stays
                    // null and no branch appends anything.
                    if (tmpAllStayTime == "")
                    {
                        //如果不存在可挂单信息，则增加可挂单信息占位
                        AcctMetalStayTime tmpStayTime = new AcctMetalStayTime("-1", "无符合条件的选项");
                        List<AcctMetalStayTime> tmpList = new List<AcctMetalStayTime>();
                        tmpList.Add(tmpStayTime);
                        // A new list instance is assigned, so the property receives a different
                        // reference from the one it held.
                        StayTrade_StayTime = new List<AcctMetalStayTime>(tmpList);
                        StayTrade_SelectedStayTime = StayTrade_StayTime[0];
                    }
                    else
                    {
                        //若存在可挂单信息，则进一步解析
                        tmpAllStayTime = tmpAllStayTime.Substring(0, tmpAllStayTime.Length - 1);
                        // The trailing '|' has just been removed, so splitting yields exactly the
                        // kept entries. For example, "A-B|C-D" gives "A-B" and "C-D".
                        String[] tmpStayTimesArray = tmpAllStayTime.Split('|');
                        foreach (String stayTime in tmpStayTimesArray)
                        {
                            String[] strItem = stayTime.Split('-');
                            // An entry must split into exactly two fields, which are passed to the
                            // constructor in the same order as the placeholder's "-1" and label.
                            // Entries with more or fewer dashes are logged and skipped.
                            if (2 == strItem.Length)
                            {
                                tmpStayTimes.Add(new AcctMetalStayTime(strItem[0], strItem[1]));
                            }
                            else
                            {
                                WriteRuntimeLog("挂单有效期服务器返回格式有误。值为：" + stayTime);
                            }
                        }

                        List<AcctMetalStayTime> tmpStayTimeList = new List<AcctMetalStayTime>(tmpStayTimes);

                        // Sort uses the default comparer of AcctMetalStayTime, so that type's
                        // comparison decides the order shown.
                        tmpStayTimeList.Sort();

                        StayTrade_StayTime = tmpStayTimeList;
                        // The first entry after sorting becomes the default selection.
                        StayTrade_SelectedStayTime = StayTrade_StayTime[0];


                    }
                }
            }
        }

        /// <summary>
        /// 锁定价实时计算挂单总价
        /// </summary>
        /// <param name="amt">挂单数量</param>
        /// <param name="price">挂单价</param>
        protected void StayTrade_CalculateTotalPriceHL(String amt, String price)
        {
            //总价格式改为 挂单价格*挂单数量
            StayTrade_CurrNameVisibilityHL = System.Windows.Visibility.Visible;
            // The ZJ label is shown first and collapsed only when the amount is empty or not a
            // number. It does not depend on the price.
            StayTrade_CurrNameVisibilityZJ = System.Windows.Visibility.Visible;
            double tmpDoubleAmt;
            if (String.IsNullOrEmpty(amt) ||!Double.TryParse(amt, out tmpDoubleAmt))
            {
                StayTrade_CurrNameVisibilityZJ = Visibility.Collapsed;
            }
            //若数量或价格为空，则总价也为空
            if (String.IsNullOrEmpty(amt) || String.IsNullOrEmpty(price))
            {
                // Empty amount or price blanks the displayed total and Trade_CapPriceHL and hides
                // both currency labels. Trade_TotalPriceHL is not assigned on this path.
                StayTrade_TotalPriceHL = "";
                Trade_CapPriceHL = "";
                StayTrade_CurrNameVisibilityHL = System.Windows.Visibility.Collapsed;
                Trade_CurrNameVisibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                // The amount is parsed again into its own variable; the earlier parse only decided
                // the ZJ label.
                double tmpDoubleAmt1;
                //判断数量是否合法
                if (Double.TryParse(amt, out tmpDoubleAmt1))
                {
                    double tmpDoublePrice;
                    //判断价格是否合法
                    if (Double.TryParse(price, out tmpDoublePrice))
                    {
                        //计算买入总价
                        if (tmpDoubleAmt1 < 0)
                        {
                            // A negative amount blanks both total fields. Zero passes the check
                            // and yields "0".
                            StayTrade_CurrNameVisibilityHL = System.Windows.Visibility.Collapsed;
                            StayTrade_TotalPriceHL = "";
                            Trade_TotalPriceHL = "";
                        }
                        else
                        {
                            // The total is price times amount, formatted by double.ToString in the
                            // current culture. For example, amount "10" and price "2.5" give "25",
                            // and Trade_TotalPriceHL receives the same string.
                            double tmpDoubleAmt2 = tmpDoublePrice * tmpDoubleAmt1;
                            StayTrade_TotalPriceHL = tmpDoubleAmt2.ToString();

                            Trade_TotalPriceHL = StayTrade_TotalPriceHL;
                        }
                    }
                    //若价格不合法，总价则为空
                    else
                    {
                        // An unparsable price hides the label and blanks both totals, just as an
                        // invalid amount does below.
                        StayTrade_CurrNameVisibilityHL = System.Windows.Visibility.Collapsed;
                        StayTrade_TotalPriceHL = "";
                        Trade_TotalPriceHL = "";
                    }
                }
                //若数量不合法，总价则为空
                else
                {
                    // An unparsable amount hides the label and blanks both totals.
                    StayTrade_CurrNameVisibilityHL = System.Windows.Visibility.Collapsed;
                    StayTrade_TotalPriceHL = "";
                    Trade_TotalPriceHL = "";
                }
            }
        }

        /// <summary>
        /// 止损价实时计算挂单总价
        /// </summary>
        /// <param name="amt">挂单数量</param>
        /// <param name="price">挂单价</param>
        protected void StayTrade_CalculateTotalPriceZS(String amt, String price)
        {
            //总价格式改为 挂单价格*挂单数量
            StayTrade_CurrNameVisibilityZS = System.Windows.Visibility.Visible;
            // Same flow as the HL version but writing the ZS fields. The ZJ label is shared
            // between the two, so whichever method runs last decides its visibility.
            StayTrade_CurrNameVisibilityZJ = System.Windows.Visibility.Visible;
            double tmpDoubleAmt;
            if (String.IsNullOrEmpty(amt) || !Double.TryParse(amt, out tmpDoubleAmt))
            {
                StayTrade_CurrNameVisibilityZJ = Visibility.Collapsed;
            }
            //若数量或价格为空，则总价也为空
            if (String.IsNullOrEmpty(amt) || String.IsNullOrEmpty(price))
            {
                StayTrade_TotalPriceZS = "";
                // Empty input also clears Trade_CapPriceZS and collapses the shared
                // Trade_CurrNameVisibility.
                Trade_CapPriceZS = "";
                StayTrade_CurrNameVisibilityZS = System.Windows.Visibility.Collapsed;
                Trade_CurrNameVisibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                double tmpDoubleAmt1;
                //判断数量是否合法
                if (Double.TryParse(amt, out tmpDoubleAmt1))
                {
                    double tmpDoublePrice;
                    //判断价格是否合法
                    if (Double.TryParse(price, out tmpDoublePrice))
                    {
                        //计算买入总价
                        if (tmpDoubleAmt1 < 0)
                        {
                            StayTrade_CurrNameVisibilityZS = System.Windows.Visibility.Collapsed;
                            StayTrade_TotalPriceZS = "";
                            Trade_TotalPriceZS = "";
                        }
                        else
                        {
                            // For example, amount "3" and price "400" give "1200", and
                            // Trade_TotalPriceZS mirrors it.
                            double tmpDoubleAmt2 = tmpDoublePrice * tmpDoubleAmt1;
                            StayTrade_TotalPriceZS = tmpDoubleAmt2.ToString();

                            Trade_TotalPriceZS = StayTrade_TotalPriceZS;
                        }
                    }
                    //若价格不合法，总价则为空
                    else
                    {
                        StayTrade_CurrNameVisibilityZS = System.Windows.Visibility.Collapsed;
                        StayTrade_TotalPriceZS = "";
                        Trade_TotalPriceZS = "";
                    }
                }
                //若数量不合法，总价则为空
                else
                {
                    StayTrade_CurrNameVisibilityZS = System.Windows.Visibility.Collapsed;
                    StayTrade_TotalPriceZS = "";
                    Trade_TotalPriceZS = "";
                }
            }
        }

        /// <summary>
        /// 限价实时计算挂单总价
        /// </summary>
        /// <param name="amt">挂单数量</param>
        /// <param name="price">挂单价</param>
        protected void StayTrade_CalculateTotalPriceXH(String amt, String price)
        {
            // Unlike HL and ZS, this version leaves the ZJ label alone. On empty input it clears
            // the mirror Trade_TotalPriceXH together with Trade_CapPriceXH.
            StayTrade_CurrNameVisibilityXH = System.Windows.Visibility.Visible;
            //若数量或价格为空，则总价也为空
            if (String.IsNullOrEmpty(amt) || String.IsNullOrEmpty(price))
            {
                StayTrade_TotalPriceXH = "";
                Trade_TotalPriceXH = "";
                Trade_CapPriceXH = "";
                StayTrade_CurrNameVisibilityXH = System.Windows.Visibility.Collapsed;
            }
            else
            {
                double tmpDoubleAmt;
                //判断数量是否合法
                if (Double.TryParse(amt, out tmpDoubleAmt))
                {
                    double tmpDoublePrice;
                    //判断价格是否合法
                    if (Double.TryParse(price, out tmpDoublePrice))
                    {
                        //计算买入总价
                        if (tmpDoubleAmt < 0)
                        {
                            // A negative amount blanks both totals, while an amount of zero gives
                            // "0".
                            StayTrade_CurrNameVisibilityXH = System.Windows.Visibility.Collapsed;
                            StayTrade_TotalPriceXH = "";
                            Trade_TotalPriceXH = "";
                        }
                        else
                        {
                            // For example, amount "0.5" and price "300" give "150".
                            double tmpTotalPrice = tmpDoublePrice * tmpDoubleAmt;
                            StayTrade_TotalPriceXH = tmpTotalPrice.ToString();
                            Trade_TotalPriceXH = StayTrade_TotalPriceXH;
                        }
                    }
                    //若价格不合法，总价则为空
                    else
                    {
                        StayTrade_CurrNameVisibilityXH = System.Windows.Visibility.Collapsed;
                        StayTrade_TotalPriceXH = "";
                        Trade_TotalPriceXH = "";
                    }
                }
                //若数量不合法，总价则为空
                else
                {
                    StayTrade_CurrNameVisibilityXH = System.Windows.Visibility.Collapsed;
                    StayTrade_TotalPriceXH = "";
                    Trade_TotalPriceXH = "";
                }
            }
        }

        /// <summary>
        /// 触价实时计算挂单总价
        /// </summary>
        /// <param name="amt">挂单数量</param> 
        /// <param name="price">挂单价</param>
        protected void StayTrade_CalculateTotalPriceCF(String amt, String price)
        {
            // Same flow as the XH version, writing the CF total, its mirror, the cap price and the
            // CF label.
            StayTrade_CurrNameVisibilityCF = System.Windows.Visibility.Visible;
            //若数量或价格为空，则总价也为空
            if (String.IsNullOrEmpty(amt) || String.IsNullOrEmpty(price))
            {
                StayTrade_TotalPriceCF = "";
                Trade_TotalPriceCF = "";
                Trade_CapPriceCF = "";
                StayTrade_CurrNameVisibilityCF = System.Windows.Visibility.Collapsed;
            }
            else
            {
                double tmpDoubleAmt;
                //判断数量是否合法
                if (Double.TryParse(amt, out tmpDoubleAmt))
                {
                    double tmpDoublePrice;
                    //判断价格是否合法
                    if (Double.TryParse(price, out tmpDoublePrice))
                    {
                        //计算买入总价
                        if (tmpDoubleAmt < 0)
                        {
                            StayTrade_CurrNameVisibilityCF = System.Windows.Visibility.Collapsed;
                            StayTrade_TotalPriceCF = "";
                            Trade_TotalPriceCF = "";
                        }
                        else
                        {
                            // For example, amount "2" and price "1.5" give "3".
                            double tmpTotalPrice = tmpDoublePrice * tmpDoubleAmt;
                            StayTrade_TotalPriceCF = tmpTotalPrice.ToString();
                            Trade_TotalPriceCF = StayTrade_TotalPriceCF;
                        }
                    }
                    //若价格不合法，总价则为空
                    else
                    {
                        StayTrade_CurrNameVisibilityCF = System.Windows.Visibility.Collapsed;
                        StayTrade_TotalPriceCF = "";
                        Trade_TotalPriceCF = "";
                    }
                }
                //若数量不合法，总价则为空
                else
                {
                    StayTrade_CurrNameVisibilityCF = System.Windows.Visibility.Collapsed;
                    StayTrade_TotalPriceCF = "";
                    Trade_TotalPriceCF = "";
                }
            }
        }

        /// <summary>
        /// 养老端触价实时计算挂单总价
        /// </summary>
        protected void StayTrade_CalculateTotalPriceYDD()
        {
            // The label is shown first and is collapsed only when the computed total is not
            // positive.
            StayTrade_CurrNameVisibilityYDD = System.Windows.Visibility.Visible;
            //若数量或价格为空，则总价也为空
            if (null == Trade_SelectedProductYDD1 || null == Trade_SelectedProductYDD2 || null == Trade_SelectedProductYDD3 || null == Trade_SelectedProductYDD4)
            { }
            else if (Trade_SelectedProductYDD1.productID == "-1" && Trade_SelectedProductYDD2.productID == "-1" && Trade_SelectedProductYDD3.productID == "-1" && Trade_SelectedProductYDD4.productID == "-1")
            {
                // All four slots unselected: the total, its mirror and the cap are cleared. If any
                // slot object is null, the empty branch above leaves every field as it was, apart
                // from the label just shown.
                StayTrade_TotalPriceYDD = "";
                Trade_TotalPriceYDD = "";
                Trade_CapPriceYDD = "";
            }
            else
            {
                // Running maximum across the legs. It starts at 0, so legs without a value cannot
                // lower it.
                double totalPrice = 0;

                // Each leg defaults to "0". It is replaced only when its price and amount are
                // non-empty, both parse, its product is selected, and the amount is strictly
                // positive.
                String str1 = "0";
                String str2 = "0";
                String str3 = "0";
                String str4 = "0";

                double tmpDouble;
                if (!String.IsNullOrEmpty(this.Trade_StayTransPrice_YDD1)
                    && !String.IsNullOrEmpty(this.Trade_TransAmtYDD1)
                    && this.Trade_SelectedProductYDD1.productID != "-1")
                {
                    double tmpDouble1;
                    if (Double.TryParse(this.Trade_TransAmtYDD1, out tmpDouble1))
                    {
                        double tmpDouble2;
                        if (Double.TryParse(this.Trade_StayTransPrice_YDD1, out tmpDouble2))
                        {
                            if (tmpDouble1 > 0)
                            {
                                // The leg value is price times amount. It is kept as text and
                                // parsed back in the loop below.
                                str1 = (tmpDouble2 * tmpDouble1).ToString();
                            }
                        }
                    }
                }
                if (!String.IsNullOrEmpty(this.Trade_StayTransPrice_YDD2)
                    && !String.IsNullOrEmpty(this.Trade_TransAmtYDD2)
                    && this.Trade_SelectedProductYDD2.productID != "-1")
                {
                    double tmpDouble1;
                    if (Double.TryParse(this.Trade_TransAmtYDD2, out tmpDouble1))
                    {
                        double tmpDouble2;
                        if (Double.TryParse(this.Trade_StayTransPrice_YDD2, out tmpDouble2))
                        {
                            if (tmpDouble1 > 0)
                            {
                                str2 = (tmpDouble2 * tmpDouble1).ToString();
                            }
                        }
                    }
                }
                if (!String.IsNullOrEmpty(this.Trade_StayTransPrice_YDD3)
                    && !String.IsNullOrEmpty(this.Trade_TransAmtYDD3)
                    && this.Trade_SelectedProductYDD3.productID != "-1")
                {
                    double tmpDouble1;
                    if (Double.TryParse(this.Trade_TransAmtYDD3, out tmpDouble1))
                    {
                        double tmpDouble2;
                        if (Double.TryParse(this.Trade_StayTransPrice_YDD3, out tmpDouble2))
                        {
                            if (tmpDouble1 > 0)
                            {
                                str3 = (tmpDouble2 * tmpDouble1).ToString();
                            }
                        }
                    }
                }
                if (!String.IsNullOrEmpty(this.Trade_StayTransPrice_YDD4)
                    && !String.IsNullOrEmpty(this.Trade_TransAmtYDD4)
                    && this.Trade_SelectedProductYDD4.productID != "-1")
                {
                    double tmpDouble1;
                    if (Double.TryParse(this.Trade_TransAmtYDD4, out tmpDouble1))
                    {
                        double tmpDouble2;
                        if (Double.TryParse(this.Trade_StayTransPrice_YDD4, out tmpDouble2))
                        {
                            if (tmpDouble1 > 0)
                            {
                                str4 = (tmpDouble2 * tmpDouble1).ToString();
                            }
                        }
                    }
                }

                List<String> totalPriceList = new List<string>();
                totalPriceList.Add(str1);
                totalPriceList.Add(str2);
                totalPriceList.Add(str3);
                totalPriceList.Add(str4);
                // The total is the largest single leg value, not the sum of the legs. For example,
                // legs 2×100=200 and 3×50=150 give "200".
                foreach (String str in totalPriceList)
                {
                    // Leg strings are parsed back with the same current culture that formatted
                    // them.
                    if (Double.TryParse(str, out tmpDouble))
                    {
                        if (tmpDouble > totalPrice)
                        {
                            totalPrice = tmpDouble;
                        }
                    }
                }

                // If no leg produced a positive value, the total is blanked and the label hidden.
                if (totalPrice > 0)
                {
                    StayTrade_TotalPriceYDD = totalPrice.ToString();
                    Trade_TotalPriceYDD = StayTrade_TotalPriceYDD;
                }
                else
                {
                    StayTrade_CurrNameVisibilityYDD = System.Windows.Visibility.Collapsed;
                    StayTrade_TotalPriceYDD = "";
                    Trade_TotalPriceYDD = "";
                }
            }
        }

        /// <summary>
        /// 快捷交易
        /// </summary>
        public void QuickTradeInfo(String productId, Boolean orientation, bool setOrientation)
        {
            // IsQuickTrade is true only during this call, so code reached from the product and
            // orientation assignments below can tell a quick-trade selection apart.
            this.IsQuickTrade = true;
            AcctMetalTradeProduct tempTradeProduct = null;
            // Linear search by productID; the first match wins.
            foreach (AcctMetalTradeProduct tmpTradeProduct in this.TradeProducts)
            {
                if (tmpTradeProduct.productID == productId)
                {
                    tempTradeProduct = tmpTradeProduct;
                    break;
                }
            }
            // An unknown productId changes nothing except that the flag is still reset afterwards.
            if (tempTradeProduct != null)
            {
                this.Trade_SelectedProduct = tempTradeProduct;
                // Orientation is applied only when the caller asks for it, and only if the product
                // was found.
                if (setOrientation)
                {
                    this.Trade_Orientation = orientation;
                }
            }
            this.IsQuickTrade = false;
        }

        /// <summary>
        /// 获取用户人民币资金比例（RMB/币总资产），不含冻结资金和信用额度，趋低说明RMB外汇币过多。
        /// 
        /// 返回的bool类型数据代表是否获取成功
        /// </summary>
        /// <returns></returns>
        public virtual bool GetAccount_RMBproportion()
        {
            // The base implementation always reports failure; a derived class has to override it
            // to report success.
            return false;
        }

        /// <summary>
        /// 获取用户美元资金比例（USD/币总资产），不含冻结资金和信用额度，趋低说明USD外汇币过多。
        /// 
        /// 返回的bool类型数据代表是否获取成功
        /// </summary>
        /// <returns></returns>
        public virtual bool GetAccount_USDproportion()
        {
            // As with the RMB version, the base implementation always reports failure.
            return false;
        }

        /// <summary>
        /// 判断交易输入字段是否都为空
        /// </summary>
        /// <returns></returns>
        public bool isTradeInputAllEmpty()
        {
            // In small-window mode only the fields of the active input mode are checked. Otherwise
            // every text field and the picture input are checked together.
            if (isSmallWindowMode)
            {
                // PriceMode "0" checks the text fields. Here the YDD amounts are read through the
                // backing fields m_Trade_TransAmtYDD1-4, whereas the other branch reads the
                // properties.
                if (PriceMode == "0")
                {
                    // The mobile number counts as input only while SMS confirmation is on, and the
                    // picture input is ignored in this mode.
                    if (!String.IsNullOrEmpty(Trade_TransAmt)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_HL)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_ZS)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_CF1)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_CF2)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_XH1)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_XH2)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_HL_Add)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_ZS_Add)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_YDD1)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_YDD2)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_YDD3)
                                || !String.IsNullOrEmpty(Trade_StayTransPrice_YDD4)
                                || !String.IsNullOrEmpty(this.m_Trade_TransAmtYDD1)
                                || !String.IsNullOrEmpty(this.m_Trade_TransAmtYDD2)
                                || !String.IsNullOrEmpty(this.m_Trade_TransAmtYDD3)
                                || !String.IsNullOrEmpty(this.m_Trade_TransAmtYDD4)
                                || (StayTrade_SMSConfirm && !String.IsNullOrEmpty(StayTrade_MobileNo)))
                        return false;
                    else
                        return true;
                }
                else
                {
                    // In any other price mode only the picture inputs matter, and a null
                    // collection counts as empty.
                    if (PicInputField == null || PicInputField.Count == 0)
                        return true;
                    else
                        return false;
                }
            }
            else
            {
                // Returns true only if every text field is empty, the mobile number is empty or
                // unused, and PicInputField is null or empty.
                if (String.IsNullOrEmpty(Trade_TransAmt)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_HL)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_ZS)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_CF1)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_CF2)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_XH1)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_XH2)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_HL_Add)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_ZS_Add)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_YDD1)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_YDD2)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_YDD3)
                            && String.IsNullOrEmpty(Trade_StayTransPrice_YDD4)
                            && String.IsNullOrEmpty(Trade_TransAmtYDD1)
                            && String.IsNullOrEmpty(Trade_TransAmtYDD2)
                            && String.IsNullOrEmpty(Trade_TransAmtYDD3)
                            && String.IsNullOrEmpty(Trade_TransAmtYDD4)
                            && (!StayTrade_SMSConfirm || String.IsNullOrEmpty(StayTrade_MobileNo))
                            && (PicInputField == null || PicInputField.Count == 0))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// 清空交易输入数据
        /// </summary>
        public void ClearTradeInput()
        {
            // Resets the same set of text fields that isTradeInputAllEmpty inspects, through their
            // properties.
            Trade_TransAmt = "";
            Trade_StayTransPrice_HL = "";
            Trade_StayTransPrice_ZS = "";
            Trade_StayTransPrice_CF1 = "";
            Trade_StayTransPrice_CF2 = "";
            Trade_StayTransPrice_XH1 = "";
            Trade_StayTransPrice_XH2 = "";
            Trade_StayTransPrice_ZS_Add = "";
            Trade_StayTransPrice_YDD1 = "";
            Trade_StayTransPrice_YDD2 = "";
            Trade_StayTransPrice_YDD3 = "";
            Trade_StayTransPrice_YDD4 = "";
            Trade_StayTransPrice_HL_Add = "";
            Trade_TransAmtYDD1 = "";
            Trade_TransAmtYDD2 = "";
            Trade_TransAmtYDD3 = "";
            Trade_TransAmtYDD4 = "";
            // The mobile number is cleared only under SMS confirmation, matching the rule by which
            // it counts as input.
            if (StayTrade_SMSConfirm)
            {
                StayTrade_MobileNo = "";
            }
            // PicInputField has to be non-null here, since Clear is called on it directly.
            PicInputField.Clear();
            this.Trade_Reset = false;
        }

        //退出交易界面时，清空点击数据
        public void DisposeViewModel()
        {
            // The timer is stopped before the reference is dropped, so it starts no further
            // Elapsed events for this instance.
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
                m_QuoteTimer = null;
            }

            //退出界面取消订阅行情
            if (m_IsRegQuote)
            {
                // Unsubscribing calls Quote_Register with empty first two arguments and the
                // registered product list. The market type falls back to "G1" when
                // GlobalValues.MarketType is empty.
                int result = NativeMethods.Quote_Register("",
                    "",
                    GlobalValues.MarketType == "" ? "G1" : GlobalValues.MarketType,
                    m_RegProductList);
                // The flag is cleared whatever the result, so a failed unsubscribe is only logged
                // and a later call will not try again.
                m_IsRegQuote = false;
                // A return value of 1 is treated as failure.
                if (result == 1)
                {
                    WriteRuntimeLog("调用方法[DisposeViewModel]异常。NativeMethods.Quote_Register返回值为1，取消订阅行情数据失败。");
                }
            }

            // AcctMetalValues.AcctMetalTradeProducts is shared static state. Clearing the list
            // before dropping it also empties it for any other code still holding the same list
            // object.
            if (AcctMetalValues.AcctMetalTradeProducts != null)
            {
                AcctMetalValues.AcctMetalTradeProducts.Clear();
                AcctMetalValues.AcctMetalTradeProducts = null;
            }
            // The picture input collection is emptied and released. After this, ClearTradeInput
            // can no longer be called on this instance.
            if (PicInputField != null)
            {
                PicInputField.Clear();
                PicInputField = null;
            }


        }

        #region 交易需要的LOG方法

        /// <summary>
        /// Prefixes each message with the class name so runtime-log entries from this view model
        /// can be told apart.
        /// </summary>
        private void WriteRuntimeLog(String msg)
        {
            LogHelper.WriteRuntimeLog("[AcctMetalViewModel] " + msg);
        }

        /// <summary>
        /// Same prefixing, written to the trade log instead.
        /// </summary>
        private void WriteTradeLog(String msg)
        {
            LogHelper.WriteTradeLog("[AcctMetalViewModel] " + msg);
        }


        #endregion

        //在背景上绘制水印
        public static void SimDrawWatermark(UserControl view)
        {
            // The image is loaded from the application's resources through a pack URI. Uniform
            // stretching keeps its aspect ratio inside the control, and the brush replaces
            // whatever Background the view had.
            ImageBrush backbrush = new ImageBrush();
            backbrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/res/SimBackground.png"));
            backbrush.Stretch = Stretch.Uniform;
            view.Background = backbrush;
        }

        //大赛确认货币类型
        private bool CheckSimulationGameCapital()
        {
            //1.为空则不做限制
            String str = AcctMetalValues.fmtaComInfo_match_trade;
            // A null or empty contest currency setting, like "0" below, means any product may be
            // traded.
            if (String.IsNullOrEmpty(str))
                return true;
            //0表不限制
            if (str.Equals("0"))
                return true;
            // Trade_SelectedProduct must be non-null once a restriction value is set, because its
            // tradeCurr is read directly.
            AcctMetalTradeProduct trade_SelectedProduct = Trade_SelectedProduct;
            //不是人民币 且为限制人民币币种
            if (!trade_SelectedProduct.tradeCurr.Equals("001") && str.Equals("1"))
            {
                // Setting "1" requires tradeCurr "001". For example, tradeCurr "014" under setting
                // "1" shows this message and returns false.
                CTSMessageBox.Show("本交易大赛仅支持人民币模拟产品");
                return false;
            }

            //不是美元币种 且为限美币种
            if (!trade_SelectedProduct.tradeCurr.Equals("014") && str.Equals("14"))
            {
                // Setting "14" requires tradeCurr "014"; any other currency is rejected with this
                // message.
                CTSMessageBox.Show("本交易大赛仅支持美元模拟产品");
                return false;
            }

            // Any setting other than "1" or "14" passes without further checks.
            return true;
        }

        public Visibility ReturnGameButtonVisibility
        {
            get
            {
                // Evaluated on every get from two global values. The button is visible only during
                // a simulation game that has a non-empty return URL.
                if (GlobalValues.IsSimulationGame && !String.IsNullOrEmpty(GlobalValues.returnSimulationGameUrl))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }
    }
}
