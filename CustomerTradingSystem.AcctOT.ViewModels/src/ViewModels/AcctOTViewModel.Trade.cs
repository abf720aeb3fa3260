/*
 * Validates order input for the selected product, submits a real-time or pending (stay) account
 * crude-oil trade, and drives the modal window that shows the confirmation and then the result.
 * Trade checks the amount through Trade_CheckAmount, then the pending prices and SMS number,
 * scales amount and prices to integer strings and sends the request. Success opens m_TradeWindow
 * on the confirm view (for real-time, only if SaleTime parses), while a real-time flag of "10"
 * stores the request in resubmitParam and opens a web page so resubmitRealTrade can send it again.
 * Real-time confirmations run a one-second countdown that closes the window at zero, and
 * TradeResult replaces the window's content with the result view. Further methods compute totals
 * and the discount price, and DisposeViewModel stops the timers and ends the quote registration.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.ViewModels.ViewModels
{
    public partial class AcctOTViewModel : ViewModelBase
    {
        #region 下单

        /// <summary>
        /// 检查输入后提交即时交易(锁价确认)或挂单交易(确认)
        /// </summary>
        public void Trade()
        {
            // The product is read once here; Trade_CheckAmount below rejects a null
            // Trade_SelectedProduct before tradeProduct is dereferenced.
            AcctOTTradeProduct tradeProduct = Trade_SelectedProduct;
            double transAmt;
            // Passing true makes a failed amount check clear Trade_TransAmt, focus it and show the
            // message itself, so this method only has to return.
            if (!Trade_CheckAmount(out transAmt, true))
            {
                return;
            }

            int currPre;
            // currPre is the product's price precision kept as text; it bounds the decimals of the
            // pending prices and scales every price sent below, so an unparsable value stops the
            // trade before any request.
            if (!int.TryParse(tradeProduct.currPre, out currPre))
            {
                WriteRuntimeLog("调用方法[Trade]异常。产品currPre不正确，值为：" + tradeProduct.currPre);
                CTSMessageBox.Show(AcctOTTipMessages.Trade_Error1);
                return;
            }

            // These stay 0 for a real-time trade and for whichever price the chosen stay type does
            // not need; a 0 later becomes an empty price string in the stay request.
            double stayTransPrice_HL = 0;
            double stayTransPrice_ZS = 0;
            // TradeType false is the pending (stay) branch: it needs both a stay type and a
            // validity period, and an ID of "-1" counts as no choice.
            if (!TradeType)
            {
                if (StayTrade_SelectedStayType == null || StayTrade_SelectedStayType.StayTypeID == "-1"
                    || StayTrade_SelectedStayTime == null || StayTrade_SelectedStayTime.StayTimeID == "-1")
                {
                    CTSMessageBox.Show(AcctOTTipMessages.Trade_Error1);
                    return;
                }
                string stayTypeID = StayTrade_SelectedStayType.StayTypeID;
                //获利
                if (stayTypeID == "1" || stayTypeID == "3")
                {
                    // Types "1" and "3" need a take-profit price and types "2" and "3" a stop-loss
                    // price, so type "3" runs both checks. Empty and zero share one message, and
                    // the first failing check decides the error.
                    string temp = Trade_StayTransPrice_HL;
                    string error = null;
                    if (string.IsNullOrEmpty(temp))
                    {
                        error = AcctOTTipMessages.Trade_CheckError10;
                    }
                    else if (!double.TryParse(temp, out stayTransPrice_HL))
                    {
                        error = AcctOTTipMessages.Trade_CheckError11;
                    }
                    else if (stayTransPrice_HL == 0)
                    {
                        error = AcctOTTipMessages.Trade_CheckError10;
                    }
                    else if (stayTransPrice_HL < 0)
                    {
                        error = AcctOTTipMessages.Trade_CheckError12;
                    }
                    else if (TradeHelper.CheckDecimal(stayTransPrice_HL) > currPre)
                    {
                        error = AcctOTTipMessages.Trade_CheckError13 + currPre + "位！";
                    }
                    // On failure the field is cleared and refocused before the message is shown,
                    // so the user must re-enter the price.
                    if (error != null)
                    {
                        Trade_StayTransPrice_HL = "";
                        StayTrade_StayTransPriceHLFocus = true;
                        CTSMessageBox.Show(error);
                        return;
                    }
                }
                //止损
                if (stayTypeID == "2" || stayTypeID == "3")
                {
                    // Same sequence as the take-profit check, with its own messages, field and
                    // focus flag.
                    string temp = Trade_StayTransPrice_ZS;
                    string error = null;
                    if (string.IsNullOrEmpty(temp))
                    {
                        error = AcctOTTipMessages.Trade_CheckError14;
                    }
                    else if (!double.TryParse(temp, out stayTransPrice_ZS))
                    {
                        error = AcctOTTipMessages.Trade_CheckError15;
                    }
                    else if (stayTransPrice_ZS == 0)
                    {
                        error = AcctOTTipMessages.Trade_CheckError14;
                    }
                    else if (stayTransPrice_ZS < 0)
                    {
                        error = AcctOTTipMessages.Trade_CheckError16;
                    }
                    else if (TradeHelper.CheckDecimal(stayTransPrice_ZS) > currPre)
                    {
                        error = AcctOTTipMessages.Trade_CheckError17 + currPre + "位！";
                    }
                    if (error != null)
                    {
                        Trade_StayTransPrice_ZS = "";
                        StayTrade_StayTransPriceZSFocus = true;
                        CTSMessageBox.Show(error);
                        return;
                    }
                }
                //短信通知手机号：保存的手机号直接可用，其他须为11位数字
                if (StayTrade_SMSConfirm && !GlobalValues.IsSimulationInterface)
                {
                    // An empty number is refused first; after that the saved AcctOTValues.mobileNo
                    // is accepted as it is, and any other text must be exactly eleven digits, so
                    // ten digits or a dash fails.
                    if (string.IsNullOrEmpty(StayTrade_MobileNo))
                    {
                        StayTrade_MobileNoFocus = true;
                        CTSMessageBox.Show(AcctOTTipMessages.Trade_CheckError18);
                        return;
                    }
                    if (!StayTrade_MobileNo.Equals(AcctOTValues.mobileNo) && !new Regex("^(\\d{11})$").IsMatch(StayTrade_MobileNo))
                    {
                        StayTrade_MobileNoFocus = true;
                        CTSMessageBox.Show(AcctOTTipMessages.Trade_CheckError19);
                        return;
                    }
                }
            }

            //已查询最大可交易量时，交易数量不能超过它
            double maxTradeAmt;
            // The Collapsed visibility stands for a maximum that has already been queried; commas
            // are stripped so a value such as "1,000" parses as 1000, and an amount of 1200 would
            // then be refused.
            if (Trade_MaxTradeAmtVisibility == Visibility.Collapsed && Trade_MaxTradeAmt != null
                && double.TryParse(Trade_MaxTradeAmt.Replace(",", string.Empty), out maxTradeAmt) && transAmt > maxTradeAmt)
            {
                Trade_TransAmt = "";
                Trade_TransAmtFocus = true;
                // Real-time and stay orders use different over-limit messages.
                CTSMessageBox.Show(TradeType ? AcctOTTipMessages.Trade_CheckError8 : AcctOTTipMessages.Trade_CheckError9);
                return;
            }

            // 交易方向：0买入，1卖出；数量按数量小数位、价格按币种小数位放大为整数上送
            string oderOrientation = Trade_Orientation ? "0" : "1";
            // Multiplying in decimal keeps the scaled value exact: amount 1.15 with Trade_ProPre 2
            // gives 115 and the text "115"; ToString("0") rounds any remainder to a whole number.
            string oderTransAmt = ((decimal)transAmt * (decimal)Math.Pow(10, Trade_ProPre)).ToString("0");
            // Trade_CashSign true is sent as "0" and false as "1"; the code is also logged next to
            // the currency.
            string oderCashSign = Trade_CashSign ? "0" : "1";

            if (TradeType)
            {
                // If the price text does not parse, for example "--" when no quote exists, "0" is
                // sent as the price.
                string oderTradePrice = "0";
                double price;
                if (double.TryParse(RealtimeTrade_GetTradePrice(tradeProduct).Replace(",", string.Empty), out price))
                {
                    // Scaled like the amount: price 65.43 with currPre 2 becomes "6543".
                    oderTradePrice = ((decimal)price * (decimal)Math.Pow(10, currPre)).ToString("0");
                }

                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户原油交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + tradeProduct.productID + "]\n" +
                    "[交易方向:" + (Trade_Orientation ? "买" : "卖") + "][币种：" + tradeProduct.tradeCurr + "(" + oderCashSign + ")][交易数量：" + oderTransAmt + "][交易价格：" + oderTradePrice + "]");

                // The first argument "0" is the business type, which is also stored as busiType
                // for a later resubmission.
                AcctOTRealTradeResponse resp = AcctOTRequest.AcctOTRealTradeRequest("0", oderOrientation, tradeProduct.tradeCurr, tradeProduct.productID, oderTransAmt, oderCashSign, oderTradePrice);
                // A null response is treated as a timeout or network error.
                if (resp == null)
                {
                    WriteRuntimeLog("调用方法[Trade]异常。acctOTRealTradeResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }
                // Flag "0" opens the locked-price confirmation; "10" asks for confirmation on a
                // web page first; any other flag is only logged.
                if (resp.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户原油交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + tradeProduct.productID + "]，交易成功。");
                    ShowRealTradeConfirm(resp);
                }
                else if (resp.TradeFlag == "10")
                {
                    //需先在页面确认：保存参数，页面确认后由resubmitRealTrade重新提交
                    if (resubmitParam == null)
                    {
                        // The dictionary is reused; clearing it before the Add calls is required
                        // because Dictionary.Add throws on a key that is already present.
                        resubmitParam = new Dictionary<string, string>();
                    }
                    else
                    {
                        resubmitParam.Clear();
                    }
                    resubmitParam.Add("busiType", "0");
                    resubmitParam.Add("transOrientation", oderOrientation);
                    resubmitParam.Add("transCurrType", tradeProduct.tradeCurr);
                    resubmitParam.Add("transProductID", tradeProduct.productID);
                    resubmitParam.Add("transAmt", oderTransAmt);
                    resubmitParam.Add("cashSign", oderCashSign);
                    resubmitParam.Add("tradePrice", oderTradePrice);

                    // The ActionPage address is opened in the shell's browser window; the saved
                    // parameters wait until resubmitRealTrade sends them.
                    OpenBrowseUrl = resp.ActionPage;
                    m_TransShellModuleService.ShowWebBrowserWindow(OpenBrowseUrl, ModuleName.ACCTOT.ToString());
                }
                else
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户原油交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + tradeProduct.productID + "]，交易失败。\n[交易成功标志：" + resp.TradeFlag + "][错误码:" + resp.ErrorCode + "][错误信息：" + resp.ErrorMsg + "]");
                }
            }
            else
            {
                // A price of 0 means the stay type did not require it, so an empty string is sent;
                // otherwise it is scaled by currPre like the real-time price.
                string oderPrice_Gains = stayTransPrice_HL == 0 ? "" : ((decimal)stayTransPrice_HL * (decimal)Math.Pow(10, currPre)).ToString("0");
                string oderPrice_Stop = stayTransPrice_ZS == 0 ? "" : ((decimal)stayTransPrice_ZS * (decimal)Math.Pow(10, currPre)).ToString("0");
                string oderSendSMS = StayTrade_SMSConfirm ? "1" : "0";
                // The mobile number is sent only when SMS is requested.
                string smsMobile = StayTrade_SMSConfirm ? StayTrade_MobileNo : "";

                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户原油交易。交易类型：" + CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID + "]\n" +
                    "[交易方向:" + (Trade_Orientation ? "买" : "卖") + "][挂单类型：" + StayTrade_SelectedStayType.StayTypeID + "][有效期：" + StayTrade_SelectedStayTime.StayTimeID +
                    "][币种：" + tradeProduct.tradeCurr + "(" + oderCashSign + ")][交易数量：" + oderTransAmt + "][获利价格：" + oderPrice_Gains + "][止损价格：" + oderPrice_Stop + "][发送短信：" + (oderSendSMS == "0" ? "否 " : "是 ") + smsMobile + "]");

                // Argument order differs from the real-time request: the stay type ID sits between
                // currency and product, and the validity ID between product and SMS flag.
                AcctOTStayTradeResponse respStay = AcctOTRequest.AcctOTStayTradeRequest(oderOrientation, tradeProduct.tradeCurr, StayTrade_SelectedStayType.StayTypeID, tradeProduct.productID,
                    StayTrade_SelectedStayTime.StayTimeID, oderSendSMS, smsMobile, oderPrice_Gains, oderPrice_Stop, oderTransAmt, oderCashSign);
                if (respStay == null)
                {
                    WriteRuntimeLog("调用方法[Trade]异常。acctOTStayTradeResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }
                if (respStay.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户原油交易。交易类型：" + CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID + "]，交易成功。");
                    // The confirm view reads Trade_Confirm and Trade_IsLockPrice through the
                    // window's DataContext, which is this view model.
                    Trade_Confirm = respStay.ConfirmData;
                    // 挂单不锁价
                    Trade_IsLockPrice = false;

                    m_TradeWindow = new CTSEjectWindow();
                    m_TradeWindow.Title = "挂单";
                    m_TradeWindow.DataContext = this;
                    m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                    // Closing the window detaches the view and the DataContext, so the closed
                    // window no longer holds this view model.
                    m_TradeWindow.CloseEvent += () =>
                    {
                        if (m_TradeWindow != null)
                        {
                            m_TradeWindow.ContentPresenter.Content = null;
                            m_TradeWindow.DataContext = null;
                        }
                    };
                    m_TradeWindow.ContentPresenter.Content = m_AcctOTModuleService.ShowView(ViewNames.AcctOT_TradeConfirm);
                    // 图块的挂单窗口据此关闭
                    StayTrade_IsConfirmClick = true;
                    // ShowDialog is modal and returns only after the window closes.
                    m_TradeWindow.ShowDialog();
                }
                else
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户原油交易。交易类型：" + CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID + "]，交易失败。\n[交易成功标志：" + respStay.TradeFlag + "][错误码:" + respStay.ErrorCode + "][错误信息：" + respStay.ErrorMsg + "]");
                }
            }
        }

        /// <summary>
        /// 检查交易数量：非空、是数字、大于0、小数位不超过数量精度、不超过10^11、不低于最低交易量、符合交易单位
        /// </summary>
        /// <param name="amt">检查通过时的交易数量</param>
        /// <param name="showMsg">不通过时是否提示并清空</param>
        public bool Trade_CheckAmount(out double amt, bool showMsg)
        {
            // amt is reset so callers see 0 whenever the check fails before parsing.
            amt = 0;
            string error = null;
            AcctOTTradeProduct product = Trade_SelectedProduct;
            // Checks run in order and the first failure sets error; later checks rely on earlier
            // ones, so the minimum test only runs for a positive amount within the precision and
            // size limits.
            if (product == null)
            {
                error = AcctOTTipMessages.Trade_Error1;
            }
            else if (string.IsNullOrEmpty(Trade_TransAmt))
            {
                error = AcctOTTipMessages.Trade_CheckError1;
            }
            else if (!double.TryParse(Trade_TransAmt, out amt))
            {
                error = AcctOTTipMessages.Trade_CheckError2;
            }
            else if (amt == 0)
            {
                error = AcctOTTipMessages.Trade_CheckError1;
            }
            else if (amt < 0)
            {
                error = AcctOTTipMessages.Trade_CheckError3;
            }
            else if (TradeHelper.CheckDecimal(amt) > Trade_ProPre)
            {
                error = AcctOTTipMessages.Trade_CheckError4 + Trade_ProPre + "位！";
            }
            else if (amt > Math.Pow(10, 11))
            {
                // Anything above 10^11, that is 100000000000, is refused.
                error = AcctOTTipMessages.Trade_CheckError7;
            }
            else
            {
                double minAmt;
                double step;
                // TradeType picks the real-time limits (limit_ins, step_ins) or the stay limits
                // (limit_com, step_com); if the minimum does not parse, neither minimum nor step
                // is checked.
                if (double.TryParse(TradeType ? product.limit_ins : product.limit_com, out minAmt))
                {
                    if (amt < minAmt)
                    {
                        error = AcctOTTipMessages.Trade_CheckError5;
                    }
                    else if (double.TryParse(TradeType ? product.step_ins : product.step_com, out step) && step != 0
                        && ((decimal)amt - (decimal)minAmt) % (decimal)step != 0)
                    {
                        // The amount must be the minimum plus whole steps, computed in decimal:
                        // minimum 1 and step 0.5 accept 2.5 (1.5 % 0.5 = 0) but refuse 2.3
                        // (remainder 0.3). A zero or unparsable step skips this test, which also
                        // avoids a decimal division by zero.
                        error = AcctOTTipMessages.Trade_CheckError6;
                    }
                }
            }

            if (error != null)
            {
                // With showMsg false the check is silent and leaves the input untouched, so it
                // only reports whether the value is valid.
                if (showMsg)
                {
                    Trade_TransAmt = "";
                    Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(error);
                }
                return false;
            }
            return true;
        }

        #endregion

        #region 即时交易确认、结果

        /// <summary>
        /// 即时交易确认窗口(锁价倒计时)
        /// </summary>
        private void ShowRealTradeConfirm(AcctOTRealTradeResponse resp)
        {
            // These properties are read by the confirm view through DataContext; Trade_IsLockPrice
            // true marks a locked-price confirmation, unlike the stay branch of Trade.
            Trade_Confirm = resp.ConfirmData;
            Trade_IsLockPrice = true;
            Trade_LockTimeTips = resp.SaleTimeTips;
            int saleTime;
            // SaleTime is the lock time in seconds for the countdown; if it is not an integer, the
            // confirmation window is not shown at all.
            if (int.TryParse(resp.SaleTime, out saleTime))
            {
                Trade_LockTime = saleTime;
            }
            else
            {
                WriteRuntimeLog("调用方法[Trade]异常。acctOTRealTradeResponse返回SaleTime格式不正确。返回的SaleTime为：" + resp.SaleTime);
                CTSMessageBox.Show(AcctOTTipMessages.Trade_Error1);
                return;
            }

            m_TradeWindow = new CTSEjectWindow();
            m_TradeWindow.Title = "实时";
            m_TradeWindow.DataContext = this;
            m_TradeWindow.IsShowCloseButton = Visibility.Visible;
            // Closing the window by any route stops the countdown, so no tick arrives after the
            // window is gone.
            m_TradeWindow.CloseEvent += () =>
            {
                if (m_TradeConfirm_LockPriceTimer != null)
                {
                    m_TradeConfirm_LockPriceTimer.Stop();
                }
                if (m_TradeWindow != null)
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                }
            };
            m_TradeWindow.ContentPresenter.Content = m_AcctOTModuleService.ShowView(ViewNames.AcctOT_TradeConfirm);
            // The timer must start before ShowDialog, which blocks until the window closes.
            InitLockPriceTimer();
            m_TradeWindow.ShowDialog();
        }

        /// <summary>
        /// 页面确认后重新提交即时交易(reSubmit)
        /// </summary>
        public void resubmitRealTrade()
        {
            // All seven keys stored by Trade on flag "10" must be present; otherwise nothing is
            // sent and no message appears.
            if (resubmitParam == null || !resubmitParam.ContainsKey("busiType") || !resubmitParam.ContainsKey("transOrientation")
                || !resubmitParam.ContainsKey("transCurrType") || !resubmitParam.ContainsKey("transProductID") || !resubmitParam.ContainsKey("transAmt")
                || !resubmitParam.ContainsKey("cashSign") || !resubmitParam.ContainsKey("tradePrice"))
            {
                return;
            }
            // The call matches the first submission except for the trailing true argument.
            AcctOTRealTradeResponse resp = AcctOTRequest.AcctOTRealTradeRequest(resubmitParam["busiType"], resubmitParam["transOrientation"], resubmitParam["transCurrType"],
                resubmitParam["transProductID"], resubmitParam["transAmt"], resubmitParam["cashSign"], resubmitParam["tradePrice"], true);
            if (resp == null)
            {
                WriteRuntimeLog("调用方法[resubmitRealTrade]异常。acctOTRealTradeResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // Unlike Trade, every flag other than "0" is only logged here, including "10", so no
            // second page confirmation is started.
            if (resp.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，重新提交了一笔账户原油交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + resubmitParam["transProductID"] + "]，交易成功。");
                ShowRealTradeConfirm(resp);
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，重新提交了一笔账户原油交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + resubmitParam["transProductID"] + "]，交易失败。\n[交易成功标志：" + resp.TradeFlag + "][错误码:" + resp.ErrorCode + "][错误信息：" + resp.ErrorMsg + "]");
            }
        }

        /// <summary>
        /// 锁价倒计时，显示"00:秒"
        /// </summary>
        private void InitLockPriceTimer()
        {
            // The remaining seconds start from Trade_LockTime and are shown with at least two
            // digits, e.g. 30 gives "00:30" and 5 gives "00:05".
            m_TradeConfirm_LockTimeRemain = Trade_LockTime;
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            // The timer is created and its Elapsed handler attached only once; later confirmations
            // reuse it, so the handler is never attached twice.
            if (m_TradeConfirm_LockPriceTimer == null)
            {
                m_TradeConfirm_LockPriceTimer = new System.Timers.Timer();
                m_TradeConfirm_LockPriceTimer.Interval = 1000;
                m_TradeConfirm_LockPriceTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_TradeConfirm_LockPriceTimer_Elapsed);
            }
            m_TradeConfirm_LockPriceTimer.Start();
        }

        /// <summary>
        /// Runs once a second on a System.Timers thread pool thread, so the message box and window
        /// close are queued to the UI dispatcher. With Trade_LockTime 30 the text reaches "00:00"
        /// on the thirtieth tick, the timer stops, and the lock-time tips are shown before the
        /// window closes.
        /// </summary>
        private void m_TradeConfirm_LockPriceTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_TradeConfirm_LockTimeRemain--;
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            if (m_TradeConfirm_LockTimeRemain == 0)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CTSMessageBox.Show(Trade_LockTimeTips);
                    if (m_TradeWindow != null)
                    {
                        m_TradeWindow.ContentPresenter.Content = null;
                        m_TradeWindow.DataContext = null;
                        m_TradeWindow.Close();
                    }
                }));
            }
        }

        /// <summary>
        /// 确认后取交易结果并显示在交易窗口
        /// </summary>
        private void TradeResult()
        {
            string tradeFlag;
            string errorCode;
            string errorMsg;
            string tipsMsg;
            // TradeType selects which result request is made; a null response leaves tradeFlag
            // null, which marks a timeout or network error below.
            if (TradeType)
            {
                AcctOTRealTradeResultResponse realResult = AcctOTRequest.AcctOTRealTradeResultRequest();
                if (realResult == null)
                {
                    tradeFlag = null;
                    errorCode = errorMsg = tipsMsg = null;
                }
                else
                {
                    tradeFlag = realResult.TradeFlag;
                    errorCode = realResult.ErrorCode;
                    errorMsg = realResult.ErrorMsg;
                    tipsMsg = realResult.TipsMsg;
                }
            }
            else
            {
                AcctOTStayTradeResultResponse stayResult = AcctOTRequest.AcctOTStayTradeResultRequest();
                if (stayResult == null)
                {
                    tradeFlag = null;
                    errorCode = errorMsg = tipsMsg = null;
                }
                else
                {
                    tradeFlag = stayResult.TradeFlag;
                    errorCode = stayResult.ErrorCode;
                    errorMsg = stayResult.ErrorMsg;
                    tipsMsg = stayResult.TipsMsg;
                }
            }

            string tradeKind = TradeType ? "-实时交易" : "-挂单交易";
            // With no result the window is closed; otherwise it stays open and shows the result
            // view.
            if (tradeFlag == null)
            {
                WriteRuntimeLog("调用方法[TradeResult]异常。交易结果为null，超时或网络异常。");
                CTSMessageBox.Show(AcctOTTipMessages.Trade_Error2);
                if (m_TradeWindow != null)
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                    m_TradeWindow.Close();
                }
                return;
            }
            if (tradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔账户原油交易。交易类型：" + CurrentProduct + tradeKind + "。交易成功。");
                Trade_IsSuccess = true;
                // Null tips become an empty string for display.
                Trade_ResultTipMsg = tipsMsg ?? string.Empty;
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔账户原油交易。交易类型：" + CurrentProduct + tradeKind + "。交易失败。\n[交易成功标志：" + tradeFlag + "][错误码:" + errorCode + "][错误信息：" + errorMsg + "]");
                Trade_IsSuccess = false;
                // CommonHelper.ChangeErrMsg may supply a message for the code; if it returns null
                // or empty, the raw code and message are shown.
                string tipMsg = CommonHelper.ChangeErrMsg(errorCode, errorMsg);
                Trade_ResultTipMsg = !string.IsNullOrEmpty(tipMsg) ? tipMsg : "信息代码：" + errorCode + "\n提示信息：" + errorMsg;
            }
            // The same modal window that showed the confirmation now shows the result, so
            // m_TradeWindow must still be set when this runs.
            m_TradeWindow.ContentPresenter.Content = m_AcctOTModuleService.ShowView(ViewNames.AcctOT_TradeResult);
        }

        #endregion

        #region 价格、金额计算

        /// <summary>
        /// 即时交易价格：买入取行情卖出价(sellRate)，卖出取买入价(buyRate)；没有行情为"--"
        /// </summary>
        public string RealtimeTrade_GetTradePrice(AcctOTTradeProduct product)
        {
            // A missing product and a missing quote both give "--", which Trade fails to parse and
            // so sends price "0".
            if (product == null)
            {
                return "--";
            }
            Quote quote = GetAcctOTQuoteByID(product.productID);
            if (quote == null)
            {
                return "--";
            }
            // Trade_Orientation true is a buy and takes sellRate; a sell takes buyRate.
            return Trade_Orientation ? quote.sellRate : quote.buyRate;
        }

        /// <summary>
        /// 即时交易总价：价格×数量
        /// </summary>
        protected void RealtimeTrade_CalculateTotalPrice(string amt)
        {
            double amount;
            double price;
            // Negative, empty or non-numeric amounts and a missing price blank the total. Commas
            // are stripped from the price, so "1,234.5" with amount 2 gives "2469".
            if (!string.IsNullOrEmpty(amt) && double.TryParse(amt, out amount) && amount >= 0
                && RealTimeTrade_TradePrice != null && double.TryParse(RealTimeTrade_TradePrice.Replace(",", string.Empty), out price))
            {
                Trade_TotalPrice = (price * amount).ToString();
            }
            else
            {
                Trade_TotalPrice = "";
            }
        }

        /// <summary>
        /// 获利挂单总价：获利价格×数量
        /// </summary>
        protected void StayTrade_CalculateTotalPriceHL(string amt, string price)
        {
            StayTrade_TotalPriceHL = StayTrade_CalculateTotalPrice(amt, price);
        }

        /// <summary>
        /// 止损挂单总价：止损价格×数量
        /// </summary>
        protected void StayTrade_CalculateTotalPriceZS(string amt, string price)
        {
            StayTrade_TotalPriceZS = StayTrade_CalculateTotalPrice(amt, price);
        }

        private string StayTrade_CalculateTotalPrice(string amt, string price)
        {
            double amount;
            double sp;
            // Empty, negative or non-numeric input returns an empty string; amount "3" and price
            // "10.5" give "31.5".
            if (!string.IsNullOrEmpty(amt) && !string.IsNullOrEmpty(price) && double.TryParse(amt, out amount) && amount >= 0
                && double.TryParse(price, out sp))
            {
                return (sp * amount).ToString();
            }
            return "";
        }

        /// <summary>
        /// 优惠查询：YHFlag为"1"且有优惠笔数时显示优惠价(÷10^9)、优惠金额和明细
        /// </summary>
        public void OnFavourableTradePrice()
        {
            double amountCheck;
            // The amount check runs with messages on, so a bad amount stops the query before any
            // request.
            if (!Trade_CheckAmount(out amountCheck, true))
            {
                return;
            }
            // The amount is scaled as in Trade; the trade kind is "0" for real-time and "1" for
            // stay, and orientation and cash sign use the same codes as Trade.
            string tranAmt = ((decimal)amountCheck * (decimal)Math.Pow(10, Trade_ProPre)).ToString("0");
            AcctOTFavourableTradeInfoResponse resp = AcctOTRequest.AcctOTFavourableTradeInfoRequest(TradeType ? "0" : "1", Trade_Orientation ? "0" : "1",
                Trade_SelectedProduct.tradeCurr, Trade_SelectedProduct.productID, tranAmt, Trade_CashSign ? "0" : "1", "1");
            // A null response or any flag other than "0" blanks the price and marks the query
            // failed.
            if (resp == null || resp.TradeFlag != "0")
            {
                RealTimeTrade_FavourableTradePrice = "";
                FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.QueryFailed;
                return;
            }
            int currPre;
            // If currPre does not parse, it stays 0 and the price is shown with no decimals.
            int.TryParse(Trade_SelectedProduct.currPre, out currPre);
            double favourablePrice;
            if (double.TryParse(resp.DeRatePrice, out favourablePrice))
            {
                // DeRatePrice is scaled by 10^9: "65432100000" becomes 65.4321, shown as "65.43"
                // with currPre 2.
                RealTimeTrade_FavourableTradePrice = (favourablePrice / Math.Pow(10, 9)).ToString("F" + currPre);
            }
            else
            {
                RealTimeTrade_FavourableTradePrice = "-";
            }
            // A discount applies only when YHFlag is "1" and NumDeRate is not "0"; the amount
            // below is computed from the price stored just above.
            if (resp.YHFlag == "1" && resp.NumDeRate != "0")
            {
                // This uses the raw Trade_TransAmt text, which passed the amount check at the
                // start.
                RealtimeTrade_CalculateFavourableTradeAmount(Trade_TransAmt);
                RealtimeTrade_ShowFavourableAmountDetail(resp.rg);
                FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.CanDeRateOrder;
            }
            else
            {
                Trade_FavourableTradeAmount = "无优惠";
                Trade_FavourableAmountDetail = "";
                FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.NoDeRate;
            }
        }

        /// <summary>
        /// 优惠金额：优惠价×数量
        /// </summary>
        protected void RealtimeTrade_CalculateFavourableTradeAmount(string amt)
        {
            double amount;
            double price;
            // A price of "-" fails to parse, so the discount amount is blank; price "65.43" and
            // amount "2" give "130.86".
            if (!string.IsNullOrEmpty(amt) && double.TryParse(amt, out amount) && amount >= 0
                && double.TryParse(RealTimeTrade_FavourableTradePrice, out price))
            {
                Trade_FavourableTradeAmount = (price * amount).ToString();
            }
            else
            {
                Trade_FavourableTradeAmount = "";
            }
        }

        /// <summary>
        /// 优惠明细：每项"名称：金额元"，序号为0或不是数字的项不显示
        /// </summary>
        protected void RealtimeTrade_ShowFavourableAmountDetail(List<FavourableTradeAmountDetail> rg)
        {
            string tip = "";
            if (rg != null)
            {
                int yhNo;
                foreach (FavourableTradeAmountDetail f in rg)
                {
                    // Items whose YH_NO is 0 or not an integer are skipped; the rest are separated
                    // by a newline with none before the first, e.g. two items give "A：5元" and
                    // "B：3元" on two lines.
                    if (int.TryParse(f.YH_NO, out yhNo) && yhNo != 0)
                    {
                        tip += (tip.Length > 0 ? "\n" : "") + f.YH_NAME + "：" + f.YH_Amt + "元";
                    }
                }
            }
            // A null or empty list gives an empty detail.
            Trade_FavourableAmountDetail = tip;
        }

        #endregion

        #region 释放

        /// <summary>
        /// 停止定时器，取消行情订阅，清空产品和挂单类型
        /// </summary>
        public void DisposeViewModel()
        {
            // The quote timer is dropped as well as stopped, while the lock timers are only
            // stopped, so InitLockPriceTimer can start the same instance again.
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
                m_QuoteTimer = null;
            }
            if (m_TradeConfirm_LockPriceTimer != null)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
            }
            if (m_RepealConfirm_LockTimer != null)
            {
                m_RepealConfirm_LockTimer.Stop();
            }
            // The registration call, which the log treats as cancelling the subscription, passes
            // empty first arguments and the registered product list; an empty MarketType falls
            // back to "O1". The flag is cleared before the result is checked, so a failed call is
            // logged, not retried.
            if (m_IsRegQuote)
            {
                int ret = NativeMethods.Quote_Register("", "", GlobalValues.MarketType == "" ? "O1" : GlobalValues.MarketType, m_RegProductList);
                m_IsRegQuote = false;
                if (ret == 1)
                {
                    WriteRuntimeLog("调用方法[DisposeViewModel]异常。NativeMethods.Quote_Register返回值为1，取消订阅行情数据失败。");
                }
            }
            // Both AcctOTValues dictionaries are cleared, so anything that reads them later finds
            // them empty until they are filled again.
            AcctOTValues.DicComAllType.Clear();
            AcctOTValues.DicAllEntrustTime.Clear();
            if (PicInputField != null)
            {
                PicInputField.Clear();
            }
        }

        #endregion

        #region 其他

        /// <summary>
        /// Both log helpers prefix entries with the class name so runtime and trade logs show their
        /// source.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[AcctOTViewModel] " + msg);
        }

        private void WriteTradeLog(string msg)
        {
            LogHelper.WriteTradeLog("[AcctOTViewModel] " + msg);
        }

        /// <summary>
        /// 模拟交易背景
        /// </summary>
        public static void SimDrawWatermark(UserControl view)
        {
            // The image is loaded through a pack URI from the application's resources and
            // stretched uniformly, keeping its aspect ratio, as the background of the given view.
            ImageBrush imageBrush = new ImageBrush();
            imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/res/SimBackground.png"));
            imageBrush.Stretch = Stretch.Uniform;
            view.Background = imageBrush;
        }

        #endregion
    }
}
