/*
 * Computes and shows the maximum tradable amount for one trade screen, building on the shared
 * AcctOTViewModel base for account, price and product state. The constructor restores the
 * product's price mode from GlobalValues.RunPriceMode. On first use it instead persists the
 * current PriceMode under a product-specific user-data key and records it in both the run-time and
 * saved maps. It then loads any stored picture price position and calls InitViewModel.
 * OnTradeMaxAmt runs the base logic, then branches on Trade_Orientation. When it is true, the
 * account balance is divided by the real-time or pending price and rounded down to a multiple of
 * Trade_Step; when it is false, the amount from GetProAmt is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.ViewModels.ViewModels
{
    // 定制自定义数据头部
    public class CustomDataHeader
    {
        /// <summary>
        /// Stores the three values exactly as given, with no validation.
        /// </summary>
        public CustomDataHeader(int index, bool isShow, string name)
        {
            Index = index;
            IsShow = isShow;
            Name = name;
        }

        public int Index { set; get; }

        public bool IsShow { set; get; }

        public string Name { set; get; }
    }

    /// <summary>
    /// 热门大宗交易ViewModel类
    /// </summary>
    public class AcctOTBuySendViewModel : AcctOTViewModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AcctOTBuySendViewModel(Products product)
        {
            // CurrentConfigProduct keeps the product passed in, while CurrentProduct below is set
            // to AcctOTBuySend whichever variant is passed.
            CurrentConfigProduct = product;
            // 用于初始化，根据产品配置获取当前热门的软件类型
            CurrentProduct = Products.AcctOTBuySend;

            // Settings are keyed by product.ToString(), so each variant keeps its own price mode
            // in the shared GlobalValues maps.
            if (GlobalValues.RunPriceMode.ContainsKey(product.ToString()))
            {
                PriceMode = GlobalValues.RunPriceMode[product.ToString()];
            }
            else
            {
                // First use for this product: the PriceMode currently held is persisted under that
                // variant's key. Products other than the three listed are not persisted, but they
                // are still recorded in both maps below.
                switch (product)
                {
                    case Products.AcctOTBuySend:
                        UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTOTBuySendPriceModeKey, PriceMode);
                        break;
                    case Products.AcctAgricultureBuySend:
                        UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTAgricultureBuySendPriceModeKey, PriceMode);
                        break;
                    case Products.AcctPriMetalBuySend:
                        UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTPriMetalBuySendPriceModeKey, PriceMode);
                        break;
                }

                // The update-or-add form keeps Dictionary.Add from throwing if the key is already
                // present.
                if (GlobalValues.RunPriceMode.ContainsKey(product.ToString()))
                {
                    GlobalValues.RunPriceMode[product.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(product.ToString(), PriceMode);
                }
                if (GlobalValues.SavedPriceMode.ContainsKey(product.ToString()))
                {
                    GlobalValues.SavedPriceMode[product.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.SavedPriceMode.Add(product.ToString(), PriceMode);
                }
            }

            // Without a stored entry, PicPricePosition keeps the value it already has.
            if (GlobalValues.RunPicPricePosition.ContainsKey(product.ToString()))
            {
                PicPricePosition = GlobalValues.RunPicPricePosition[product.ToString()];
            }

            // Runs last, after PriceMode and PicPricePosition have been settled.
            InitViewModel();
        }
        /// <summary>
        /// 账务显示美元信息
        /// </summary>
        public Visibility Account_IsShowDproportionInfo
        {
            get
            {
                // Always Collapsed for this view model, whereas AcctOTSendBuyViewModel always
                // returns Visible.
                return Visibility.Collapsed;
            }
        }       
        
        /// <summary>
        /// 交易界面最大可交易量计算
        /// </summary>
        public override void OnTradeMaxAmt()
        {
            // The base logic runs first, and this override then fills Trade_MaxTradeAmt for the
            // selected direction.
            base.OnTradeMaxAmt();

            // 卖跌
            if (Trade_Orientation)
            {
                double step;
                // Trade_Step must parse and be nonzero before any division. Passing this check is
                // what lets the later double.Parse(Trade_Step) calls run without throwing.
                if (!double.TryParse(Trade_Step, out step) || step == 0.0)
                {
                    CTSMessageBox.Show(AcctOTTipMessages.GetMaxAmtError);
                    return;
                }

                // 先获取账户平仓盈亏
                if (GetAccount_Balance(false, false, false, false) != null)
                {
                    double balance = 0;
                    // Account_Balance is read as text with thousands separators removed. An empty
                    // value is not an error: balance stays 0 and the result comes out as 0. Only
                    // non-empty text that fails to parse stops with a message.
                    if (!string.IsNullOrEmpty(Account_Balance) && !double.TryParse(Account_Balance.Replace(",", string.Empty), out balance))
                    {
                        CTSMessageBox.Show(AcctOTTipMessages.GetMaxAmtError);
                        return;
                    }

                    // 如果是限价方式
                    if (TradeType)
                    {
                        // The real-time price also has its commas stripped before parsing. It is
                        // shown and used for the total price only when parsing succeeds.
                        string priceStr = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);

                        double price;
                        if (double.TryParse(priceStr.Replace(",", string.Empty), out price))
                        {
                            // 显示交易价格
                            RealTimeTrade_TradePrice = priceStr;
                            // 计算交易总价
                            RealtimeTrade_CalculateTotalPrice(Trade_TransAmt);
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            // Example: balance 1000, price 300, Trade_Step 0.5, Trade_ProPre 2.
                            // 1000/300 = 3.333; divided by 0.5 that is 6.67, floored to 6; times
                            // 0.5 gives 3, shown as "3.00".
                            double volume = balance / price;
                            // 卖跌方向，即开仓，可开仓手数= 账户平仓盈亏总额/价格，向下取整后结果必须为交易步长倍数
                            volume = Math.Floor(volume / double.Parse(Trade_Step));
                            volume = volume * double.Parse(Trade_Step);
                            // A negative balance, or a zero or negative price that would give a
                            // negative, infinite or NaN quotient, resets the amount to 0.
                            if (volume < 0 || price <= 0)
                            {
                                volume = 0;
                            }

                            // Trade_ProPre sets the number of decimal places. The value is
                            // truncated to that many places before formatting so that the F format
                            // cannot round it up: 2.999 with two places becomes "2.99", not
                            // "3.00".
                            string numberFormat = "{0:F" + Trade_ProPre + "}";

                            Trade_MaxTradeAmt = string.Format(numberFormat, Math.Floor(volume * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre));
                        }
                        else
                        {
                            CTSMessageBox.Show(AcctOTTipMessages.GetMaxAmtError);                            
                        }
                    }
                    // 如果是挂单方式
                    else if (StayTrade_SelectedStayType != null)
                    {
                        // 挂买高
                        if (StayTrade_SelectedStayType.StayTypeID == "1")
                        {
                            // 挂买高
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_HL))
                            {
                                // Stay type "1" takes its price from Trade_StayTransPrice_HL, and
                                // every other stay type uses Trade_StayTransPrice_ZS; the
                                // arithmetic matches the real-time branch. With no stay type
                                // selected, nothing is updated.
                                double price;
                                if (double.TryParse(Trade_StayTransPrice_HL, out price))
                                {
                                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                    double volume = balance / price;
                                    // 卖跌方向，即开仓，可开仓手数= 账户平仓盈亏总额/价格，向下取整后结果必须为交易步长倍数
                                    volume = Math.Floor(volume / double.Parse(Trade_Step));
                                    volume = volume * double.Parse(Trade_Step);
                                    if (volume < 0 || price <= 0)
                                    {
                                        volume = 0;
                                    }

                                    string numberFormat = "{0:F" + Trade_ProPre + "}";

                                    Trade_MaxTradeAmt = string.Format(numberFormat, Math.Floor(volume * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre));
                                }
                                else
                                {
                                    CTSMessageBox.Show(AcctOTTipMessages.GetMaxAmtError);
                                }
                            }
                            else
                            {
                                // 挂价为空，最大可交易量未获取，为0
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                // An empty pending price puts a text notice into Trade_MaxTradeAmt
                                // instead of a number.
                                Trade_MaxTradeAmt = "未输入挂单价格";
                            }

                        }
                        else
                        {
                            // 其他挂单类型，挂买低
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_ZS))
                            {
                                double price;
                                if (double.TryParse(Trade_StayTransPrice_ZS, out price))
                                {
                                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                    double volume = balance / price;
                                    // 卖跌方向，即开仓，可开仓手数= 账户平仓盈亏总额/价格，向下取整后结果必须为交易步长倍数
                                    volume = Math.Floor(volume / double.Parse(Trade_Step));
                                    volume = volume * double.Parse(Trade_Step);
                                    if (volume < 0 || price <= 0)
                                    {
                                        volume = 0;
                                    }

                                    string numberFormat = "{0:F" + Trade_ProPre + "}";

                                    Trade_MaxTradeAmt = string.Format(numberFormat, Math.Floor(volume * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre));
                                }
                                else
                                {
                                    CTSMessageBox.Show(AcctOTTipMessages.GetMaxAmtError);
                                }
                            }
                            else
                            {
                                // 挂价为空，最大可交易量未获取，为0
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                Trade_MaxTradeAmt = "未输入挂单价格";
                            }
                        }
                    }
                }
                else
                {
                    // Reached when the balance query returns null.
                    CTSMessageBox.Show(AcctOTTipMessages.GetMaxAmtError);
                }
            }
            // 买涨
            else
            {
                // GetProAmt returns -1 to signal failure, and that is checked before anything on
                // screen changes. Any other negative result is clamped to 0.
                double proAmt = GetProAmt(true, 0);

                if (proAmt == -1)
                {
                    CTSMessageBox.Show(AcctOTTipMessages.GetMaxAmtError);                     
                    return;
                }

                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                if (proAmt < 0)
                {
                    proAmt = 0;
                }

                string numberFormat = "{0:F" + Trade_ProPre + "}";

                // Unlike the other direction, this amount gets no step rounding or truncation, so
                // the F format rounds it to Trade_ProPre places.
                Trade_MaxTradeAmt = string.Format(numberFormat, proAmt);
            }           
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="msg"></param>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog(@"[AcctOTBuySendViewModel] " + msg);
        }
    }
}
