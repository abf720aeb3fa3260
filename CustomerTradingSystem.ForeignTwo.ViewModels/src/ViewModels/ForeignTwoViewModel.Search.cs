/*
 * Handles the account-side functions of the view model: position and pending-order queries,
 * closing a position through the trade area, the two-step pending-order repeal, the account page,
 * the validation-code image and teardown. Both queries turn the server's per-row Data strings into
 * a DataTable with ForeignTwoRules.BuildTable and return an untyped list that callers index by
 * position. A repeal runs in a modal window whose DataContext is this view model: ResPro_Repeal
 * fetches the confirm data and opens the window, OnRepealConfirm_OK calls RepealResult, which
 * swaps in the result view, and the done or cancel handler closes the window. DisposeViewModel
 * stops the timers and cancels any quote registration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.ForeignTwo.Models;

namespace CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels
{
    /// <summary>
    /// 人民币双向宝ViewModel：持仓与平仓、挂单查询与撤销、账户、验证码、资源释放
    /// </summary>
    public partial class ForeignTwoViewModel
    {
        #region 持仓

        /// <summary>
        /// 持仓查询。返回[0]DataTable，[1]列头List&lt;CustomDataHeader&gt;，[2]ForeignTwoPro_ProductIcollEx（各字段为列号）；
        /// 查询失败或TradeFlag不为"0"/"8"时为空列表
        /// </summary>
        public List<object> GetProData(bool isShowMessage)
        {
            // An empty list is returned on any failure, so callers must check Count before reading
            // slots [0] to [2].
            List<object> returnValue = new List<object>();
            // isShowMessage is passed to the request and also decides whether the NetError box
            // appears here.
            ForeignTwoProResponse response = ForeignTwoRequest.ForeignTwoProRequest(isShowMessage);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetProData]异常。ForeignTwoProResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else if (response.TradeFlag == "0" || response.TradeFlag == "8")
            {
                // "8"为无数据
                if (response.TradeFlag == "8")
                {
                    // NoDataTips is updated only on "8", so a "0" reply leaves the previous tip in
                    // place.
                    Account_Pro_NoDataTips = response.NoDataTips;
                }
                List<string> rows = new List<string>();
                if (response.ProductIcoll != null)
                {
                    foreach (ForeignTwoPro_ProductIcoll item in response.ProductIcoll)
                    {
                        rows.Add(item.Data);
                    }
                }
                List<CustomDataHeader> dataHeaders = new List<CustomDataHeader>();
                // dataHeaders starts empty, is handed to BuildTable, and is returned as slot [1].
                DataTable dt = ForeignTwoRules.BuildTable(rows, dataHeaders);
                returnValue.Add(dt);
                returnValue.Add(dataHeaders);
                returnValue.Add(response.ProductIcollEx);
            }
            else
            {
                WriteRuntimeLog("调用方法[GetProData]异常。ForeignTwoProResponse返回TradeFlag不为0。");
            }
            // 保存最近一次的持仓结果（交易成功后清空）
            Account_Pro = new List<object>(returnValue);
            // Account_Pro was just set from a copy of this list, including the empty list on
            // failure, so it always holds the latest query outcome.
            return returnValue;
        }

        /// <summary>
        /// 平仓：把持仓的币种、钞汇和金额带入实时交易区，方向与持仓相反（买入持仓卖出平仓）
        /// </summary>
        public void Pro_SetTradeInfo(MyPro myPro)
        {
            // Both a known currency and a product that trades it are required; otherwise
            // Pro_Error1 is shown and the trade area is left unchanged.
            ForeignTwoCurrType currType = GetTradeCurrTypeByCode(myPro.currType);
            if (currType == null || GetTradeProductByCode(myPro.currType) == null)
            {
                CTSMessageBox.Show(ForeignTwoTipMessages.Pro_Error1);
                return;
            }
            Account_Pro_IsPC = true;
            TradeType = true;
            Trade_SelectedCurr = currType;
            // A tradeDir of "1" gives false, which RealtimeTrade_GetTradePrice maps to cSellRate.
            // Any other value gives true and cBuyRate.
            Trade_Orientation = myPro.tradeDir != "1";
            Trade_CashSign = myPro.cashSign;
            // Thousands separators are removed, so "12,345.00" becomes "12345.00"; a null amount
            // becomes an empty string.
            Trade_TransAmt = (myPro.amt ?? string.Empty).Replace(",", string.Empty);
            Trade_TransAmtFocus = true;
        }

        #endregion

        #region 挂单查询与撤销

        /// <summary>
        /// 挂单查询。返回[0]DataTable，[1]列头，[2]ForeignTwoResPro_ProductIcollEx；失败时为空列表
        /// </summary>
        public List<object> GetResProData()
        {
            List<object> returnValue = new List<object>();
            // Reset first, so that a failed query leaves the "more" link hidden.
            ResPro_MoreFlag = Visibility.Collapsed;
            ForeignTwoResProResponse response = ForeignTwoRequest.ForeignTwoResProRequest();
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。ForeignTwoResProResponse为null，超时或网络异常。");
                // Unlike GetProData, this method has no flag for messages, so a null response
                // always shows NetError.
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if (response.TradeFlag == "0" || response.TradeFlag == "8")
            {
                if (response.TradeFlag == "8")
                {
                    ResPro_NoDataTips = response.NoDataTips;
                }
                // MorePage is kept for OnResPro_More, and the link becomes visible only when
                // MoreFlag is "1".
                ResPro_MorePage = response.MorePage;
                if (response.MoreFlag == "1")
                {
                    ResPro_MoreFlag = Visibility.Visible;
                }
                List<string> rows = new List<string>();
                if (response.ProductIcoll != null)
                {
                    foreach (ForeignTwoResPro_ProductIcoll item in response.ProductIcoll)
                    {
                        rows.Add(item.Data);
                    }
                }
                List<CustomDataHeader> dataHeaders = new List<CustomDataHeader>();
                DataTable dt = ForeignTwoRules.BuildTable(rows, dataHeaders);
                returnValue.Add(dt);
                returnValue.Add(dataHeaders);
                returnValue.Add(response.ProductIcollEx);
            }
            else
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。ForeignTwoResProResponse返回TradeFlag不为0。");
            }
            return returnValue;
        }

        /// <summary>
        /// 撤销挂单：先取确认信息，确认后由RepealResult提交
        /// </summary>
        public void ResPro_Repeal(MyResPro myResPro)
        {
            // Stored before the request because RepealResult reads commissionNo and
            // commissionModeFlag from it after the user confirms.
            m_Repeal = myResPro;
            string logMessage = "[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔人民币双向宝挂单。[委托编号:" + myResPro.commissionNo + "]";
            ForeignTwoRepealResponse response = ForeignTwoRequest.ForeignTwoRepealRequest(myResPro.commissionNo, myResPro.commissionModeFlag);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[ResPro_Repeal]异常。ForeignTwoRepealResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            if (response.TradeFlag == "0")
            {
                WriteTradeLog(logMessage + "，交易成功。");
                // The confirm view inside the window binds to Pro_Repeal_Confirm through
                // DataContext = this.
                Pro_Repeal_Confirm = response.ConfirmData;
                m_RepealWindow = new CTSEjectWindow();
                m_RepealWindow.Title = "撤销挂单";
                m_RepealWindow.DataContext = this;
                m_RepealWindow.IsShowCloseButton = Visibility.Visible;
                // When the window is closed through its close button, the handler clears the
                // content and DataContext so the view no longer binds to this view model.
                m_RepealWindow.CloseEvent += () =>
                {
                    if (m_RepealWindow != null)
                    {
                        m_RepealWindow.ContentPresenter.Content = null;
                        m_RepealWindow.DataContext = null;
                    }
                };
                m_RepealWindow.ContentPresenter.Content = m_ForeignTwoModuleService.ShowView(ViewNames.ForeignTwo_RepealConfirm);
                // ShowDialog blocks until the window closes. The confirm, cancel and done commands
                // all run while it is open.
                m_RepealWindow.ShowDialog();
            }
            else
            {
                // On any flag other than "0", only the trade log is written and no window opens.
                WriteTradeLog(logMessage + "，交易失败。\n[交易成功标志：" + response.TradeFlag + "][错误码:" + (response.ErrorCode ?? "") + "][错误信息：" + (response.ErrorMsg ?? "") + "]");
            }
        }

        /// <summary>
        /// 确认撤销：结果显示在撤销窗口中
        /// </summary>
        private void RepealResult()
        {
            // Relies on m_Repeal set by ResPro_Repeal. The result is shown in the existing window
            // instead of a new one.
            ForeignTwoRepealResultResponse response = ForeignTwoRequest.ForeignTwoRepealResultRequest(m_Repeal.commissionNo, m_Repeal.commissionModeFlag);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[RepealResult]异常。ForeignTwoRepealResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                // A network failure closes the repeal window, since there is no result to display.
                CloseRepealWindow();
                return;
            }
            if (response.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔人民币双向宝挂单。[委托编号:" + m_Repeal.commissionNo + "]，交易成功。");
                Pro_Repeal_IsSuccess = true;
                Pro_Repeal_ResultTipMsg = response.TipsMsg;
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔人民币双向宝挂单。[委托编号:" + m_Repeal.commissionNo + "]，交易失败。\n[交易成功标志："
                    + response.TradeFlag + "][错误码:" + (response.ErrorCode ?? "") + "][错误信息：" + (response.ErrorMsg ?? "") + "]");
                Pro_Repeal_IsSuccess = false;
                // The failure text puts ErrorCode and ErrorMsg on separate lines.
                Pro_Repeal_ResultTipMsg = "信息代码：" + response.ErrorCode + Environment.NewLine + "提示信息：" + response.ErrorMsg;
            }
            // Replacing the presenter's content swaps the confirm view for the result view inside
            // the same modal window.
            if (m_RepealWindow != null)
            {
                m_RepealWindow.ContentPresenter.Content = m_ForeignTwoModuleService.ShowView(ViewNames.ForeignTwo_RepealResult);
            }
        }

        public void OnRepealConfirm_OK()
        {
            RepealResult();
        }

        public void OnRepealConfirm_Cancel()
        {
            CloseRepealWindow();
        }

        /// <summary>
        /// 撤销结果"完成"：成功时刷新挂单查询
        /// </summary>
        public void OnRepealResult_Done()
        {
            CloseRepealWindow();
            // Pro_Repeal_IsSuccess holds the outcome of the last RepealResult call.
            if (Pro_Repeal_IsSuccess)
            {
                Search_ChangeItem = 3;
            }
        }

        private void CloseRepealWindow()
        {
            // Content and DataContext are cleared before Close. m_RepealWindow itself is not
            // reset, so the next ResPro_Repeal call replaces it.
            if (m_RepealWindow != null)
            {
                m_RepealWindow.ContentPresenter.Content = null;
                m_RepealWindow.DataContext = null;
                m_RepealWindow.Close();
            }
        }

        /// <summary>
        /// 更多挂单：打开服务器给出的菜单页面
        /// </summary>
        public void OnResPro_More()
        {
            m_TransShellModuleService.OpenPoductMenuPage(ResPro_MorePage, true);
        }

        #endregion

        #region 账户

        /// <summary>
        /// 我的账户：在主窗口中打开账户信息页面
        /// </summary>
        public void OnAccountInfo()
        {
            // InitForeignTwoInfo requires MyAcctInfo to be non-empty before it returns true.
            m_TransShellModuleService.OpenWebBrowser(ForeignTwoValues.MyAcctInfo);
        }

        #endregion

        #region 验证码

        public void GetRandomId(bool isShowTipMsg)
        {
            // Fetches the random id that CreateNewValidationCode requests images for. On failure
            // the previous m_RandomId is kept.
            string randomId = CommonRequest.GetRandomId();
            if (string.IsNullOrEmpty(randomId))
            {
                WriteRuntimeLog("调用方法[GetRandomId]异常，获取RandomId失败");
                if (isShowTipMsg)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
                return;
            }
            m_RandomId = randomId;
        }

        /// <summary>
        /// 取新的验证码图片并重新计时（须先调用InitRefreshValidateCodeTimer）
        /// </summary>
        public void CreateNewValidationCode(bool isShowTipMsg)
        {
            // The image is requested for whatever m_RandomId GetRandomId last stored.
            MemoryStream imageStream = CommonRequest.GetValidateCodeStream(m_RandomId);
            if (imageStream == null)
            {
                WriteRuntimeLog("调用方法[CreateNewValidationCode]异常，获取验证码失败");
                if (isShowTipMsg)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
                return;
            }
            // A failed fetch returns before this point, leaving the earlier image and countdown as
            // they were.
            ValidationCodeImage = imageStream;
            m_RefreshValidateCodeTimer.Stop();
            m_RefreshValidateCodeTimer.Start();
        }

        /// <summary>
        /// 验证码有效期计时，到时隐藏验证码图片
        /// </summary>
        public void InitRefreshValidateCodeTimer()
        {
            // Created only once; later calls keep the existing timer, so the Elapsed handler is
            // never attached twice.
            if (m_RefreshValidateCodeTimer == null)
            {
                m_RefreshValidateCodeTimer = new System.Timers.Timer();
                // ValidationCodeOverTime is in seconds, so a value of 60 gives a 60000 ms
                // interval.
                m_RefreshValidateCodeTimer.Interval = DefaultValues.ValidationCodeOverTime * 1000;
                m_RefreshValidateCodeTimer.Elapsed += (sender, e) =>
                {
                    // System.Timers.Timer raises Elapsed off the UI thread, so the visibility
                    // change is posted to the application's dispatcher.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ValidationCodeImageVisiblity = Visibility.Collapsed;
                    }));
                };
            }
        }

        public void StopRefreshValidateCodeTimer()
        {
            if (m_RefreshValidateCodeTimer != null)
            {
                m_RefreshValidateCodeTimer.Stop();
            }
        }

        public void OnRefreshValidationCode()
        {
            CreateNewValidationCode(true);
            // Made visible again because the timer's Elapsed handler collapsed the image.
            ValidationCodeImageVisiblity = Visibility.Visible;
        }

        #endregion

        #region 其他

        /// <summary>
        /// 资源释放：停止计时器，取消行情订阅
        /// </summary>
        public void DisposeViewModel()
        {
            // The quote timer is stopped and released, while the lock-price and validation-code
            // timers are only stopped.
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
                m_QuoteTimer = null;
            }
            if (m_TradeConfirm_LockPriceTimer != null)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
            }
            StopRefreshValidateCodeTimer();
            if (m_IsRegQuote)
            {
                // Cancellation passes the market type and m_RegProductList in the last two
                // positions, where InitQuoteData passed them in the first two.
                int regRet = NativeMethods.Quote_Register("", "", GlobalValues.MarketType == "" ? "W2" : GlobalValues.MarketType, m_RegProductList);
                // The flag is cleared whatever the result, so a second DisposeViewModel call does
                // not try again.
                m_IsRegQuote = false;
                if (regRet == 1)
                {
                    WriteRuntimeLog("调用方法[DisposeViewModel]异常。NativeMethods.Quote_Register返回值为1，取消订阅行情数据失败。");
                }
            }
            if (PicInputField != null)
            {
                PicInputField.Clear();
            }
        }

        private void WriteRuntimeLog(string msg)
        {
            // Both log helpers prefix the message with [ForeignTwoViewModel] before handing it to
            // LogHelper.
            LogHelper.WriteRuntimeLog("[ForeignTwoViewModel] " + msg);
        }

        private void WriteTradeLog(string msg)
        {
            LogHelper.WriteTradeLog("[ForeignTwoViewModel] " + msg);
        }

        #endregion
    }
}
