/*
 * Builds the view model for the account FX buy and sell tab. The constructor restores this
 * product's price mode and picture price position from the shared GlobalValues dictionaries, or
 * records the default mode there, and then calls InitViewModel. OnTradeMaxAmt fills
 * Trade_MaxTradeAmt with the largest tradable amount. When Trade_Orientation is true it computes
 * that amount here from the account balance, the AcctFXUnit factor and either the live quote or a
 * pending-order price; otherwise it takes the result of GetProAmt. Each failed parse or lookup
 * shows AcctFXTipMessages.GetMaxAmtError and leaves Trade_MaxTradeAmt unchanged.
 */
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using System;
using System.Windows;

namespace CustomerTradingSystem.AcctFX.ViewModels.ViewModels
{
    /// <summary>
    /// 账户外汇现汇买入卖出页签数据绑定类
    /// </summary>
    public class AcctFXBuySendViewModel : AcctFXViewModel
    {
        #region 构造方法及核心实现

        public AcctFXBuySendViewModel()
        {
            CurrentProduct = Products.AcctFXBuySend;
            // RunPriceMode is keyed by the product enum's string name, and a stored entry
            // overrides the PriceMode default.
            if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctFXBuySend.ToString()))
            {
                PriceMode = GlobalValues.RunPriceMode[Products.AcctFXBuySend.ToString()];
            }
            else
            {
                // With no stored mode, the current PriceMode is persisted under ACCTFXPriceModeKey
                // and then written into both RunPriceMode and SavedPriceMode, adding or
                // overwriting the key, so a later construction in the same run reads it back
                // through the branch above.
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTFXPriceModeKey, PriceMode);
                if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctFXBuySend.ToString()))
                {
                    GlobalValues.RunPriceMode[Products.AcctFXBuySend.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(Products.AcctFXBuySend.ToString(), PriceMode);
                }

                if (GlobalValues.SavedPriceMode.ContainsKey(Products.AcctFXBuySend.ToString()))
                {
                    GlobalValues.SavedPriceMode[Products.AcctFXBuySend.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.SavedPriceMode.Add(Products.AcctFXBuySend.ToString(), PriceMode);
                }
            }

            // A saved position is restored only if one exists; otherwise PicPricePosition keeps
            // its default.
            if (GlobalValues.RunPicPricePosition.ContainsKey(Products.AcctFXBuySend.ToString()))
            {
                PicPricePosition = GlobalValues.RunPicPricePosition[Products.AcctFXBuySend.ToString()];
            }

            // Runs last so that initialisation sees the restored PriceMode and PicPricePosition.
            InitViewModel();
        }

        /// <summary>
        /// 交易最大可成交手数
        /// </summary>
        /// <returns></returns>
        public override void OnTradeMaxAmt()
        {
            // True selects the local calculation below and false delegates to GetProAmt;
            // AcctFXDoubleViewModel tests the opposite value.
            if (Trade_Orientation)
            {    //如果是买卖交易页签
                #region 买卖页签逻辑
                //1、用户点差不变量：v_dif 
                double dif;
                // AcctFXUnit is the multiplier applied to the balance, and a non-numeric value
                // aborts with the error box.
                if (!double.TryParse(AcctFXUnit, out dif))
                {
                    CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                    return;
                }
                //获取用户交易步长
                double step;
                // step is only a validity check: once this succeeds, the later
                // double.Parse(Trade_Step) calls cannot fail on format.
                if (!double.TryParse(Trade_Step, out step))
                {
                    CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                    return;
                }
                //2、获取B类不变量:v_guaran_balance  消息SL021当前账户余额	balance  消息SL021当前账户余额
                if (this.GetAccount_Balance(false, false, false, false) != null)
                {
                    // GetAccount_Balance must first return non-null, and the balance is then read
                    // from the Account_Balance text with thousands separators removed. An empty
                    // Account_Balance leaves balanceS at 0, which gives a maximum of 0 rather than
                    // an error.
                    double balanceS = 0;
                    if (!string.IsNullOrEmpty(Account_Balance) && !double.TryParse(Account_Balance.Replace(",", string.Empty), out balanceS))
                    {
                        CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                        return;
                    }
                    //根据不同的委托方式，设置 最大可成交手数 
                    if (TradeType)//市价成交
                    {
                        // For a market order the current quote for the selected product is the
                        // divisor; it is also stored as RealTimeTrade_TradePrice, and the total
                        // price is recalculated for the entered amount.
                        var tradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);

                        double dtradePrice;    //左右价
                        if (double.TryParse(tradePrice.Replace(",", string.Empty), out dtradePrice))
                        {
                            RealTimeTrade_TradePrice = tradePrice;
                            RealtimeTrade_CalculateTotalPrice(Trade_TransAmt);
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            // Amount = balance × unit ÷ price, reduced to a whole multiple of
                            // Trade_Step. Example: balance 10000, unit 1 and price 6.5 give
                            // 1538.46; with step 100, floor(15.38) = 15, so the amount is 1500.
                            double amt = (balanceS * dif) / dtradePrice;
                            amt = Math.Floor(amt / double.Parse(Trade_Step));
                            amt = amt * double.Parse(Trade_Step);
                            // A zero or negative price, which makes the division infinite,
                            // undefined or negative, forces the amount to 0, as does any negative
                            // result.
                            if (amt < 0 || dtradePrice <= 0)
                            {
                                amt = 0;
                            }
                            // Trade_ProPre is the number of decimals. The value is truncated
                            // rather than rounded before the n format adds group separators, so
                            // with 2 decimals 1500.567 shows as 1,500.56 and never exceeds the
                            // computed maximum.
                            Trade_MaxTradeAmt = string.Format("{0:n" + Trade_ProPre + "}", Math.Floor(amt * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre));
                        }
                        else
                        {
                            CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                            return;
                        }
                    }
                    else //挂单交易
                    {
                        #region 挂单
                        //根据挂单类型设置 
                        if (StayTrade_SelectedStayType.StayTypeID == "1" || StayTrade_SelectedStayType.StayTypeID == "3")
                        {
                            // Stay types "1" and "3" take their price from
                            // Trade_StayTransPrice_HL, and all other types use
                            // Trade_StayTransPrice_ZS. An empty price field shows a placeholder
                            // text instead of an error.
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_HL))
                            {
                                double limit_dtradePrice;    //左右价
                                // The pending price is parsed as entered, without removing commas,
                                // and then goes through the same formula as the market branch.
                                if (double.TryParse(Trade_StayTransPrice_HL, out limit_dtradePrice))
                                {
                                    //计算  
                                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                    double amt = (balanceS * dif) / limit_dtradePrice;
                                    amt = Math.Floor(amt / double.Parse(Trade_Step));
                                    amt = amt * double.Parse(Trade_Step);
                                    if (amt < 0 || limit_dtradePrice <= 0)
                                    {
                                        amt = 0;
                                    }
                                    Trade_MaxTradeAmt = string.Format("{0:n" + Trade_ProPre + "}", Math.Floor(amt * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre));
                                }
                                else
                                {
                                    CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                                    return;
                                }
                            }
                            else
                            {
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                Trade_MaxTradeAmt = "未输入挂单价格";
                            }
                        }
                        else
                        {
                            // Same calculation for the remaining stay types, using the ZS price
                            // field.
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_ZS))
                            {
                                double stop_dtradePrice;    //左右价
                                if (double.TryParse(Trade_StayTransPrice_ZS, out stop_dtradePrice))
                                {
                                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                    //计算 
                                    double amt = (balanceS * dif) / stop_dtradePrice;
                                    amt = Math.Floor(amt / double.Parse(Trade_Step));
                                    amt = amt * double.Parse(Trade_Step);
                                    if (amt < 0 || stop_dtradePrice <= 0)
                                    {
                                        amt = 0;
                                    }
                                    Trade_MaxTradeAmt = string.Format("{0:n" + Trade_ProPre + "}", Math.Floor(amt * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre));
                                }
                                else
                                {
                                    CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                                    return;
                                }
                            }
                            else
                            {
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                Trade_MaxTradeAmt = "未输入挂单价格";
                            }
                        }
                        #endregion
                    }
                }
                else
                {
                    // Reached when GetAccount_Balance returns null.
                    CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                }
                #endregion
            }
            else
            {
                //如果不是支持买卖页签时
                double getProAmt = this.GetProAmt(true);    //获取点差计算结果
                // GetProAmt returns -1.0 on failure, and any other negative result is shown as 0.
                // This value is formatted without the truncation used above, so the n format
                // rounds it.
                if (getProAmt != -1.0)
                {
                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                    if (getProAmt < 0)
                    {
                        getProAmt = 0;
                    }
                    Trade_MaxTradeAmt = string.Format("{0:n" + Trade_ProPre + "}", getProAmt);
                }
                else
                {
                    CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                }
            }
        }
        #endregion

        #region 界面呈现
        /// <summary>
        /// 双向交易页签可用余额右侧比例信息是否显示
        /// </summary>
        public Visibility Account_IsShowDproportionInfo
        {
            // Always collapsed on this tab; the two-way tab returns Visible.
            get { return Visibility.Collapsed; }
        }
        #endregion

        #region 日志相关
        private void WriteRuntimeLog(string msg)
        {
            msg = "[AcctFXViewModel] " + msg;
            LogHelper.WriteRuntimeLog(msg);
        }
        #endregion
    }
}
