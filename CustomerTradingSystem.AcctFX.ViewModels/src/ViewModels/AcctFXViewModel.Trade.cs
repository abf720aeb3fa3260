/*
 * Handles the trade flow for the foreign-exchange view model, plus the lookup tables and input
 * state that flow relies on. resubmitRealTrade sends a real-time trade again and opens a confirm
 * window. While that window is open, a one-second lock-price countdown runs. TradeResult then
 * fetches the final result, real-time or pending-order, and swaps the window content to a result
 * view. Other helpers manage the verification-code timer and random id, compute margins and
 * discounts from string inputs, fill the pending-order type and validity lists from shared
 * AcctFXValues dictionaries, and release timers, quote subscriptions and shared collections in
 * DisposeViewModel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.AcctFX.Models;
using System.Windows.Interop;
using System.Threading;

namespace CustomerTradingSystem.AcctFX.ViewModels.ViewModels
{
    #region 承兑视图数据模型基类
    /// <summary>
    /// 承兑（AcctFX）模块视图数据模型基类
    /// </summary>
    public partial class AcctFXViewModel : ViewModelBase
    {
        #region 交易确认方法
        /// <summary>
        /// 提交交易重发，填补ViewModel没有resubmitRealTrade()方法实现的缺陷
        /// </summary>         
        public void resubmitRealTrade()
        {
            AcctFXRealTradeResponse acctFXRealTradeResponse;
            //产品超时时间
            int proTime = 0;
            // 交易超时窗体关闭处理事件
            CTSEjectWindow.CloseHandler _TradeOverTimeHandler = null;

            // All eight keys must be present in resubmitParam. If any key is missing, or
            // resubmitParam is null, the method returns without logging, showing a message or
            // sending a request.
            if (resubmitParam != null &&
                resubmitParam.ContainsKey("transOrientation") && resubmitParam.ContainsKey("transCurrType") &&
                resubmitParam.ContainsKey("transProductID") && resubmitParam.ContainsKey("transCurrUnit") &&
                resubmitParam.ContainsKey("verifyCode") && resubmitParam.ContainsKey("randomId") &&
                resubmitParam.ContainsKey("tradePrice") && resubmitParam.ContainsKey("transAmt"))
            {
                acctFXRealTradeResponse = AcctFXRequest.AcctFXRealTradeRequest(resubmitParam["transOrientation"], resubmitParam["transCurrType"], resubmitParam["transProductID"],
                    resubmitParam["transAmt"], resubmitParam["transCurrUnit"], resubmitParam["verifyCode"], resubmitParam["randomId"], resubmitParam["tradePrice"], true);
                // A null response means the request timed out or failed on the network. The user
                // gets the generic network error and no window opens.
                if (acctFXRealTradeResponse == null)
                {
                    WriteRuntimeLog(string.Format("调用方法[Trade]异常。" + "acctFXRealTradeResponse为null，超时或网络异常。"));
                    CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }
                else if (acctFXRealTradeResponse.TradeFlag == "0")
                {
                    // A TradeFlag of "0" is the only success value. Every other flag falls to the
                    // failure branch, which only writes a trade log.
                    WriteTradeLog(string.Format("[用户名：{0}]" + "，提交了一笔外汇交易。交易类型：{1}-实时交易。[产品ID：{2}]，交易成功。",
                        GlobalValues.LoginedName, CurrentProduct.ToString(), resubmitParam["transProductID"]));

                    #region 实时交易锁定时长填充，以及弹出确认页面
                    // These properties feed the confirm view that is shown below, so they must be
                    // set before the window opens.
                    Trade_Confirm = acctFXRealTradeResponse.ConfirmData;
                    Trade_IsLockPrice = true;
                    Trade_LockTimeTips = acctFXRealTradeResponse.SaleTimeTips;
                    // SaleTime arrives as a string and becomes the countdown length in seconds.
                    // For example, "30" gives a 30-second lock. A non-integer value aborts before
                    // any window is created.
                    if (Int32.TryParse(acctFXRealTradeResponse.SaleTime, out proTime))
                    {
                        Trade_LockTime = (int)proTime;
                    }
                    else
                    {
                        WriteRuntimeLog(string.Format("调用方法[Trade]异常。acctFXRealTradeResponse返回SaleTime格式不正确。返回的SaleTime为：{0}", acctFXRealTradeResponse.SaleTime));
                        CTSMessageBox.Show(AcctFXTipMessages.Trade_Error1);
                        return;
                    }

                    // A new window is built on every successful resubmit. The DataContext is this
                    // view model, so the confirm view binds to the Trade_ properties set above.
                    m_TradeWindow = new CTSEjectWindow();
                    m_TradeWindow.Title = "实时";
                    m_TradeWindow.DataContext = this;
                    m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                    //窗体关闭时关闭定时器
                    #region 定义匿名函数
                    if (_TradeOverTimeHandler == null)
                    {
                        // On close, the handler stops the lock-price timer so ticks stop after the
                        // user dismisses the window. It also clears the content and DataContext so
                        // the confirm view no longer binds to this view model.
                        _TradeOverTimeHandler = () =>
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
                            return;
                        };

                    }
                    #endregion
                    // The handler is attached to the newly created window, so each window carries
                    // its own close cleanup.
                    m_TradeWindow.CloseEvent += _TradeOverTimeHandler;
                    m_TradeWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_TradeConfirm);
                    // The countdown has to start before ShowDialog, because ShowDialog blocks
                    // until the window closes.
                    InitLockPriceTimer();
                    m_TradeWindow.ShowDialog();
                    #endregion
                }
                else
                {
                    // Null or empty error fields are written as empty strings, so the log line
                    // always has all six placeholders filled.
                    WriteTradeLog(string.Format("[用户名：{0}]" + "，提交了一笔外汇交易。交易类型：{1}-实时交易。[产品ID：{2}]，交易失败。" +
                        "\n[交易成功标志：{3}][错误码:{4}][错误信息：{5}]", GlobalValues.LoginedName, CurrentProduct.ToString(), resubmitParam["transProductID"], acctFXRealTradeResponse.TradeFlag,
                    string.IsNullOrEmpty(acctFXRealTradeResponse.ErrorCode) ? "" : acctFXRealTradeResponse.ErrorCode, string.IsNullOrEmpty(acctFXRealTradeResponse.ErrorMsg) ? "" : acctFXRealTradeResponse.ErrorMsg));
                }
            }
        }
        #endregion

        #region 实时交易相关
        /// <summary>
        /// 初始化实时交易锁价倒计时参数
        /// </summary>
        private void InitLockPriceTimer()
        {
            // Resets the remaining seconds to the full lock time on every call. For example, a
            // Trade_LockTime of 30 shows "00:30" and a value of 5 shows "00:05", since D2 pads to
            // two digits.
            m_TradeConfirm_LockTimeRemain = Trade_LockTime;
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            if (m_TradeConfirm_LockPriceTimer == null)
            {
                // The timer is created and its Elapsed handler is subscribed only once. Later
                // calls reuse it, so the handler never fires twice per tick.
                m_TradeConfirm_LockPriceTimer = new System.Timers.Timer();
                m_TradeConfirm_LockPriceTimer.Interval = 1000;
                m_TradeConfirm_LockPriceTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_TradeConfirm_LockPriceTimer_Elapsed);
            }
            // Start is called on every invocation, which restarts the ticking for a newly opened
            // confirm window.
            m_TradeConfirm_LockPriceTimer.Start();
        }

        /// <summary>
        /// 交易确认倒计时
        /// </summary>
        private void m_TradeConfirm_LockPriceTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Elapsed on System.Timers.Timer runs on a thread-pool thread. The counter drops by
            // one each second and the display string is rebuilt in the same "00:ss" format.
            m_TradeConfirm_LockTimeRemain--;
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            if (m_TradeConfirm_LockTimeRemain == 0)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
                // The message box and the window close are UI work, so they are marshalled to the
                // application dispatcher. Before closing, the content and DataContext are detached
                // from the window.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CTSMessageBox.Show(Trade_LockTimeTips);
                    // 交易超时关闭窗体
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
        /// 判断微博字符串返回结果
        /// </summary>
        private bool IsHtmlResult(string upmsg, string downmsg)
        {
            // Returns true when either string is non-empty. For example, ("", "x") gives true and
            // (null, "") gives false.
            if (!String.IsNullOrEmpty(upmsg) || !String.IsNullOrEmpty(downmsg))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 交易处理
        /// </summary>
        private void TradeResult()
        {
            //实时交易
            if (TradeType)
            {
                // A true TradeType takes the real-time path and queries the real-time result.
                // Otherwise the pending-order result is queried.
                AcctFXRealTradeResultResponse acctFXRealTradeResultResponse = AcctFXRequest.AcctFXRealTradeResultRequest();
                // On a null result, the network error is shown and the confirm window is closed.
                // m_TradeWindow is checked for null only here; the success and failure branches
                // below use it directly.
                if (acctFXRealTradeResultResponse == null)
                {
                    WriteRuntimeLog(string.Format("调用方法[TradeResult]异常。acctFXRealTradeResultResponse为null，超时或网络异常。"));
                    CTSMessageBox.Show(TipMessages.NetError);
                    if (m_TradeWindow != null)
                    {
                        m_TradeWindow.DataContext = null;
                        m_TradeWindow.Close();
                    }
                    return;
                }
                else if (acctFXRealTradeResultResponse.TradeFlag == "0")
                {
                    WriteTradeLog(string.Format("[用户名：{0}]" + "，确认提交了一笔外汇交易。交易类型：{1}-实时交易。交易成功。",
                    GlobalValues.LoginedName, CurrentProduct.ToString()));

                    #region 如修改回填数据再显示
                    // The result properties are set before the view is chosen, because the chosen
                    // view binds to them.
                    Trade_IsSuccess = true;
                    Trade_ResultTipMsg = acctFXRealTradeResultResponse.TipsMsg;
                    Trade_ResultSuccessDataUp=acctFXRealTradeResultResponse.SuccessDataUp;
                    Trade_ResultSuccessDataDown=acctFXRealTradeResultResponse.SuccessDataDown;
                    #endregion

                    // 判断返回标志，如果返回标志为外部链接的则显示微博
                    #region 如果改链接返回标志，需改交易大赛链接处修改
                    if (IsHtmlResult(Trade_ResultSuccessDataUp, Trade_ResultSuccessDataDown))
                    {
                        // When either success-data line is non-empty, the favourable result view
                        // is shown. For example, SuccessDataUp "a" with an empty SuccessDataDown
                        // still picks the favourable view.
                        m_TradeWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_TradeFavourableResult);

                    }
                    else
                    {
                        m_TradeWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_TradeResult);
                    }
                    #endregion
                }
                else
                {
                    WriteTradeLog(string.Format("[用户名：{0}]" + "，确认提交了一笔外汇交易。交易类型：{1}-实时交易。交易失败。" +
                        "\n[交易成功标志：{2}][错误码:{3}][错误信息：{4}]", GlobalValues.LoginedName, CurrentProduct.ToString(), acctFXRealTradeResultResponse.TradeFlag,
                    string.IsNullOrEmpty(acctFXRealTradeResultResponse.ErrorCode) ? "" : acctFXRealTradeResultResponse.ErrorCode, string.IsNullOrEmpty(acctFXRealTradeResultResponse.ErrorMsg) ? "" : acctFXRealTradeResultResponse.ErrorMsg));

                    // Trade_IsSuccess is cleared before the branching, so every failure route
                    // leaves it false.
                    Trade_IsSuccess = false;

                    
                    // 如果错误码=93006987，跳转到机构客户风险承受能力评估问卷调查页面
                    if ("93006987".Equals(acctFXRealTradeResultResponse.ErrorCode))
                    {
                        // For this error code, showRiskTips("4") is called instead of building a
                        // tip. The window content is not replaced with the result view.
                        showRiskTips("4");
                    }                    
                    else
                    {
                        //提示信息转换
                        string tipMsg = CustomerTradingSystem.Common.ViewModels.CommonHelper.ChangeErrMsg(acctFXRealTradeResultResponse.ErrorCode, acctFXRealTradeResultResponse.ErrorMsg);
                        // ChangeErrMsg maps the code and message to display text. An empty return
                        // means no mapping was found, so the raw code and message are combined
                        // instead.
                        if (!tipMsg.Equals(""))
                        {
                            Trade_ResultTipMsg = tipMsg;
                        }
                        else
                        {
                            // The fallback joins the code and message with an HTML line break, so
                            // the result view receives markup rather than plain text.
                            Trade_ResultTipMsg = "信息代码：" + acctFXRealTradeResultResponse.ErrorCode + "<br>提示信息：" + acctFXRealTradeResultResponse.ErrorMsg;
                        }
                        m_TradeWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_TradeResult);
                        WriteRuntimeLog(string.Format("调用方法[TradeResult]异常。acctFXRealTradeResultResponse返回TradeFlag不为0。"));
                    }
                }

            }
            // 挂单交易
            else
            {

                // The pending-order path mirrors the real-time path, with two differences. It has
                // no favourable view, and it has one extra risk-code branch.
                AcctFXStayTradeResultResponse acctFXStayTradeResultResponse = AcctFXRequest.AcctFXStayTradeResultRequest();
                if (acctFXStayTradeResultResponse == null)
                {
                    WriteRuntimeLog(string.Format("调用方法[TradeResult]异常。acctFXStayTradeResultResponse为null，超时或网络异常。"));
                    CTSMessageBox.Show(TipMessages.NetError);
                    if (m_TradeWindow != null)
                    {
                        // Unlike the real-time null case, the content is also detached here before
                        // the window closes.
                        m_TradeWindow.ContentPresenter.Content = null;
                        m_TradeWindow.DataContext = null;
                        m_TradeWindow.Close();
                    }
                    return;
                }
                else if (acctFXStayTradeResultResponse.TradeFlag == "0")
                {
                    WriteTradeLog(string.Format("[用户名：{0}]" + "，确认提交了一笔外汇交易。交易类型：{1}-挂单交易。交易成功。",
                    GlobalValues.LoginedName, CurrentProduct.ToString()));

                    // On success only the tip text is set, and the plain result view is always
                    // used.
                    Trade_IsSuccess = true;
                    Trade_ResultTipMsg = acctFXStayTradeResultResponse.TipsMsg;
                    m_TradeWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_TradeResult);
                }
                else
                {
                    WriteTradeLog(string.Format("[用户名：{0}]" + "，确认提交了一笔外汇交易。交易类型：{1}-挂单交易。交易失败。" +
                        "\n[交易成功标志：{2}][错误码:{3}][错误信息：{4}]", GlobalValues.LoginedName, CurrentProduct.ToString(), acctFXStayTradeResultResponse.TradeFlag,
                    string.IsNullOrEmpty(acctFXStayTradeResultResponse.ErrorCode) ? "" : acctFXStayTradeResultResponse.ErrorCode, string.IsNullOrEmpty(acctFXStayTradeResultResponse.ErrorMsg) ? "" : acctFXStayTradeResultResponse.ErrorMsg));

                    Trade_IsSuccess = false;

                    
                    // 如果错误码=5863，跳转到个人投资者风险承受能力评估问卷调查页面
                    if ("5863".Equals(acctFXStayTradeResultResponse.ErrorCode))
                    {
                        // Error code "5863" calls showRiskTips("3") and checks for "93006987" only
                        // after that. Neither risk route updates the window content.
                        showRiskTips("3");
                    }
                    // 如果错误码=93006987，跳转到机构客户风险承受能力评估问卷调查页面
                    else if ("93006987".Equals(acctFXStayTradeResultResponse.ErrorCode))
                    {
                        showRiskTips("4");
                    }                    
                    else
                    {
                        //提示信息转换
                        string tipMsg = CustomerTradingSystem.Common.ViewModels.CommonHelper.ChangeErrMsg(acctFXStayTradeResultResponse.ErrorCode, acctFXStayTradeResultResponse.ErrorMsg);
                        // The error text is mapped the same way as in the real-time failure
                        // branch.
                        if (!tipMsg.Equals(""))
                        {
                            Trade_ResultTipMsg = tipMsg;
                        }
                        else
                        {
                            Trade_ResultTipMsg = "信息代码：" + acctFXStayTradeResultResponse.ErrorCode + "<br>提示信息：" + acctFXStayTradeResultResponse.ErrorMsg;
                        }
                        m_TradeWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_TradeResult);
                        WriteRuntimeLog(string.Format("调用方法[TradeResult]异常。acctFXStayTradeResultResponse返回TradeFlag不为0。"));
                    }
                }
            }
            
        }

        #endregion

        #region 验证码相关
        /// <summary>
        /// 初始化刷新验证码倒计时
        /// </summary>
        public void InitRefreshValidateCodeTimer()
        {
            // The timer is created only once and is not started here. CreateNewValidationCode
            // starts it after each image load, so this method must run first or that call
            // dereferences a null timer.
            if (m_RefreshValidateCodeTimer == null)
            {
                m_RefreshValidateCodeTimer = new System.Timers.Timer();
                // DefaultValues.ValidationCodeOverTime is in seconds. For example, 60 gives an
                // interval of 60000 ms.
                m_RefreshValidateCodeTimer.Interval = DefaultValues.ValidationCodeOverTime
                                                      * 1000;
                // On expiry the verification image is collapsed on the UI thread. AutoReset keeps
                // its default of true, so the handler keeps firing every interval until
                // StopRefreshValidateCodeTimer or DisposeViewModel stops it.
                m_RefreshValidateCodeTimer.Elapsed += (e, s) =>
                {
                    Application.Current.Dispatcher
                        .BeginInvoke(new Action(() =>
                        {
                            ValidationCodeImageVisiblity = Visibility.Collapsed;
                        }));
                };
            }
        }

        /// <summary>
        /// 停止刷新验证码倒计时
        /// </summary>
        public void StopRefreshValidateCodeTimer()
        {
            if (m_RefreshValidateCodeTimer != null)
            {
                m_RefreshValidateCodeTimer.Stop();
            }
        }

        /// <summary>
        /// 创建新的验证码
        /// </summary>
        /// <param name="isShowTipMsg">是否在出错时显示提示信息</param>
        public void CreateNewValidationCode(bool isShowTipMsg)
        {
            MemoryStream ms_ValidationCode = new MemoryStream();
            // The image is fetched for the current m_RandomId, so GetRandomId must have stored an
            // id first. A null stream leaves the old image in place and does not restart the
            // expiry timer.
            ms_ValidationCode = CommonRequest.GetValidateCodeStream(m_RandomId);
            if (ms_ValidationCode == null)
            {
                WriteRuntimeLog("调用方法[CreateNewValidationCode]异常，获取验证码失败");
                if (isShowTipMsg)
                    CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // ValidationCodeImage holds the raw stream for the bound image to read.
            ValidationCodeImage = ms_ValidationCode;
            //如果已经启动计时器就停止计时并重启，没有启动就直接启动
            m_RefreshValidateCodeTimer.Stop();
            // Stop followed by Start restarts the expiry countdown from the full interval, so each
            // new image gets its whole lifetime.
            m_RefreshValidateCodeTimer.Start();
        }

        /// <summary>
        /// 获取随机Id
        /// </summary>
        /// <param name="isShowTipMsg">是否在出错时显示提示信息</param>
        public void GetRandomId(bool isShowTipMsg)
        {
            // If the id is null or empty, the previous m_RandomId is kept unchanged. The message
            // is shown only when isShowTipMsg is true.
            string str_RandomId = CommonRequest.GetRandomId();
            if (string.IsNullOrEmpty(str_RandomId))
            {
                WriteRuntimeLog("调用方法[GetRandomId]异常，获取RandomId失败");
                if (isShowTipMsg)
                    CTSMessageBox.Show(TipMessages.NetError);
            }
            else
            {
                m_RandomId = str_RandomId;
            }
        }
        #endregion

        #region 实时交易

        /// <summary>
        /// 实时交易--》获取交易价格
        /// </summary>
        /// <param name="product">交易产品</param>
        public string RealtimeTrade_GetTradePrice(AcctFXTradeProduct product)
        {
            // Takes the first quote whose proID matches the product. Later duplicates are ignored.
            Quote quote = null;
            foreach (Quote q in Quotes)
            {
                if (q.proID == product.productID)
                {
                    quote = q;
                    break;
                }
            }
            // The string "-" stands in for a price when the product has no quote.
            if (quote == null)
            {
                return "-";
            }
            // When Trade_Orientation is true the quote's sellRate is returned, otherwise its
            // buyRate.
            if (Trade_Orientation)
            {
                return quote.sellRate;
            }
            return quote.buyRate;
        }

        /// <summary>
        /// 实时交易--》计算交易保证金
        /// </summary>
        /// <param name="amt">交易金额</param>
        protected void RealtimeTrade_CalculateTotalPrice(string amt)
        {
            // The currency label is shown at the start and hidden again on every path that does
            // not produce a number.
            Trade_CurrNameVisibility = Visibility.Visible;
            if (string.IsNullOrEmpty(amt))
            {
                Trade_TotalPrice = "";
                Trade_CurrNameVisibility = Visibility.Collapsed;
                return;
            }
            double amount;
            if (double.TryParse(amt, out amount))
            {
                double price;
                // A parseable amount with an unparseable price shows "-". An unparseable amount
                // shows an empty string.
                if (double.TryParse(RealTimeTrade_TradePrice, out price))
                {
                    if (amount < 0)
                    {
                        Trade_CurrNameVisibility = Visibility.Collapsed;
                        Trade_TotalPrice = "";
                        return;
                    }
                    // The price is divided by 100 before multiplying. For example, price 650.12
                    // and amount 1000 give 6.5012 × 1000 = 6501.2. Negative amounts are blanked
                    // just above.
                    double total = (price / 100) * amount;
                    Trade_TotalPrice = total.ToString();
                    return;
                }
                Trade_CurrNameVisibility = Visibility.Collapsed;
                Trade_TotalPrice = "-";
                return;
            }
            Trade_CurrNameVisibility = Visibility.Collapsed;
            Trade_TotalPrice = "";
        }

        /// <summary>
        /// 实时交易--》计算优惠金额
        /// </summary>
        /// <param name="amt">交易金额</param>
        protected void RealtimeTrade_CalculateFavourableTradeAmount(string amt)
        {
            // Every non-numeric, negative or missing input clears the amount to "", with no "-"
            // placeholder.
            if (string.IsNullOrEmpty(amt))
            {
                Trade_FavourableTradeAmount = "";
                return;
            }
            double amount;
            if (double.TryParse(amt, out amount))
            {
                double price;
                if (double.TryParse(RealTimeTrade_FavourableTradePrice, out price))
                {
                    if (amount < 0)
                    {
                        Trade_FavourableTradeAmount = "";
                        return;
                    }
                    // Unlike the margin calculation, the price is not divided by 100. For example,
                    // price 0.5 and amount 1000 give 500.
                    double total = price * amount;
                    Trade_FavourableTradeAmount = total.ToString();
                    return;
                }
                Trade_FavourableTradeAmount = "";
                return;
            }
            Trade_FavourableTradeAmount = "";
        }

        /// <summary>
        /// 交易--》显示优惠详情
        /// </summary>
        protected void RealtimeTrade_ShowFavourableAmountDetail(List<FavourableTradeAmountDetail> rg)
        {
            // A null or empty list clears the detail text.
            if (rg == null || rg.Count == 0)
            {
                Trade_FavourableAmountDetail = "";
                return;
            }
            string tip = "";
            int yhNo;
            foreach (FavourableTradeAmountDetail f in rg)
            {
                // Only entries whose YH_NO parses to a non-zero integer are kept. For example, "2"
                // is kept, while "0" and "abc" are skipped.
                if (Int32.TryParse(f.YH_NO, out yhNo) && yhNo != 0)
                {
                    tip += string.Format("<tr><td align='left'><b>{0}:  <span style='color:red'>{1}{2}</span></b></td></tr>", f.YH_NAME, f.YH_Amt, "元");
                }
            }
            if (!string.IsNullOrEmpty(tip))
            {
                // The table wrapper is added only when at least one row was built. Otherwise the
                // detail stays an empty string.
                tip = "<table>" + tip + "</table>";
            }
            Trade_FavourableAmountDetail = tip;
        }
        #endregion

        #region 挂单交易

        /// <summary>
        /// 初始化挂单类型
        /// </summary>
        /// <param name="comAllType"></param>
        public void InitComAllType(string comAllType)
        {
            // Clears the shared static dictionary so repeated calls replace entries rather than
            // add to them. comAllType must not be null, or Split throws outside the try.
            if (AcctFXValues.DicComAllType != null)
            {
                AcctFXValues.DicComAllType.Clear();
            }
            // Entries have the form "key-value" separated by '|'. For example, "A-x|B-y" gives {A:
            // x, B: y}.
            string[] strs = comAllType.Split(new char[] { '|' });
            string[] s;
            foreach (string str in strs)
            {
                // An entry with no '-' or more than one '-' does not split into exactly two parts.
                // It is logged and skipped.
                s = str.Split(new char[] { '-' });
                if (s.Length == 2)
                {
                    try
                    {
                        // If a key appears twice, the first value is kept. A null dictionary
                        // throws inside the try, so each entry is only logged.
                        if (!AcctFXValues.DicComAllType.ContainsKey(s[0]))
                        {
                            AcctFXValues.DicComAllType.Add(s[0], s[1]);
                        }
                    }
                    catch
                    {
                        WriteRuntimeLog("[InitComAllType]挂单类型初始化，DicComAllType添加新项报错。值为：" + str);
                    }
                }
                else
                {
                    WriteRuntimeLog("[InitComAllType]挂单类型初始化，服务器返回格式有误。值为：" + str);
                }
            }
        }

        /// <summary>
        /// 初始化挂单有效期
        /// </summary>
        public void InitAllEntrustTime(string allEntrustTime)
        {
            // Parsing is the same as in InitComAllType but fills DicAllEntrustTime. That
            // dictionary supplies display names for InitStayTime.
            if (AcctFXValues.DicAllEntrustTime != null)
            {
                AcctFXValues.DicAllEntrustTime.Clear();
            }
            // allEntrustTime must not be null, or Split throws outside the per-entry try.
            string[] strs = allEntrustTime.Split(new char[] { '|' });
            string[] s;
            foreach (string str in strs)
            {
                s = str.Split(new char[] { '-' });
                if (s.Length == 2)
                {
                    try
                    {
                        if (!AcctFXValues.DicAllEntrustTime.ContainsKey(s[0]))
                        {
                            AcctFXValues.DicAllEntrustTime.Add(s[0], s[1]);
                        }
                    }
                    catch
                    {
                        WriteRuntimeLog("[InitAllEntrustTime]挂单有效期初始化，DicAllEntrustTime添加新项报错。值为：" + str);
                    }
                }
                else
                {
                    WriteRuntimeLog("[InitAllEntrustTime]挂单有效期初始化，服务器返回格式有误。值为：" + str);
                }
            }
        }

        /// <summary>
        /// 挂单交易--》初始化指定产品的挂单类型
        /// </summary>
        public void InitStayType(string productID)
        {
            List<AcctFXStayType> acctFXStayType = new List<AcctFXStayType>();
            // When the shared type collection is null, the method returns early and the current
            // StayTrade_StayType list and selection stay as they were.
            if (AcctFXValues.AcctFXComTypeIcoll == null)
            {
                return;
            }
            foreach (ComTypeIcoll com in AcctFXValues.AcctFXComTypeIcoll)
            {
                if (com.productID == productID)
                {
                    // Each matching row keeps its own entrustTime as StayTime. A type code missing
                    // from DicComAllType gets an empty display name.
                    acctFXStayType.Add(new AcctFXStayType
                    {
                        StayTypeID = com.comType,
                        StayTypeDisplay = AcctFXValues.DicComAllType.ContainsKey(com.comType) ? AcctFXValues.DicComAllType[com.comType] : string.Empty,
                        StayTime = com.entrustTime
                    });
                }
            }

            StayTrade_StayType = new List<AcctFXStayType>(acctFXStayType);
            // With no matching product, a single placeholder with id "-1" is added, so the list is
            // never empty and the [0] selection below is always valid.
            if (StayTrade_StayType.Count == 0)
            {
                AcctFXStayType e = new AcctFXStayType();
                e.StayTypeID = "-1";
                e.StayTypeDisplay = "无符合条件的选项";
                StayTrade_StayType.Add(e);
            }
            StayTrade_SelectedStayType = StayTrade_StayType[0];
        }

        /// <summary>
        /// 挂单交易--》初始化挂单有效期
        /// </summary>
        public void InitStayTime(string stayTime)
        {
            // Builds the validity options for one pending-order type from its '|'-separated code
            // string.
            List<AcctFXStayTime> acctFXStayTime = new List<AcctFXStayTime>();
            if (!string.IsNullOrEmpty(stayTime))
            {
                // Each code becomes one option, named from DicAllEntrustTime or left empty if the
                // code is unknown. For example, "1|2" gives two options.
                string[] strs = stayTime.Split(new char[] { '|' });
                foreach (string str in strs)
                {
                    acctFXStayTime.Add(new AcctFXStayTime(str, AcctFXValues.DicAllEntrustTime.ContainsKey(str) ? AcctFXValues.DicAllEntrustTime[str] : string.Empty));
                }
            }
            else
            {
                // A null or empty input gives one placeholder with id "-1".
                AcctFXStayTime a = new AcctFXStayTime("-1", "无符合条件的选项");
                acctFXStayTime.Add(a);
            }
            StayTrade_StayTime = new List<AcctFXStayTime>(acctFXStayTime);
            // The first option becomes the default selection.
            if (StayTrade_StayTime.Count > 0)
            {
                StayTrade_SelectedStayTime = StayTrade_StayTime[0];
            }
        }

        /// <summary>
        /// 挂单交易--》计算挂单（买入）交易保证金
        /// </summary>
        protected void StayTrade_CalculateTotalPriceHL(string amt, string price)
        {
            // Used for the first pending-order margin (HL). The rules match
            // RealtimeTrade_CalculateTotalPrice, except that the price is passed in and any bad
            // input gives "" instead of "-".
            StayTrade_CurrNameVisibilityHL = Visibility.Visible;
            if (string.IsNullOrEmpty(amt) || string.IsNullOrEmpty(price))
            {
                StayTrade_TotalPriceHL = "";
                StayTrade_CurrNameVisibilityHL = Visibility.Collapsed;
                return;
            }
            double amount;
            if (double.TryParse(amt, out amount))
            {
                double sp;
                if (double.TryParse(price, out sp))
                {
                    if (amount < 0)
                    {
                        StayTrade_CurrNameVisibilityHL = Visibility.Collapsed;
                        StayTrade_TotalPriceHL = "";
                        return;
                    }
                    // The price is used as-is, with no division by 100. For example, 6.5 × 1000
                    // gives 6500.
                    double total = sp * amount;
                    StayTrade_TotalPriceHL = total.ToString();
                    return;
                }
                StayTrade_CurrNameVisibilityHL = Visibility.Collapsed;
                StayTrade_TotalPriceHL = "";
                return;
            }
            StayTrade_CurrNameVisibilityHL = Visibility.Collapsed;
            StayTrade_TotalPriceHL = "";
        }

        /// <summary>
        /// 挂单交易--》计算挂单（卖出）交易保证金
        /// </summary>
        protected void StayTrade_CalculateTotalPriceZS(string amt, string price)
        {
            // Same as the HL version but writes the ZS fields, so the two pending-order prices are
            // computed independently.
            StayTrade_CurrNameVisibilityZS = Visibility.Visible;
            if (string.IsNullOrEmpty(amt) || string.IsNullOrEmpty(price))
            {
                StayTrade_TotalPriceZS = "";
                StayTrade_CurrNameVisibilityZS = Visibility.Collapsed;
                return;
            }
            double amount;
            if (double.TryParse(amt, out amount))
            {
                double sp;
                if (double.TryParse(price, out sp))
                {
                    if (amount < 0)
                    {
                        StayTrade_CurrNameVisibilityZS = Visibility.Collapsed;
                        StayTrade_TotalPriceZS = "";
                        return;
                    }
                    // Same product as the HL case. For example, 6.4 × 1000 gives 6400.
                    double total = sp * amount;
                    StayTrade_TotalPriceZS = total.ToString();
                    return;
                }
                StayTrade_CurrNameVisibilityZS = Visibility.Collapsed;
                StayTrade_TotalPriceZS = "";
                return;
            }
            StayTrade_CurrNameVisibilityZS = Visibility.Collapsed;
            StayTrade_TotalPriceZS = "";
        }
        #endregion

        #region 快捷交易入口
        /// <summary>
        /// 改变交易主界面默认产品、默认方向
        /// </summary>
        /// <param name="productId">产品ID</param>
        /// <param name="orientation">方向：true-买，false-卖</param>
        /// <param name="setOrientation">是否改变方向</param>
        public void QuickTradeInfo(string productId, bool orientation, bool setOrientation)
        {
            // IsQuickTrade is true only while the product and direction are assigned, and it is
            // reset on the normal exit.
            IsQuickTrade = true;
            AcctFXTradeProduct p = null;
            foreach (AcctFXTradeProduct t in TradeProducts)
            {
                if (t.productID == productId)
                {
                    p = t;
                    break;
                }
            }
            // An unknown productId leaves the selected product and direction unchanged.
            if (p != null)
            {
                Trade_SelectedProduct = p;
                if (setOrientation)
                {
                    Trade_Orientation = orientation;
                }
            }
            // Cleared last, so the flag covers both the product assignment and the direction
            // assignment.
            IsQuickTrade = false;
        }

        /// <summary>
        /// 判断当前用户是否输入了交易内容（金额、止盈止损点位、验证码）
        /// </summary>
        public bool isTradeInputAllEmpty()
        {
            // In small-window mode only the fields of the current price mode are checked.
            // PriceMode "0" checks the text inputs and any other mode checks only PicInputField.
            if (isSmallWindowMode)
            {
                //标准交易
                if (PriceMode == "0")
                {
                    // A phone number counts as input only when SMS confirmation is on.
                    if (!string.IsNullOrEmpty(Trade_TransAmt) ||
                        !string.IsNullOrEmpty(Trade_StayTransPrice_HL) ||
                        !string.IsNullOrEmpty(Trade_StayTransPrice_ZS) ||
                        (StayTrade_SMSConfirm && !string.IsNullOrEmpty(StayTrade_MobileNo)))
                    {
                        return false;
                    }
                    return true;
                }
                    //动易交易
                else
                {
                    // A null or empty PicInputField counts as no input.
                    if (PicInputField == null || PicInputField.Count == 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                // Outside small-window mode the text inputs and PicInputField are both checked.
                // Any one of them being non-empty means input exists.
                if (!string.IsNullOrEmpty(Trade_TransAmt) ||
                        !string.IsNullOrEmpty(Trade_StayTransPrice_HL) ||
                        !string.IsNullOrEmpty(Trade_StayTransPrice_ZS) ||
                        (StayTrade_SMSConfirm && !string.IsNullOrEmpty(StayTrade_MobileNo)) ||
                        (PicInputField != null && PicInputField.Count != 0))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 点击交易切换时，清空输入框内容，除了下拉列表内容
        /// </summary>
        public void ClearTradeInput()
        {
            // The phone number is cleared only when SMS confirmation is on, and drop-down
            // selections are left as they are.
            Trade_TransAmt = "";
            Trade_StayTransPrice_HL = "";
            Trade_StayTransPrice_ZS = "";
            if (StayTrade_SMSConfirm)
            {
                StayTrade_MobileNo = "";
            }
            // PicInputField must not be null here. DisposeViewModel sets it to null, so this
            // method cannot be called after disposal.
            PicInputField.Clear();
            // 交易重置
            Trade_Reset = false;
        }
        #endregion
       
        #region 生命周期结束->资源释放
        /// <summary>
        /// 处理视图数据模型的生命周期结束时的数据，如计时器停止，集合清空等
        /// </summary>
        public void DisposeViewModel()
        {
            // The verification-code timer is stopped and dropped. A later
            // InitRefreshValidateCodeTimer would create a fresh one.
            if (m_RefreshValidateCodeTimer != null)
            {
                m_RefreshValidateCodeTimer.Stop();
                m_RefreshValidateCodeTimer = null;
            }
            ctrVCode = null;
            ctrVCodeHost = null;
            // These dictionaries are static shared state in AcctFXValues. Clearing them affects
            // every reader, not just this instance.
            if (AcctFXValues.DicComAllType != null)
            {
                AcctFXValues.DicComAllType.Clear();
            }
            if (AcctFXValues.DicAllEntrustTime != null)
            {
                AcctFXValues.DicAllEntrustTime.Clear();
            }
            //清楚定时器，终止注册登入行情
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
                m_QuoteTimer = null;
            }           
            if (m_IsRegQuote)
            {
                // The quote subscription is released only if one was registered. An empty
                // MarketType falls back to "W1".
                int ret = NativeMethods.Quote_Register("", "", GlobalValues.MarketType == "" ? "W1" : GlobalValues.MarketType, m_RegProductList);
                // The flag is reset whatever the call returns, so this release is not attempted
                // again.
                m_IsRegQuote = false;
                // A return value of 1 is treated as failure and only logged.
                if (ret == 1)
                {                    
                    WriteRuntimeLog(string.Format("调用方法[DisposeViewModel]异常。NativeMethods.Quote_Register返回值为1，取消订阅行情数据失败。"));
                }
            }
            // The shared product collection is cleared and then set to null. Code reading it
            // afterwards must handle null.
            if (AcctFXValues.AcctFXTradeProducts != null)
            {
                AcctFXValues.AcctFXTradeProducts.Clear();
                AcctFXValues.AcctFXTradeProducts = null;
            }
            if (PicInputField != null)
            {
                PicInputField.Clear();
                PicInputField = null;
            }
        }
        #endregion

        #region 内部类
        #region 更改界面背景为产品模拟界面

        /// <summary>
        /// Prefixes every runtime log line with the class tag so entries from this view model can
        /// be found.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[AcctFXViewModel] " + msg);
        }

        private void WriteTradeLog(string msg)
        {
            LogHelper.WriteTradeLog("[AcctFXViewModel] " + msg);
        }

        /// <summary>
        /// 模拟交易背景
        /// </summary>
        /// <param name="view"></param>
        public static void SimDrawWatermark(UserControl view)
        {
            ImageBrush imageBrush = new ImageBrush();
            // Loads the image as a pack URI resource from the application assembly. Uniform
            // stretch keeps the aspect ratio.
            imageBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/res/SimBackground.png"));
            imageBrush.Stretch = Stretch.Uniform;
            view.Background = imageBrush;
        }
        #endregion

        #region 检测是否允许用户交易

        /// <summary>
        /// 检查交易类型
        /// </summary>
        /// <returns></returns>
        private bool CheckSimulationGameCapital()
        {
            // 模拟交易型：不为空，不为0，不为1，不为14
            // 模拟金额：需要提示
            string tradeMatch = AcctFXValues.fmtaComInfo_match_trade;
            // 不为空，不为0表示使用新规则，0
            if (string.IsNullOrEmpty(tradeMatch))
            {
                // An empty match value or "0" allows the trade without checking the product.
                return true;
            }
            if (tradeMatch.Equals("0"))
            {
                return true;
            }
            //当前产品
            AcctFXTradeProduct product = Trade_SelectedProduct;           
            // Match "1" requires product currency "001" and match "14" requires "014".
            // Trade_SelectedProduct must be non-null once a match value is set.
            if (!product.tradeCurr.Equals("001") && tradeMatch.Equals("1"))
            {
                CTSMessageBox.Show("本交易大赛仅支持人民币模拟产品");
                return false;
            }
            if (!product.tradeCurr.Equals("014") && tradeMatch.Equals("14"))
            {
                CTSMessageBox.Show("本交易大赛仅支持美元模拟产品");
                return false;
            }
            // Any other match value, such as "2", passes without a currency check.
            return true;
        }
        #endregion
        #region 交易大赛-模拟时显示返回界面
        /// <summary>
        /// 交易大赛 显示返回界面
        /// 当交易大赛模拟交易时下列按钮显示
        /// </summary>
        public Visibility ReturnGameButtonVisibility
        {
            // Visible only when the simulation game flag is set and a return URL exists. A flag
            // without a URL keeps the button collapsed.
            get
            {
                //设置交易大赛显示
                if (GlobalValues.IsSimulationGame && !string.IsNullOrEmpty(GlobalValues.returnSimulationGameUrl))//判断是否是大赛成功并返回模拟url
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }

            }
        }
        #endregion
        #region 活动标签
        /// <summary>
        /// 点击跳转分成统计页面
        /// </summary>
        public virtual bool GetAccount_RMBproportion() { return false; }
        #endregion
        #endregion
    }
    #endregion
}
