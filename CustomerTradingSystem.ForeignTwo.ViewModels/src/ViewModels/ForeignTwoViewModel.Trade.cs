/*
 * Takes an order from the trade form through checks, submission, confirmation and result. OnTrade
 * checks the selection and trading time. Trade then validates and scales the amount, builds a log
 * line and hands off to RealTimeTrade or StayTrade according to TradeType. After a successful
 * submission a modal window opens through NewTradeWindow and is stored in m_TradeWindow.
 * TradeResult later swaps that window's content from the confirm view to the result view, and a
 * real-time confirmation runs a one-second countdown that closes the window at zero. A "10" flag
 * saves the request in resubmitParam so resubmitRealTrade can repeat it, and the max-amount query
 * sets the visibility flag that Trade reads before submitting.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Forms.Integration;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.ForeignTwo.Models;

namespace CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels
{
    /// <summary>
    /// 人民币双向宝ViewModel：实时交易、挂单、确认与结果、最多可交易金额与均价
    /// </summary>
    public partial class ForeignTwoViewModel
    {
        #region 下单

        /// <summary>
        /// 下单：币种须已开通并在交易时间内
        /// </summary>
        public void OnTrade()
        {
            // Both selections are required because Trade reads the currency's fields and the
            // product's trading time; without them Trade_Error3 is shown and nothing else happens.
            if (Trade_SelectedCurr == null || Trade_SelectedProduct == null)
            {
                CTSMessageBox.Show(ForeignTwoTipMessages.Trade_Error3);
                return;
            }
            // CheckTradeTime, which also sets Trade_IsTradeShow, decides whether trading is open
            // now; when it returns false the order is dropped here, before any validation.
            if (!CheckTradeTime(Trade_SelectedProduct.tradeTime))
            {
                return;
            }
            Trade();
        }

        /// <summary>
        /// 校验输入后提交实时交易或挂单；金额按币种小数位放大为整数上送
        /// </summary>
        private void Trade()
        {
            ForeignTwoCurrType currType = Trade_SelectedCurr;
            int amtPrePoint;
            // sswr gives the currency's decimal places for the amount; a missing or non-numeric
            // value falls back to two places, which then governs both the amount check and the
            // scaling below.
            if (!int.TryParse(currType.sswr, out amtPrePoint))
            {
                amtPrePoint = 2;
            }
            double transAmt;
            // CheckTransAmt returns null when the amount passes and otherwise the message to show,
            // with the parsed value in transAmt; on failure the input is cleared and refocused so
            // the user retypes it. The minimum and step come from Trade_MinAmt and Trade_Step,
            // which switch between real-time and pending-order limits with TradeType.
            string msg = ForeignTwoRules.CheckTransAmt(Trade_TransAmt, amtPrePoint, Trade_MinAmt, Trade_Step, TradeType, out transAmt);
            if (msg != null)
            {
                Trade_TransAmt = string.Empty;
                Trade_TransAmtFocus = true;
                CTSMessageBox.Show(msg);
                return;
            }
            // 已查询最多可交易金额（界面显示金额）时按其校验
            double maxAmt;
            // The cap applies only after a successful max-amount query (Collapsed) and only when
            // the shown text parses; e.g. a shown 1000 blocks a 1500 order, while an empty or
            // unparsable value skips the check. Real-time and pending orders get different
            // messages.
            if (Trade_MaxTradeAmtVisibility == Visibility.Collapsed && double.TryParse(Trade_MaxTradeAmt, out maxAmt) && transAmt > maxAmt)
            {
                Trade_TransAmtFocus = true;
                CTSMessageBox.Show(TradeType ? ForeignTwoTipMessages.Trade_CheckError27 : ForeignTwoTipMessages.Trade_CheckError26);
                return;
            }
            // Direction is sent as "1" for buy and "2" for sell, the same coding the max-amount
            // and average-price queries use.
            string tradeDir = Trade_Orientation ? "1" : "2";
            // rTransAmt is the one amount string used in the log, in the request and in any saved
            // resubmit parameters, so all three agree.
            string rTransAmt = ForeignTwoRules.Scale(transAmt, amtPrePoint);
            // Used only in the log: any cash sign other than "0" or "1" logs an empty label.
            string cashFlagStr = Trade_CashSign == "0" ? "现钞" : (Trade_CashSign == "1" ? "现汇" : "");
            // This base text is reused by each outcome, which appends its own ending for the
            // attempt, the success or the failure with code and message.
            string logMessage = "[用户名：" + GlobalValues.LoginedName + "]，提交了一笔人民币双向宝交易。交易类型：" + (TradeType ? "实时交易" : "挂单交易")
                + "。\n[交易币种：" + currType.currCNName + "][交易方向：" + (Trade_Orientation ? "买入" : "卖出")
                + "][钞汇标志：" + cashFlagStr + "][交易金额：" + rTransAmt + "]";
            if (TradeType)
            {
                RealTimeTrade(currType, tradeDir, rTransAmt, logMessage);
            }
            else
            {
                StayTrade(currType, tradeDir, rTransAmt, logMessage);
            }
        }

        /// <summary>
        /// 实时交易：黑名单客户先输入验证码；成功后在锁价时间内确认，"10"时转网页验证后重新提交
        /// </summary>
        private void RealTimeTrade(ForeignTwoCurrType currType, string tradeDir, string rTransAmt, string logMessage)
        {
            // Commas are stripped before parsing; a price that does not parse is sent as 0.
            string tradePrice = RealtimeTrade_GetTradePrice(currType);
            int tradePriceInt = 0;
            double tradePriceValue;
            if (double.TryParse(tradePrice.Replace(",", string.Empty), out tradePriceValue))
            {
                // 价格按百分之一取整上送
                tradePriceInt = (int)(tradePriceValue * 100);
            }
            string rVerifyCode = string.Empty;
            // With a blacklist flag of "1" the verification-code dialog must be passed before any
            // request; with other values an empty code is sent.
            if (ForeignTwoValues.isFxBlackList == "1")
            {
                m_TradeWindow = NewTradeWindow("实时");
                // Closing the dialog by any route stops code refreshing and clears the OK flag;
                // OnTradeVerify_OK sets the flag to true only after its close, so when ShowDialog
                // returns the flag is true only for a confirmed code.
                m_TradeWindow.CloseEvent += () =>
                {
                    StopRefreshValidateCodeTimer();
                    Trade_VerifyInputOK = false;
                };
                m_TradeWindow.ContentPresenter.Content = m_ForeignTwoModuleService.ShowView(ViewNames.ForeignTwo_VerifyInput);
                // ShowDialog blocks until the dialog closes, so the flag check below sees the
                // final state.
                m_TradeWindow.ShowDialog();
                if (!Trade_VerifyInputOK)
                {
                    return;
                }
                // ctrVCode is assigned only in OnTradeVerify_OK; it is seeded with the same
                // m_RandomId that goes into the request and its key part is committed before
                // getInfo returns the value sent as the verify code.
                if (ctrVCode != null)
                {
                    ctrVCode.updateSeed(m_RandomId);
                    ctrVCode.commitKeyPart(ctrVCode.GetOcx());
                    rVerifyCode = ctrVCode.getInfo();
                }
            }
            // The attempt is logged before the request, so it is recorded even when the call times
            // out.
            WriteTradeLog(logMessage + "。");
            // A missing random id is sent as an empty string and saved that way for a
            // resubmission.
            string randomId = m_RandomId ?? string.Empty;
            // The final false marks a first submission; resubmitRealTrade sends the same fields
            // with true.
            ForeignTwoRealTradeResponse response = ForeignTwoRequest.ForeignTwoRealTradeRequest(currType.currType, Trade_CashSign, tradeDir, rTransAmt, rVerifyCode, randomId, tradePriceInt.ToString(), false);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[Trade]异常。ForeignTwoRealTradeResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // Flag "0" opens the lock-price confirmation; the result request is made later, from
            // OnTradeConfirm_OK.
            if (response.TradeFlag == "0")
            {
                WriteTradeLog(logMessage + "，交易成功。");
                ShowRealTradeConfirm(response);
            }
            else if (response.TradeFlag == "10")
            {
                // Every argument of this request is stored, replacing any earlier set, so
                // resubmitRealTrade can repeat it unchanged after the browser step.
                resubmitParam = new Dictionary<string, string>();
                resubmitParam.Add("currType", currType.currType);
                resubmitParam.Add("cashSign", Trade_CashSign);
                resubmitParam.Add("tradeDir", tradeDir);
                resubmitParam.Add("transAmt", rTransAmt);
                resubmitParam.Add("verifyCode", rVerifyCode);
                resubmitParam.Add("randomId", randomId);
                resubmitParam.Add("tradePrice", tradePriceInt.ToString());
                // 网页窗口验证后由本模块服务的resubmitRealTradeRequest重新提交
                OpenBrowseUrl = response.ActionPage;
                // No confirmation window opens on this path; ShowRealTradeConfirm runs from
                // resubmitRealTrade once the resubmission succeeds.
                m_TransShellModuleService.ShowWebBrowserWindow(OpenBrowseUrl, ModuleName.ForeignTwo.ToString());
            }
            else
            {
                // Other flags are only logged; no message box is shown here.
                WriteTradeLog(logMessage + "，交易失败。\n[交易成功标志：" + response.TradeFlag + "][错误码:" + (response.ErrorCode ?? "") + "][错误信息：" + (response.ErrorMsg ?? "") + "]");
            }
        }

        /// <summary>
        /// 实时交易确认窗口：锁价时间内确认有效
        /// </summary>
        private bool ShowRealTradeConfirm(ForeignTwoRealTradeResponse response)
        {
            // SaleTime must be a whole number of seconds; otherwise no window opens and false is
            // returned.
            int lockTime;
            if (!int.TryParse(response.SaleTime, out lockTime))
            {
                WriteRuntimeLog("调用方法[Trade]异常。ForeignTwoRealTradeResponse返回SaleTime格式不正确。返回的SaleTime为：" + response.SaleTime);
                CTSMessageBox.Show(ForeignTwoTipMessages.Trade_Error1);
                return false;
            }
            // TradeType is forced to true so TradeResult later asks for the real-time result; its
            // setter also refreshes the minimum-amount and step bindings.
            TradeType = true;
            Trade_Confirm = response.ConfirmData;
            Trade_IsLockPrice = true;
            Trade_LockTimeTips = response.SaleTimeTips;
            Trade_LockTime = lockTime;
            m_TradeWindow = NewTradeWindow("实时");
            // Closing the window early stops the countdown, so it no longer reaches zero and calls
            // CloseTradeWindow on whatever window m_TradeWindow holds by then.
            m_TradeWindow.CloseEvent += () =>
            {
                if (m_TradeConfirm_LockPriceTimer != null)
                {
                    m_TradeConfirm_LockPriceTimer.Stop();
                }
            };
            m_TradeWindow.ContentPresenter.Content = m_ForeignTwoModuleService.ShowView(ViewNames.ForeignTwo_TradeConfirm);
            // The countdown is started before ShowDialog because ShowDialog blocks until the
            // window closes.
            InitLockPriceTimer();
            m_TradeWindow.ShowDialog();
            return true;
        }

        /// <summary>
        /// 挂单：获利(1)、止损(2)、双向(3)；价格按10^4放大上送
        /// </summary>
        private void StayTrade(ForeignTwoCurrType currType, string tradeDir, string rTransAmt, string logMessage)
        {
            ForeignTwoStayType stayType = StayTrade_SelectedStayType;
            // A null selection or the "-1" entry counts as no pending-order type chosen.
            if (stayType == null || stayType.StayTypeID == "-1")
            {
                CTSMessageBox.Show(ForeignTwoTipMessages.Trade_Error1);
                return;
            }
            int pricePrePoint;
            // prosswr sets the decimal places allowed when validating prices, falling back to
            // StayPricePrePoint; the scaling below always uses StayPricePrePoint.
            if (!int.TryParse(Trade_SelectedProduct.prosswr, out pricePrePoint))
            {
                pricePrePoint = ForeignTwoRules.StayPricePrePoint;
            }
            string profitPrice = string.Empty;
            string stoplossPrice = string.Empty;
            string msg;
            double price;
            // Type "3" checks and sends both prices, "1" only the profit price and "2" only the
            // stop-loss price; the unused price stays an empty string in the request and the log.
            if (stayType.StayTypeID == "1" || stayType.StayTypeID == "3")
            {
                msg = ForeignTwoRules.CheckStayPrice(Trade_StayTransPrice_HL, pricePrePoint, ForeignTwoTipMessages.Trade_CheckError10, ForeignTwoTipMessages.Trade_CheckError11,
                    ForeignTwoTipMessages.Trade_CheckError12, ForeignTwoTipMessages.Trade_CheckError13, out price);
                if (msg != null)
                {
                    Trade_StayTransPrice_HL = string.Empty;
                    StayTrade_StayTransPriceHLFocus = true;
                    CTSMessageBox.Show(msg);
                    return;
                }
                // With the 10^4 scale named in the summary, a price of 6.8 goes up as 68000.
                profitPrice = ForeignTwoRules.Scale(price, ForeignTwoRules.StayPricePrePoint);
            }
            if (stayType.StayTypeID == "2" || stayType.StayTypeID == "3")
            {
                msg = ForeignTwoRules.CheckStayPrice(Trade_StayTransPrice_ZS, pricePrePoint, ForeignTwoTipMessages.Trade_CheckError14, ForeignTwoTipMessages.Trade_CheckError15,
                    ForeignTwoTipMessages.Trade_CheckError16, ForeignTwoTipMessages.Trade_CheckError17, out price);
                if (msg != null)
                {
                    Trade_StayTransPrice_ZS = string.Empty;
                    StayTrade_StayTransPriceZSFocus = true;
                    CTSMessageBox.Show(msg);
                    return;
                }
                stoplossPrice = ForeignTwoRules.Scale(price, ForeignTwoRules.StayPricePrePoint);
            }
            // SMS notice goes as "0" with an empty number unless the box is ticked.
            string rMobileConfirm = "0";
            string rMobileNumber = string.Empty;
            if (StayTrade_SMSConfirm)
            {
                if (string.IsNullOrEmpty(StayTrade_MobileNo))
                {
                    StayTrade_MobileNoFocus = true;
                    CTSMessageBox.Show(ForeignTwoTipMessages.Trade_CheckError18);
                    return;
                }
                // 与服务器给出的（掩码）手机号相同时不再校验格式
                if (!StayTrade_MobileNo.Equals(ForeignTwoValues.ForeignTwoMobilePhone) && !ForeignTwoRules.IsMobileNo(StayTrade_MobileNo))
                {
                    StayTrade_MobileNoFocus = true;
                    CTSMessageBox.Show(ForeignTwoTipMessages.Trade_CheckError19);
                    return;
                }
                rMobileConfirm = "1";
                // When the field still shows the masked number saved after the last successful
                // order, the full number kept in RealStayTrade_MobileNo is sent; if that is empty,
                // the text as shown is sent.
                rMobileNumber = StayTrade_MobileNo.Equals(ForeignTwoValues.ForeignTwoMobilePhone) && !string.IsNullOrEmpty(RealStayTrade_MobileNo) ? RealStayTrade_MobileNo : StayTrade_MobileNo;
            }
            // With no validity selected the entrust time is sent empty.
            string entrustTime = StayTrade_SelectedStayTime != null ? StayTrade_SelectedStayTime.StayTimeID : string.Empty;
            // Pending-order details are added to the base text before the attempt is logged, so
            // the later success or failure lines include them.
            logMessage += "[挂单类型：" + stayType.StayTypeDisplay + "][获利价格：" + profitPrice + "][止损价格：" + stoplossPrice + "]";
            WriteTradeLog(logMessage + "。");
            ForeignTwoStayTradeResponse response = ForeignTwoRequest.ForeignTwoStayTradeRequest(currType.currType, Trade_CashSign, tradeDir, rTransAmt,
                stayType.StayTypeID, profitPrice, stoplossPrice, entrustTime, rMobileConfirm, rMobileNumber);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[Trade]异常。ForeignTwoStayTradeResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            if (response.TradeFlag == "0")
            {
                WriteTradeLog(logMessage + "，交易成功。");
                // Trade_IsLockPrice false gives a confirm view with no countdown and no timer is
                // started; TradeType is still false here, so TradeResult will ask for the
                // pending-order result.
                Trade_Confirm = response.ConfirmData;
                Trade_IsLockPrice = false;
                m_TradeWindow = NewTradeWindow("挂单");
                m_TradeWindow.ContentPresenter.Content = m_ForeignTwoModuleService.ShowView(ViewNames.ForeignTwo_TradeConfirm);
                // 图块的挂单弹窗收到此通知后关闭
                StayTrade_IsConfirmClick = true;
                m_TradeWindow.ShowDialog();
            }
            else
            {
                WriteTradeLog(logMessage + "，交易失败。\n[交易成功标志：" + response.TradeFlag + "][错误码:" + (response.ErrorCode ?? "") + "][错误信息：" + (response.ErrorMsg ?? "") + "]");
            }
        }

        /// <summary>
        /// 确认提交：实时交易或挂单的结果显示在交易窗口中
        /// </summary>
        private void TradeResult()
        {
            // TradeType, fixed when the confirm window opened, picks which result request is made.
            string tradeKind = TradeType ? "实时交易" : "挂单交易";
            string tradeFlag;
            string errorCode;
            string errorMsg;
            string tipsMsg;
            if (TradeType)
            {
                ForeignTwoRealTradeResultResponse realResult = ForeignTwoRequest.ForeignTwoRealTradeResultRequest();
                // A null response closes the trade window after the network message, so no result
                // view appears.
                if (realResult == null)
                {
                    WriteRuntimeLog("调用方法[TradeResult]异常。ForeignTwoRealTradeResultResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    CloseTradeWindow();
                    return;
                }
                tradeFlag = realResult.TradeFlag;
                errorCode = realResult.ErrorCode;
                errorMsg = realResult.ErrorMsg;
                tipsMsg = realResult.TipsMsg;
            }
            else
            {
                ForeignTwoStayTradeResultResponse stayResult = ForeignTwoRequest.ForeignTwoStayTradeResultRequest();
                if (stayResult == null)
                {
                    WriteRuntimeLog("调用方法[TradeResult]异常。ForeignTwoStayTradeResultResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    CloseTradeWindow();
                    return;
                }
                tradeFlag = stayResult.TradeFlag;
                errorCode = stayResult.ErrorCode;
                errorMsg = stayResult.ErrorMsg;
                tipsMsg = stayResult.TipsMsg;
            }
            // On success the server's tip text is shown. On failure CommonHelper.ChangeErrMsg may
            // give a mapped text; if it gives none, the raw code and message are shown on two
            // lines.
            if (tradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔人民币双向宝交易。交易类型：" + tradeKind + "。交易成功。");
                Trade_ResultTipMsg = tipsMsg;
                Trade_IsSuccess = true;
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔人民币双向宝交易。交易类型：" + tradeKind + "。交易失败。\n[交易成功标志：" + tradeFlag
                    + "][错误码:" + (errorCode ?? "") + "][错误信息：" + (errorMsg ?? "") + "]");
                string tipMsg = CommonHelper.ChangeErrMsg(errorCode, errorMsg);
                Trade_ResultTipMsg = !string.IsNullOrEmpty(tipMsg) ? tipMsg : "信息代码：" + errorCode + Environment.NewLine + "提示信息：" + errorMsg;
                Trade_IsSuccess = false;
            }
            // The result view replaces the confirm view in the same window, which stays open until
            // OnTradeResult_Done closes it.
            if (m_TradeWindow != null)
            {
                m_TradeWindow.ContentPresenter.Content = m_ForeignTwoModuleService.ShowView(ViewNames.ForeignTwo_TradeResult);
            }
        }

        /// <summary>
        /// 网页验证后重新提交实时交易（参数为上次提交时保存的resubmitParam）
        /// </summary>
        public void resubmitRealTrade()
        {
            // Without saved parameters nothing is sent; the dictionary is kept after this call, so
            // a second call sends the same request again.
            if (resubmitParam == null || !resubmitParam.ContainsKey("currType"))
            {
                return;
            }
            ForeignTwoRealTradeResponse response = ForeignTwoRequest.ForeignTwoRealTradeRequest(resubmitParam["currType"], resubmitParam["cashSign"], resubmitParam["tradeDir"],
                resubmitParam["transAmt"], resubmitParam["verifyCode"], resubmitParam["randomId"], resubmitParam["tradePrice"], true);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[resubmitRealTrade]异常。ForeignTwoRealTradeResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // A failed resubmission is only logged, without a message box.
            if (response.TradeFlag != "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，重新提交了一笔人民币双向宝交易，交易失败。[交易成功标志：" + response.TradeFlag
                    + "][错误码:" + (response.ErrorCode ?? "") + "][错误信息：" + (response.ErrorMsg ?? "") + "]");
                return;
            }
            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，重新提交了一笔人民币双向宝交易，交易成功。");
            ShowRealTradeConfirm(response);
        }

        #endregion

        #region 确认、结果、验证码窗口

        /// <summary>
        /// Confirm button: the countdown is stopped first so it cannot close the window while the
        /// result request runs; TradeResult then puts the result view in place.
        /// </summary>
        public void OnTradeConfirm_OK()
        {
            if (m_TradeConfirm_LockPriceTimer != null)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
            }
            TradeResult();
        }

        /// <summary>
        /// Cancel closes the trade window without sending any request.
        /// </summary>
        public void OnTradeConfirm_Cancel()
        {
            CloseTradeWindow();
        }

        /// <summary>
        /// 交易结果"完成"：成功时清空交易区，实时交易切到持仓、挂单切到挂单查询（开通时）
        /// </summary>
        public void OnTradeResult_Done()
        {
            // On success a real-time order clears the cached position result and, when MyProActive
            // is "1", selects search item 2; a pending order remembers the mobile number and
            // selects item 3 when MyResProActive is "1".
            if (Trade_IsSuccess)
            {
                if (TradeType)
                {
                    Account_Pro = null;
                    if (ForeignTwoValues.MyProActive == "1")
                    {
                        Search_ChangeItem = 2;
                    }
                }
                else
                {
                    if (StayTrade_SMSConfirm && ForeignTwoRules.IsMobileNo(StayTrade_MobileNo))
                    {
                        RealStayTrade_MobileNo = StayTrade_MobileNo;
                        // The mask keeps the first three and last four digits, e.g. 12345678901
                        // becomes 123****8901; StayTrade sends the stored full number while the
                        // field still shows this mask.
                        ForeignTwoValues.ForeignTwoMobilePhone = StayTrade_MobileNo.Substring(0, 3) + "****" + StayTrade_MobileNo.Substring(7, 4);
                    }
                    if (ForeignTwoValues.MyResProActive == "1")
                    {
                        Search_ChangeItem = 3;
                    }
                }
                // Position pairing is cleared, the amount emptied and Trade_Reset raised as false,
                // which by its summary resets the trade area without resetting the currency.
                Account_Pro_IsPC = false;
                Trade_TransAmt = string.Empty;
                Trade_Reset = false;
            }
            // The window closes whatever the outcome.
            CloseTradeWindow();
        }

        /// <summary>
        /// 验证码"确定"：验证码须至少4位且有效，关闭窗口后由Trade读取
        /// </summary>
        public void OnTradeVerify_OK(object param)
        {
            // param must be the WindowsFormsHost around the input control; host and control are
            // kept in fields so RealTimeTrade can read the code after the dialog closes.
            ctrVCodeHost = (WindowsFormsHost)param;
            ctrVCode = (AxAxInputControl)ctrVCodeHost.Child;
            // A code shorter than four characters, or one the control reports invalid (0), keeps
            // the dialog open and refocuses the control.
            if (ctrVCode.getLength() < 4 || ctrVCode.isValid() == 0)
            {
                CTSMessageBox.Show("输入的验证码不合法，请重新输入！");
                ctrVCode.Focus();
                return;
            }
            StopRefreshValidateCodeTimer();
            CloseTradeWindow();
            // 窗口关闭时置为false，故在关闭之后置为true
            Trade_VerifyInputOK = true;
        }

        public void OnTradeVerify_Cancel()
        {
            CloseTradeWindow();
        }

        /// <summary>
        /// Each trade dialog binds to this view model; its close handler detaches content and
        /// DataContext so a closed window no longer holds the view or binds to this instance.
        /// </summary>
        private CTSEjectWindow NewTradeWindow(string title)
        {
            CTSEjectWindow window = new CTSEjectWindow();
            window.Title = title;
            window.DataContext = this;
            window.IsShowCloseButton = Visibility.Visible;
            window.CloseEvent += () =>
            {
                window.ContentPresenter.Content = null;
                window.DataContext = null;
            };
            return window;
        }

        /// <summary>
        /// m_TradeWindow is not cleared here, so later calls act on the last window created.
        /// </summary>
        private void CloseTradeWindow()
        {
            if (m_TradeWindow != null)
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                m_TradeWindow.Close();
            }
        }

        /// <summary>
        /// 锁价倒计时，从Trade_LockTime开始每秒递减，到时提示并关闭确认窗口
        /// </summary>
        private void InitLockPriceTimer()
        {
            // The display is "00:" plus the seconds padded to two digits, e.g. 30 shows "00:30"
            // and 5 shows "00:05"; minutes are not split out.
            m_TradeConfirm_LockTimeRemain = Trade_LockTime;
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            // The timer and its handler are created once and reused, so repeated confirmations do
            // not attach extra handlers.
            if (m_TradeConfirm_LockPriceTimer == null)
            {
                m_TradeConfirm_LockPriceTimer = new Timer();
                m_TradeConfirm_LockPriceTimer.Interval = 1000;
                m_TradeConfirm_LockPriceTimer.Elapsed += new ElapsedEventHandler(m_TradeConfirm_LockPriceTimer_Elapsed);
            }
            m_TradeConfirm_LockPriceTimer.Start();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, so the message box and window close
        /// are marshalled to the UI dispatcher. With a lock time of 30, the 30th tick brings the
        /// count to 0, stops the timer, shows Trade_LockTimeTips and closes the confirm window.
        /// </summary>
        private void m_TradeConfirm_LockPriceTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_TradeConfirm_LockTimeRemain--;
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            if (m_TradeConfirm_LockTimeRemain <= 0)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CTSMessageBox.Show(Trade_LockTimeTips);
                    CloseTradeWindow();
                }));
            }
        }

        #endregion

        #region 最多可交易金额与均价

        /// <summary>
        /// 查询当前币种、钞汇、方向的最多可交易金额（试算tranFlag "1"）
        /// </summary>
        public void OnTradeMaxAmt()
        {
            // Setting Visible first clears any earlier amount, so after any failure the query link
            // stays and Trade's cap check is off.
            Trade_MaxTradeAmtVisibility = Visibility.Visible;
            if (Trade_SelectedCurr == null)
            {
                CTSMessageBox.Show(ForeignTwoTipMessages.Trade_Error3);
                return;
            }
            // tranFlag "1" asks for the maximum amount for the current currency, cash sign and
            // direction.
            ForeignTwoCountPriceResponse response = ForeignTwoRequest.ForeignTwoCountPriceRequest("1", Trade_SelectedCurr.currType, Trade_CashSign, Trade_Orientation ? "1" : "2");
            if (response == null)
            {
                WriteRuntimeLog("调用方法[OnTradeMaxAmt]异常。ForeignTwoCountPriceResponse为null，超时或网络异常。");
                CTSMessageBox.Show(ForeignTwoTipMessages.GetMaxAmtError);
                return;
            }
            // A non-zero flag is only logged; the user sees no message and the link stays.
            if (response.TradeFlag != "0")
            {
                WriteRuntimeLog("调用方法[OnTradeMaxAmt]异常。ForeignTwoCountPriceResponse返回TradeFlag不为0。");
                return;
            }
            // Collapsed shows the amount instead of the link and turns on the cap check in Trade.
            Trade_MaxTradeAmt = response.maxAmt;
            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 查询当前币种、钞汇、方向的持仓均价（试算tranFlag "2"）
        /// </summary>
        public void OnTradeAvgPrice()
        {
            // Same pattern as the max-amount query with tranFlag "2"; Trade does not read the
            // average price.
            Trade_TradeAvgPriceVisibility = Visibility.Visible;
            if (Trade_SelectedCurr == null)
            {
                CTSMessageBox.Show(ForeignTwoTipMessages.Trade_Error3);
                return;
            }
            ForeignTwoCountPriceResponse response = ForeignTwoRequest.ForeignTwoCountPriceRequest("2", Trade_SelectedCurr.currType, Trade_CashSign, Trade_Orientation ? "1" : "2");
            if (response == null)
            {
                WriteRuntimeLog("调用方法[OnTradeAvgPrice]异常。ForeignTwoCountPriceResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            if (response.TradeFlag != "0")
            {
                WriteRuntimeLog("调用方法[OnTradeAvgPrice]异常。ForeignTwoCountPriceResponse返回TradeFlag不为0。");
                return;
            }
            Trade_TradeAvgPrice = response.avgPrice;
            Trade_TradeAvgPriceVisibility = Visibility.Collapsed;
        }

        #endregion
    }
}
