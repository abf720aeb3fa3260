/*
 * Computes and shows the maximum tradable amount for one trade screen, with the directions
 * reversed relative to AcctOTBuySendViewModel. It also adds per-currency guarantee queries. The
 * constructor restores or first persists the product's price mode in the GlobalValues maps and the
 * user-data store, then loads any stored picture price position and calls InitViewModel.
 * GetAccount_RMBproportion and GetAccount_USDproportion send the same account query with different
 * currency codes and store GuaraPro on success. OnTradeMaxAmt runs the base logic, then sizes a
 * position from the guarantee balance when Trade_Orientation is false, or shows the GetProAmt
 * amount when it is true.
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
    /// <summary>
    /// 热门大宗交易ViewModel类
    /// </summary>
    public class AcctOTSendBuyViewModel : AcctOTViewModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AcctOTSendBuyViewModel(Products product)
        {
            // CurrentConfigProduct keeps the product passed in, while CurrentProduct below is set
            // to AcctOTSendBuy for every variant.
            CurrentConfigProduct = product;
            // 用于初始化，根据产品配置获取当前热门的软件类型
            CurrentProduct = Products.AcctOTSendBuy;

            if (GlobalValues.RunPriceMode.ContainsKey(product.ToString()))
            {
                PriceMode = GlobalValues.RunPriceMode[product.ToString()];
            }
            else
            {
                // First use for this product: the current PriceMode is persisted under that
                // variant's key. It is then recorded in both maps with update-or-add, so Add never
                // meets an existing key.
                switch (product)
                {
                    case Products.AcctOTSendBuy:
                        UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTOTSendBuyPriceModeKey, PriceMode);
                        break;
                    case Products.AcctAgricultureSendBuy:
                        UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTAgricultureSendBuyPriceModeKey, PriceMode);
                        break;
                    case Products.AcctPriMetalSendBuy:
                        UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTPriMetalSendBuyPriceModeKey, PriceMode);
                        break;
                }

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
                // Always Visible here, whereas AcctOTBuySendViewModel always returns Collapsed.
                return Visibility.Visible;
            }
        }
        /// <summary>
        /// 账户信息-人民币信息
        /// </summary>
        /// <returns></returns>
        public override bool GetAccount_RMBproportion()
        {
            // Queries with tranFlag "2" and currency "001"; cashSign is "0" when Trade_CashSign is
            // true and "1" otherwise. Only TradeFlag "0" stores GuaraPro and returns true. A null
            // reply shows the network-error box and returns false, and any other TradeFlag returns
            // false with no message.
            AcctOTAccountResponse acctOTAccountResponse = AcctOTRequest.AcctOTAccountRequest("2", true, "001", Trade_CashSign ? "0" : "1");
            if (acctOTAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。acctOTAccountResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if (acctOTAccountResponse.TradeFlag == "0")
            {
                // 交易成功
                Account_RMBproportion = acctOTAccountResponse.GuaraPro;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 账户信息-美元信息
        /// </summary>
        /// <returns></returns>
        public override bool GetAccount_USDproportion()
        {
            // The same query as the RMB method, but with currency "014". The result is stored in
            // Account_USDproportion.
            AcctOTAccountResponse acctOTAccountResponse = AcctOTRequest.AcctOTAccountRequest("2", true, "014", Trade_CashSign ? "0" : "1");
            if (acctOTAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。acctOTAccountResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if (acctOTAccountResponse.TradeFlag == "0")
            {
                // 交易成功
                Account_USDproportion = acctOTAccountResponse.GuaraPro;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 交易界面最大可交易量计算
        /// </summary>
        public override void OnTradeMaxAmt()
        {
            // The base logic runs first, and this override then fills Trade_MaxTradeAmt.
            base.OnTradeMaxAmt();

            // 买涨
            if (!Trade_Orientation)
            {
                double step;
                // Trade_Step must parse and be nonzero here, so the later double.Parse(Trade_Step)
                // calls cannot throw or divide by zero.
                if (!double.TryParse(Trade_Step, out step) || step == 0.0)
                {
                    CTSMessageBox.Show(AcctOTTipMessages.GetMaxAmtError);
                    return;
                }

                // 先获取账户保证金
                double balance = GetAccount_GuaraBalance(false, "");
                // GetAccount_GuaraBalance signals failure with -1. Any other value, including 0 or
                // another negative number, is used as the balance.
                if (balance != -1)
                {
                    // 如果是限价方式
                    if (TradeType)
                    {
                        string priceStr = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);

                        double price;
                        if (double.TryParse(priceStr.Replace(",", string.Empty), out price))
                        {
                            // 显示交易价格
                            RealTimeTrade_TradePrice = priceStr;
                            // 计算交易总价
                            RealtimeTrade_CalculateTotalPrice(Trade_TransAmt);
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            // Example: balance 5000, price 412.5, Trade_Step 1, Trade_ProPre 0.
                            // 5000/412.5 = 12.12, floored to 12, times 1 gives 12, shown as "12".
                            double volume = balance / price;
                            // 买涨方向，即开仓，可开手数=账户保证金/价格 向下取整后结果必须为交易步长倍数
                            volume = Math.Floor(volume / double.Parse(Trade_Step));
                            volume = volume * double.Parse(Trade_Step);
                            // A zero or negative price, or a negative balance, forces the amount
                            // to 0. This also covers the infinite or NaN quotient that a zero
                            // price produces.
                            if (volume < 0 || price <= 0)
                            {
                                volume = 0;
                            }

                            string numberFormat = "{0:F" + Trade_ProPre + "}";

                            // The amount is truncated to Trade_ProPre places before formatting, so
                            // the F format cannot round it up past the affordable amount.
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
                        if (StayTrade_SelectedStayType.StayTypeID == "1" || StayTrade_SelectedStayType.StayTypeID == "3")
                        {
                            // 挂买高
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_HL))
                            {
                                // Stay types "1" and "3" both read Trade_StayTransPrice_HL here,
                                // while AcctOTBuySendViewModel routes only "1" this way. All other
                                // stay types use Trade_StayTransPrice_ZS.
                                double price;
                                if (double.TryParse(Trade_StayTransPrice_HL, out price))
                                {
                                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                    double volume = balance / price;
                                    // 买涨方向，即开仓，可开手数=账户保证金/价格 向下取整后结果必须为交易步长倍数  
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
                                // An empty pending price leaves a text notice in Trade_MaxTradeAmt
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
                                    // 买涨方向，即开仓，可开手数=账户保证金/价格 向下取整后结果必须为交易步长倍数  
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
                    // Reached when GetAccount_GuaraBalance returns -1.
                    CTSMessageBox.Show(AcctOTTipMessages.GetMaxAmtError);
                }
            }
            // 卖跌
            else
            {
                // -1 from GetProAmt is the failure signal and is checked first. Other negative
                // values are clamped to 0 below.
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

                // Formatted without step rounding or truncation, so the F format rounds to
                // Trade_ProPre places.
                Trade_MaxTradeAmt = string.Format(numberFormat, proAmt);

            }
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="msg"></param>
        private void WriteRuntimeLog(string msg)
        {
            // Prefixes the class name so that these entries can be told apart in the shared
            // runtime log.
            LogHelper.WriteRuntimeLog(@"[AcctOTSendBuyViewModel] " + msg);
        }
    }

}
