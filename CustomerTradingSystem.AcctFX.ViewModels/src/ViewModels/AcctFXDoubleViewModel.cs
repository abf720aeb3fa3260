/*
 * Builds the view model for the two-way account FX tab. It follows the same steps as
 * AcctFXBuySendViewModel but tests the opposite tab flag and uses a different balance source. The
 * constructor restores or records this product's price mode and picture price position in
 * GlobalValues before calling InitViewModel. OnTradeMaxAmt computes the maximum tradable amount
 * locally when Trade_Orientation is false, using the guarantee balance from
 * GetAccount_GuaraBalance, and takes the result of GetProAmt when it is true.
 * GetAccount_RMBproportion refreshes Account_RMBproportion from an account query, and this tab
 * shows the proportion info beside the available balance.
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
    /// 账户外汇双向交易页签数据绑定类
    /// </summary>
    public class AcctFXDoubleViewModel : AcctFXViewModel
    {
        #region 构造方法及核心实现

        public AcctFXDoubleViewModel()
        {
            CurrentProduct = Products.AcctFXDouble;
            // The saved mode is keyed by the AcctFXDouble name, so it is kept separate from the
            // buy and sell tab's entry.
            if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctFXDouble.ToString()))
            {
                PriceMode = GlobalValues.RunPriceMode[Products.AcctFXDouble.ToString()];
            }
            else
            {
                // With no stored mode, the default PriceMode is persisted under
                // ACCTFXDoublePriceModeKey and written into RunPriceMode and SavedPriceMode, so a
                // later construction in the same run reads it back through the branch above.
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTFXDoublePriceModeKey, PriceMode);
                if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctFXDouble.ToString()))
                {
                    GlobalValues.RunPriceMode[Products.AcctFXDouble.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(Products.AcctFXDouble.ToString(), PriceMode);
                }

                if (GlobalValues.SavedPriceMode.ContainsKey(Products.AcctFXDouble.ToString()))
                {
                    GlobalValues.SavedPriceMode[Products.AcctFXDouble.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.SavedPriceMode.Add(Products.AcctFXDouble.ToString(), PriceMode);
                }
            }

            // Restored only when an entry exists; otherwise PicPricePosition keeps its default.
            if (GlobalValues.RunPicPricePosition.ContainsKey(Products.AcctFXDouble.ToString()))
            {
                PicPricePosition = GlobalValues.RunPicPricePosition[Products.AcctFXDouble.ToString()];
            }

            // Runs after PriceMode and PicPricePosition are set, so initialisation sees the
            // restored values.
            InitViewModel();
        }

        /// <summary>
        /// Queries the account and returns true only when the response has TradeFlag "0", after
        /// copying GuaraPro into Account_RMBproportion. A null response, from a timeout or network
        /// failure, is logged and reported with TipMessages.NetError. Any other flag returns false
        /// with no message.
        /// </summary>
        public override bool GetAccount_RMBproportion()
        {
            AcctFXAccountResponse response = AcctFXRequest.AcctFXAccountRequest(true, false);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。acctOTAccountResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if (response.TradeFlag == "0")
            {
                Account_RMBproportion = response.GuaraPro;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 交易最大可成交手数
        /// </summary>
        /// <returns></returns>
        public override void OnTradeMaxAmt()
        {
            // False selects the local two-way calculation and true delegates to GetProAmt, the
            // reverse of the buy and sell tab.
            if (!Trade_Orientation)
            {    //如果是双向交易页签      
                //1、获取用户点差不变量：v_dif
                double dif;
                // AcctFXUnit multiplies the balance, and a non-numeric value aborts with the error
                // box.
                if (!double.TryParse(AcctFXUnit, out dif))
                {
                    CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                    return;
                }
                //获取用户交易步长
                double step;
                // step only validates Trade_Step, which guarantees that the later
                // double.Parse(Trade_Step) calls succeed.
                if (!double.TryParse(Trade_Step, out step))
                {
                    CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                    return;
                }
                //2、获取B类不变量:v_guaran_balance  消息SL021当前账户余额	balance  消息SL021当前账户余额	  
                double balance_b = GetAccount_GuaraBalance(false);
                // GetAccount_GuaraBalance signals failure with -1. Any other value, including 0,
                // is used as the balance in the formulas below.
                if (balance_b != -1) //获取账户余额-B类
                {
                    double balance_s = 0;
                    // balance_s is parsed here only as a check: a malformed Account_Balance aborts
                    // with the error box and an empty one passes. The amounts below are computed
                    // from balance_b, not balance_s.
                    if (!string.IsNullOrEmpty(Account_Balance) && !double.TryParse(Account_Balance.Replace(",", string.Empty), out balance_s))
                    {
                        CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                        return;
                    }

                    //根据不同的委托方式，设置 最大可成交手数 
                    if (TradeType)//市价成交
                    {
                        // For a market order the live quote for the selected product is the
                        // divisor; it is also stored as RealTimeTrade_TradePrice, and the total
                        // price is recalculated for the entered amount.
                        var tradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);

                        double dtradePrice;    //左右价
                        if (double.TryParse(tradePrice.Replace(",", string.Empty), out dtradePrice))
                        {
                            RealTimeTrade_TradePrice = tradePrice;
                            RealtimeTrade_CalculateTotalPrice(Trade_TransAmt);
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            // Amount = guarantee balance × unit ÷ price, cut to a whole multiple
                            // of Trade_Step. Example: balance 20000, unit 2 and price 8 give 5000;
                            // with step 300, floor(16.67) = 16, so the amount is 4800.
                            double amt = (balance_b * dif) / dtradePrice;
                            amt = Math.Floor(amt / double.Parse(Trade_Step));
                            amt = amt * double.Parse(Trade_Step);
                            // A price of zero or below, or any negative result, forces the amount
                            // to 0, so an infinite or undefined quotient is never shown.
                            if (amt < 0 || dtradePrice <= 0)
                            {
                                amt = 0;
                            }
                            // The value is truncated to Trade_ProPre decimals before formatting,
                            // so with 2 decimals 4800.129 shows as 4,800.12 rather than being
                            // rounded up.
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
                            // Stay types "1" and "3" use the HL price field, and every other type
                            // uses the ZS field. An empty field shows a placeholder text instead
                            // of the error box.
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_HL))
                            {
                                double limit_dtradePrice;    //左右价
                                // The pending price is parsed as typed, without removing thousands
                                // separators, and feeds the same formula as the market branch.
                                if (double.TryParse(Trade_StayTransPrice_HL, out limit_dtradePrice))
                                {
                                    //计算  
                                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                    double amt = (balance_b * dif) / (limit_dtradePrice);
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
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_ZS))
                            {
                                double stop_dtradePrice;    //左右价
                                // Same formula for the remaining stay types, using the ZS price
                                // field.
                                if (double.TryParse(Trade_StayTransPrice_ZS, out stop_dtradePrice))
                                {
                                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                                    //计算  
                                    double amt = (balance_b * dif) / stop_dtradePrice;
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
                    // Reached when GetAccount_GuaraBalance returns -1.
                    CTSMessageBox.Show(AcctFXTipMessages.GetMaxAmtError);
                }
            }
            else
            {
                //页签为A类交易时
                double gradeAmt = this.GetProAmt(true);    //获取点差计算结果
                // GetProAmt returns -1.0 as its failure value, and other negative results are
                // shown as 0. The value is formatted without truncation, so the n format rounds it
                // to Trade_ProPre decimals.
                if (gradeAmt != -1.0)
                {
                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                    if (gradeAmt < 0)
                    {
                        gradeAmt = 0;
                    }
                    Trade_MaxTradeAmt = string.Format("{0:n" + Trade_ProPre + "}", gradeAmt);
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
            // Always visible on this tab; the buy and sell tab returns Collapsed.
            get { return Visibility.Visible; }
        }
        #endregion

        #region 日志相关
        private void WriteRuntimeLog(string msg)
        {
            // Tags each message with the class name before passing it to LogHelper.
            msg = "[AcctFXDoubleViewModel] " + msg;
            LogHelper.WriteRuntimeLog(msg);
        }
        #endregion
    }
}
