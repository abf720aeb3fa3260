/*
 * Holds the spot-gold trade screen's event handlers, its module setup and its quote polling. The
 * max-amount handler checks the price fields and then asks for the largest quantity that can be
 * ordered. The trade and cancel confirm handlers validate password and verification-code input
 * controls before the result step runs, and the "done" and "cancel" handlers close the dialog
 * windows. InitFuturesGoldInfo copies the server's settings into the static FuturesGoldValues and
 * builds m_RegProductList, so it must run before InitQuoteData. InitQuoteData subscribes to
 * quotes, fetches them once through GetQuoteData and, if any came back, starts timers that call
 * GetQuoteData again on a thread-pool thread.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.FuturesGold.Models;
using CustomerTradingSystem.FuturesGold.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Threading;

namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    /// <summary>
    /// 现货黄金模块视图模型层类
    /// </summary>
    public partial class FuturesGoldViewModel : ViewModelBase
    {
        #region #交易事件方法#

        /// <summary>
        /// 最大委托/可开处理方法
        /// </summary>
        public virtual void OnTradeMaxAmt()
        {
            // The area is made visible and the old result is cleared before any check. A parse
            // failure that returns early therefore leaves it visible with an empty value.
            this.Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Visible;
            this.Trade_MaxTradeAmt = "";
            #region 委托买入最大委托量

            // Both buy-side orientations get their quantity from the server through
            // GetMaxTradeAmt. The sell-side orientations further down use GetProAmt instead.
            if (Trade_Orientation == (int)TradeType.Long_Trade || Trade_Orientation == (int)TradeType.LimitLong_AddTrade)
            {
                // The single-order amount and the two ratio fields must all parse as numbers. If
                // any of them does not, a generic error is shown and no quantity is requested.
                double numSingle = 0;
                if (!double.TryParse(Trade_SingleNum, out numSingle))
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.GetMaxAmtError);
                    return;
                }
                double numTwoWayCombinationBL = 0;
                if (!double.TryParse(Trade_Duotoubaobl, out numTwoWayCombinationBL))
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.GetMaxAmtError);
                    return;
                }
                double numLongCombinationBL = 0;
                if (!double.TryParse(Trade_Kongtoubaobl, out numLongCombinationBL))
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.GetMaxAmtError);
                    return;
                }
                // For OrderNum 3, 4 or 5 an empty price is allowed. In that case curPrice stays 0
                // and is sent as 0 to GetMaxTradeAmt.
                if (string.IsNullOrEmpty(Trade_StayTransPrice) && (OrderNum != 3 && OrderNum != 4 && OrderNum != 5))//市价和市价转限价时不需要验证是否有交易价格输入
                {
                    this.Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Collapsed;
                    Trade_MaxTradeAmt = "未输入委托价格";
                    return;
                }
                #region 验证交易价格

                int priceLength = 0;
                // The product's sswr text must be an integer. Otherwise the raw value is shown in
                // the message and the method stops.
                if (!int.TryParse(Trade_SelectedProduct.sswr, out priceLength))
                {
                    CTSMessageBox.Show("产品精度格式PricePre不正确，值为：" + Trade_SelectedProduct.sswr);
                    return;
                }

                double curPrice = 0;
                if (OrderNum != 3 && OrderNum != 4 && OrderNum != 5)//市价和市价转限价时不需要验证是否有交易价格输入
                {
                    if (!double.TryParse(Trade_StayTransPrice, out curPrice))
                    {
                        CTSMessageBox.Show("交易价格无效");
                        return;
                    }
                    // A zero or negative price is rejected. The input is cleared and focus goes
                    // back to the price field so the user can retype it.
                    if (curPrice <= 0)
                    {
                        Trade_StayTransPrice = "";
                        this.StayTrade_StayTransPriceFocus = true;
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError10);
                        return;
                    }
                    double Higlimit = 0;
                    // The upper limit is only enforced when Trade_Higlimit parses. For example, a
                    // price of 420 against a limit of 410 is rejected, while an empty or
                    // non-numeric limit skips the check.
                    if (double.TryParse(Trade_Higlimit, out Higlimit))
                    {
                        if (curPrice > Higlimit)
                        {
                            Trade_StayTransPrice = "";
                            this.StayTrade_StayTransPriceFocus = true;
                            CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError14);
                            return;
                        }
                    }
                    double Lowlimit = 0;
                    // The lower bound works the same way as the upper one and shows the same
                    // message. GetQuoteData keeps both limits current for the selected product.
                    if (double.TryParse(Trade_Lowlimit, out Lowlimit))
                    {
                        if (curPrice < Lowlimit)
                        {
                            Trade_StayTransPrice = "";
                            this.StayTrade_StayTransPriceFocus = true;
                            CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError14);
                            return;
                        }
                    }
                }
                #endregion

                // Only Long_Trade sends "1"; LimitLong_AddTrade sends "2". The offset flag below
                // is always "0" on this path.
                string numOrders = Trade_Orientation == (int)TradeType.Long_Trade ? "1" : "2";//委托买卖方向
                string numOffsetFlag = "0";

                double numTriggerPrice = 0;
                // The trigger price is read only when type_num is 2. If it does not parse, it
                // stays 0.
                if(CurApply_Type.type_num==2)
                {
                    double.TryParse(Trade_TriggerPrice, out numTriggerPrice);
                }

                // The area is collapsed before the call, so it ends up collapsed whether the
                // request succeeds or fails.
                this.Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Collapsed;
                string maxTradeAmt = GetMaxTradeAmt(Trade_SelectedProduct.prodcode,Trade_SelectedProduct.prodName, CurApply_Type.type_num.ToString(), OrderNum.ToString(), numOrders, numOffsetFlag, curPrice, numTriggerPrice, Trade_PRICUNIT);
                // Only a null return counts as failure. Any string returned, including an empty
                // one, is shown as the result.
                if (maxTradeAmt != null)//委托处理成功
                {
                    Trade_MaxTradeAmt = maxTradeAmt;
                }
                else//出错
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.GetMaxAmtError);
                }
            }            
            #endregion

            #region 卖出开仓可开量
            if (Trade_Orientation == (int)TradeType.Short_Trade || Trade_Orientation == (int)TradeType.LimitSell_SubTrade)
            {
                // The second argument is 1 for LimitSell_SubTrade and 2 for Short_Trade. A return
                // of -1 is the error signal; any other negative value is shown as "0". For
                // example, -3 displays "0", while -1 shows an error and leaves the area visible
                // and empty.
                double maxTradeAmt = GetProAmt(true, Trade_Orientation == (int)TradeType.LimitSell_SubTrade ? 1 : 2);

                if (maxTradeAmt == -1)//出错
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.GetMaxAmtError);
                }
                else//处理成功
                {
                    this.Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Collapsed;
                    Trade_MaxTradeAmt = maxTradeAmt < 0 ? "0" : maxTradeAmt.ToString();
                }
            }
            #endregion
        }

        /// <summary>
        /// 使用最大可开/可委托量
        /// </summary>
        public void OnTradeMaxAmtText()
        {
            // The text is copied as it stands, without parsing. The amount field therefore
            // receives whatever OnTradeMaxAmt last put into Trade_MaxTradeAmt.
            Trade_TransAmt = Trade_MaxTradeAmt;
        }

        /// <summary>
        /// 交易
        /// </summary>
        public virtual void OnTrade()
        {
            Trade();
        }

        /// <summary>
        /// 反手平仓
        /// </summary>
        public virtual void OnTrade_FS()
        { 
            BackHandTrade();
        }

        /// <summary>
        /// 交易确认“是”
        /// </summary>
        /// <param name="param"></param>
        public virtual void OnTradeConfirm_OK(object param)
        {
            // When the verify panel is shown, param must be a List<object> holding the password
            // host at index 0 and the verification-code host at index 1. Any other shape makes the
            // casts throw. The checks run in order: password length of at least 4, password
            // validity, then code length and validity. Each failure refocuses the control at fault
            // and returns before TradeResult.
            if (this.PassVerifyVisiblity == Visibility.Visible)
            {
                // The hosts and their ActiveX children are kept in fields so that the result step
                // can read the entered values.
                ctrPWDHost = (WindowsFormsHost)((System.Collections.Generic.List<object>)param)[0];
                ctrVCodeHost = (WindowsFormsHost)((System.Collections.Generic.List<object>)param)[1];
                this.ctrVCode = (AxINPUTCONTROLLib.AxAxInputControl)((WindowsFormsHost)((System.Collections.Generic.List<object>)param)[1]).Child;

                this.ctrPWD = (AxINPUTCONTROLLib.AxAxInputControl)((WindowsFormsHost)((System.Collections.Generic.List<object>)param)[0]).Child;
                int length = this.ctrPWD.getLength();
                if (length < 4)
                {
                    CTSMessageBox.Show("密码长度至少应该为四位！");
                    this.ctrPWD.Focus();
                    return;
                }
                if (this.ctrPWD.isValid() == 0)
                {
                    CTSMessageBox.Show("输入的密码不合法，请重新输入！");
                    this.ctrPWD.Focus();
                    return;
                }
                int VCodeLength = ctrVCode.getLength();
                if (VCodeLength < 4 || ctrVCode.isValid()==0)//验证控件的验证码长度不够则提示用户重新输入
                {
                    CTSMessageBox.Show("输入的验证码不合法，请重新输入！");
                    this.ctrVCode.Focus();
                    return;
                }
                // The code-refresh timer is stopped only after every check has passed. After a
                // failed check it keeps running, so the user can still get a new code.
                StopRefreshValidateCodeTimer();
            }
            else
            {
                // When the verify panel is hidden, the hosts and controls are cleared so TradeResult
                // cannot pick up controls left over from an earlier confirmation.
                this.ctrPWDHost = null;
                this.ctrVCodeHost = null;
                this.ctrPWD = null;
                this.ctrVCode = null;
            }

            // TradeResult is reached in both branches. With the panel hidden it runs with the
            // control fields set to null.
            TradeResult();
        }

        /// <summary>
        /// 交易确认“否”
        /// </summary>
        public virtual void OnTradeConfirm_Cancel()
        {
            // Declining only closes the confirmation window, so no trade result step runs.
            if (m_TradeWindow != null)
            {
                m_TradeWindow.Close();
            }
        }

        /// <summary>
        /// 交易结果“确定”
        /// </summary>
        public virtual void OnTradeResult_Done()
        {
            // On success the cached account product and balance are cleared and the balance area
            // is shown again, before the window closes.
            if (Trade_IsSuccess)
            {
                Account_Pro = null;
                Account_Balance = "";
                this.Account_BalanceVisibility = System.Windows.Visibility.Visible;
                if (StayTrade_SMSConfirm)
                {
                    // The pattern accepts exactly eleven digits and nothing else. Only a number
                    // that matches is copied into RealStayTrade_MobileNo.
                    Regex m_Regex = new Regex(@"^(\d{11})$");
                    if (m_Regex.IsMatch(StayTrade_MobileNo))
                    {
                        RealStayTrade_MobileNo = StayTrade_MobileNo;
                    }
                    string sno = StayTrade_MobileNo;
                    string mno = "****";
                    // Masks the middle four digits of the phone number for display, e.g.
                    // "12345678901" becomes "123****8901". This runs for any number of at least
                    // eleven characters, whether or not the 11-digit check above matched.
                    if (sno != null && sno.Length >= 11)
                    {
                        mno = sno.Substring(0, 3) + mno + sno.Substring(7, 4);
                        // The masked form overwrites the shared mobilenum that InitFuturesGoldInfo
                        // loaded from the server. StayTrade_MobileNo itself is left unmasked.
                        FuturesGoldValues.mobilenum = mno;
                    }
                }
                // MyResProActive comes from the setup response. When it is "1", a successful trade
                // switches Search_ChangeItem to 3.
                if (FuturesGoldValues.MyResProActive == "1")
                {
                    this.Search_ChangeItem = 3;
                }
                // Trade_Reset is cleared only after a successful trade.
                Trade_Reset = false;
                if (m_TradeWindow != null)
                {
                    // The content and DataContext are cleared before Close, which detaches the
                    // dialog's view from this view model. The failure branch below does the same.
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                    m_TradeWindow.Close();
                }
            }
            else
            {
                if (m_TradeWindow != null)
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                    m_TradeWindow.Close();
                }
            }
        }

        /// <summary>
        /// 撤单确认“是”
        /// </summary>
        /// <param name="param"></param>
        public virtual void OnRepealConfirm_OK(object param)
        {
            // The validation matches OnTradeConfirm_OK, with the same param layout, check order
            // and timer stop. Only the result step that follows differs.
            if (this.PassVerifyVisiblity == Visibility.Visible)
            {
                ctrPWDHost = (WindowsFormsHost)((System.Collections.Generic.List<object>)param)[0];
                ctrVCodeHost = (WindowsFormsHost)((System.Collections.Generic.List<object>)param)[1];
                this.ctrVCode = (AxINPUTCONTROLLib.AxAxInputControl)((WindowsFormsHost)((System.Collections.Generic.List<object>)param)[1]).Child;

                this.ctrPWD = (AxINPUTCONTROLLib.AxAxInputControl)((WindowsFormsHost)((System.Collections.Generic.List<object>)param)[0]).Child;
                int length = this.ctrPWD.getLength();
                if (length < 4)
                {
                    CTSMessageBox.Show("密码长度至少应该为四位！");
                    this.ctrPWD.Focus();
                    return;
                }
                if (this.ctrPWD.isValid() == 0)
                {
                    CTSMessageBox.Show("输入的密码不合法，请重新输入！");
                    this.ctrPWD.Focus();
                    return;
                }
                int VCodeLength = ctrVCode.getLength();
                if (VCodeLength < 4 || ctrVCode.isValid() == 0)//验证控件的验证码长度不够则提示用户重新输入
                {
                    CTSMessageBox.Show("输入的验证码不合法，请重新输入！");
                    this.ctrVCode.Focus();
                    return;
                }
                StopRefreshValidateCodeTimer();
            }
            else
            {
                this.ctrPWDHost = null;
                this.ctrVCodeHost = null;
                this.ctrPWD = null;
                this.ctrVCode = null;
            }
            // isBatchRepeal decides whether the batch or the single cancellation result runs.
            if (isBatchRepeal)
            {
                RepealResultInBatch();
            }
            else
            {
                RepealResult();
            }
        }

        /// <summary>
        /// 撤单确认"否"
        /// </summary>
        public virtual void OnRepealConfirm_Cancel()
        {            
            // The single cancel window is detached from this view model and closed.
            if (m_RepealWindow != null)
            {
                m_RepealWindow.ContentPresenter.Content = null;
                m_RepealWindow.DataContext = null;
                m_RepealWindow.Close();

                // In batch mode, declining also sets isCancelBatchRepeal, but only when the cancel
                // window existed. With no window open the flag is left unchanged.
                if (isBatchRepeal)
                {
                    isCancelBatchRepeal = true;
                }
            }
        }

        /// <summary>
        /// 撤单结果“确定”
        /// </summary>
        public virtual void OnRepealResult_Done()
        {
            // A successful cancellation closes both the single and the batch windows. A failure
            // closes only the single window, so the batch window stays open.
            if (Pro_Repeal_IsSuccess)//撤单成功
            {
                // MyRepealActive set to "1" by the setup response switches Search_ChangeItem to 3
                // after a successful cancellation, just as MyResProActive does for trades.
                if (FuturesGoldValues.MyRepealActive == "1")
                {
                    this.Search_ChangeItem = 3;
                }

                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }

                #region 批量撤单
                if (m_RepealWindowInBatch != null)
                {
                    m_RepealWindowInBatch.ContentPresenter.Content = null;
                    m_RepealWindowInBatch.DataContext = null;
                    m_RepealWindowInBatch.Close();
                }
                #endregion
            }
            else
            {
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
            }
        }

        /// <summary>
        /// 浏览更多产品
        /// </summary>
        public virtual void OnResPro_More()
        {            
            // ResPro_MorePage is the page address supplied elsewhere in the view model. The shell
            // service opens it.
            m_TransShellModuleService.OpenPoductMenuPage(ResPro_MorePage, true);
        }

        /// <summary>
        /// 刷新验证码的请求处理方法
        /// </summary>
        public void OnRefreshValidationCode()
        {
            // A new verification code is generated first, and then the image is made visible.
            CreateNewValidationCode(true);
            this.ValidationCodeImageVisiblity = Visibility.Visible;
        }

        #endregion


        #region #获取行情及账户余额#

        /// <summary>
        /// 初始化客户现货黄金模块相关信息
        /// </summary>
        private bool InitFuturesGoldInfo()
        {
            // A null response means a timeout or network failure. The error is logged, a network
            // message is shown, and the method falls through to return false.
            FuturesGoldTradeLongResponse futuresGoldTradeLongResponse = FuturesGoldRequest.FuturesGoldTradeLongRequest();
            if (futuresGoldTradeLongResponse == null)
            {
                WriteRuntimeLog("调用方法[InitFuturesGoldInfo]异常。futuresGoldTradeLongResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else
            {
                // TradeFlag "0" loads the settings and "2" redirects to a browser page. Any other
                // value is logged and the method returns false.
                if (futuresGoldTradeLongResponse.TradeFlag == "0")
                {
                    // These defaults are needed again inside each if below, because int.TryParse
                    // sets its out value to 0 when it fails. For example, a refreshTime of "abc"
                    // would otherwise become 0 rather than 30.
                    int tempRefreshTime = 30;
                    int tempProfitRefreshTime = 5;
                    int tempQuoteRefreshTime = 1000;

                    if (!int.TryParse(futuresGoldTradeLongResponse.refreshTime, out tempRefreshTime))
                    {
                        tempRefreshTime = 30;
                    }
                    if (!int.TryParse(futuresGoldTradeLongResponse.positionProfitRefreshTime, out tempProfitRefreshTime))
                    {
                        tempProfitRefreshTime = 5;
                    }
                    if (!int.TryParse(GlobalValues.RenovateIntervalFromQuotas, out tempQuoteRefreshTime))
                    {
                        tempQuoteRefreshTime = 1000;
                    }
                    // QuoteRefreshTime and ProfitRefreshTime are in seconds and InitQuoteTimer
                    // multiplies them by 1000. QuoteRefreshTimeFromQuotas is already in
                    // milliseconds.
                    FuturesGoldValues.QuoteRefreshTime = tempRefreshTime;
                    FuturesGoldValues.ProfitRefreshTime = tempProfitRefreshTime;
                    FuturesGoldValues.QuoteRefreshTimeFromQuotas = tempQuoteRefreshTime;

                    FuturesGoldValues.MyProPage = futuresGoldTradeLongResponse.MyProPage;
                    FuturesGoldValues.MyAcctInfo = futuresGoldTradeLongResponse.MyAcctInfo;
                    FuturesGoldValues.MyAcctBalancePath = futuresGoldTradeLongResponse.MyAcctBalancePath;
                    FuturesGoldValues.MaxOrderHandsInfo = futuresGoldTradeLongResponse.MaxOrderHandsInfo;
                    FuturesGoldValues.MyRealGoldInfo = futuresGoldTradeLongResponse.MyRealGoldInfo;
                    FuturesGoldValues.MakeDefaultPath = futuresGoldTradeLongResponse.MakeDefaultPath;
                    FuturesGoldValues.comTran = futuresGoldTradeLongResponse.comTran;
                    FuturesGoldValues.ApplyLimitPath = futuresGoldTradeLongResponse.ApplyLimitPath;

                    FuturesGoldValues.messFee = futuresGoldTradeLongResponse.messFee;
                    FuturesGoldValues.FeeName = futuresGoldTradeLongResponse.FeeName;
                    FuturesGoldValues.mobilenum = futuresGoldTradeLongResponse.mobilenum;
                    FuturesGoldValues.cardNum = futuresGoldTradeLongResponse.cardNum;
                    FuturesGoldValues.goldNum = futuresGoldTradeLongResponse.goldNum;
                    FuturesGoldValues.goldACC = futuresGoldTradeLongResponse.goldACC;
                    FuturesGoldValues.acctNum = futuresGoldTradeLongResponse.acctNum;

                    FuturesGoldValues.MyResProActive = futuresGoldTradeLongResponse.MyResProActive;
                    FuturesGoldValues.MyRepealActive = futuresGoldTradeLongResponse.MyRepealActive;
                    FuturesGoldValues.QueryResPage = futuresGoldTradeLongResponse.QueryResPage;
                    FuturesGoldValues.RepealPage = futuresGoldTradeLongResponse.RepealPage;

                    FuturesGoldValues.refreshTime = futuresGoldTradeLongResponse.refreshTime;
                    FuturesGoldValues.positionProfitRefreshTime = futuresGoldTradeLongResponse.positionProfitRefreshTime;

                    FuturesGoldValues.isOwe = futuresGoldTradeLongResponse.isOwe;
                    FuturesGoldValues.isOweTips = futuresGoldTradeLongResponse.isOweTips;

                    FuturesGoldValues.FuturesGoldDefaultType = futuresGoldTradeLongResponse.FuturesGoldDefaultType;
                    FuturesGoldValues.JGPage = futuresGoldTradeLongResponse.JGPage;
                    FuturesGoldValues.ApplyLimitPath = futuresGoldTradeLongResponse.ApplyLimitPath;
                    FuturesGoldValues.MyFutureGoldPage = futuresGoldTradeLongResponse.MyFutureGoldPage;

                    FuturesGoldValues.ChangeLimitTips = futuresGoldTradeLongResponse.ChangeLimitTips;

                    FuturesGoldValues.isShowProtocolExpiredTips = futuresGoldTradeLongResponse.isShowProtocolExpiredTips;
                    FuturesGoldValues.ProtocolExpiredTips = futuresGoldTradeLongResponse.ProtocolExpiredTips;
                    FuturesGoldValues.isShowRiskExpiredTips = futuresGoldTradeLongResponse.isShowRiskExpiredTips;
                    FuturesGoldValues.RiskExpiredTips = futuresGoldTradeLongResponse.RiskExpiredTips;

                    // If any of these eleven paths is empty, setup fails. The values have already
                    // been written to FuturesGoldValues at that point.
                    if (string.IsNullOrEmpty(FuturesGoldValues.MyProPage) || string.IsNullOrEmpty(FuturesGoldValues.MyAcctInfo)
                        || string.IsNullOrEmpty(FuturesGoldValues.MyAcctBalancePath) || string.IsNullOrEmpty(FuturesGoldValues.MyRealGoldInfo)
                        || string.IsNullOrEmpty(FuturesGoldValues.MakeDefaultPath) || string.IsNullOrEmpty(FuturesGoldValues.comTran)
                        || string.IsNullOrEmpty(FuturesGoldValues.ApplyLimitPath) || string.IsNullOrEmpty(FuturesGoldValues.QueryResPage)
                        || string.IsNullOrEmpty(FuturesGoldValues.RepealPage) || string.IsNullOrEmpty(FuturesGoldValues.JGPage)
                        || string.IsNullOrEmpty(FuturesGoldValues.MyFutureGoldPage))
                    {
                        return false;//初始化异常返回
                    }

                    if (FuturesGoldValues.isOwe == "1")
                    {
                        // BeginInvoke at Background priority queues the arrears message on the UI
                        // thread and does not wait for it. Setup carries on and can still return
                        // true while the message is pending.
                        Application.Current.Dispatcher.BeginInvoke(
                            new Action(delegate
                            {
                                CTSMessageBox.Show(FuturesGoldValues.isOweTips);
                            }),
                            DispatcherPriority.Background);
                    }

                    #region 获取交易支持的产品
                    // When ProductIcoll is null, the product list from an earlier run is kept. The
                    // check below then tests that older list.
                    if (futuresGoldTradeLongResponse.ProductIcoll != null)
                    {
                         FuturesGoldValues.FuturesGoldTradeProducts = new List<FuturesGoldTradeProduct>(futuresGoldTradeLongResponse.ProductIcoll);
                    }
                    if (FuturesGoldValues.FuturesGoldTradeProducts == null || FuturesGoldValues.FuturesGoldTradeProducts.Count == 0)
                    {
                        return false;//初始化异常返回
                    }
                    // The product codes are joined with "|"; for example codes "A" and "B" give
                    // "A|B". Quote_Register and FuturesGoldQuoteRequestFromQuotas both receive
                    // this string. If the list is empty, m_RegProductList keeps its previous
                    // value.
                    List<string> tempRegList = new List<string>();
                    foreach (var item in FuturesGoldValues.FuturesGoldTradeProducts)
                    {
                        tempRegList.Add(item.prodcode);
                    }
                    if (tempRegList.Count > 0)
                    {
                        m_RegProductList = string.Join("|", tempRegList.ToArray());
                    }
                    #endregion

                    #region 初始化交易页面选择器及相关信息
                    //加载动态信息                    
                    this.StayTrade_SMSFee = FuturesGoldValues.messFee;
                    this.StayTrade_SMSFeeName = FuturesGoldValues.FeeName + "：";
                    this.StayTrade_MobileNo = FuturesGoldValues.mobilenum;

                    // The six order-type labels are rebuilt on every successful setup, in a fixed
                    // order.
                    this.OrderType = new List<string>();
                    this.OrderType.Add("普通");
                    this.OrderType.Add("限价FAK");
                    this.OrderType.Add("限价FOK");
                    this.OrderType.Add("市价FAK");
                    this.OrderType.Add("市价FOK");
                    this.OrderType.Add("市价剩余转限价");

                    #endregion
                    return true;
                }
                else if (futuresGoldTradeLongResponse.TradeFlag == "2")//跳转跳页面
                {
                    // The redirect path returns true without loading any settings or products.
                    // Callers therefore treat it as a successful setup.
                    this.OpenBrowseUrl = futuresGoldTradeLongResponse.ActionPage;
                    this.IsShowBrowser = true;    
                    return true;
                }
                else
                {
                    WriteRuntimeLog("调用方法[InitFuturesGoldInfo]异常。futuresGoldTradeLongResponse返回TradeFlag不为0。");
                }
            }
            // This is reached for a null response and for any TradeFlag other than "0" or "2".
            return false;
        }

        /// <summary>
        /// 初始化行情定时器
        /// </summary>
        private void InitQuoteData()
        {
            // Quotes are registered only when they come from the quote server and the product list
            // is not empty. An empty MarketType falls back to "G4".
            if (GlobalValues.TransQuoteDataGetType && !string.IsNullOrEmpty(m_RegProductList))//判断本地产品代码列表是否为空
            {
                    int result = CustomerTradingSystem.Common.ViewModels.NativeMethods.Quote_Register(GlobalValues.MarketType == "" ? "G4" : GlobalValues.MarketType, m_RegProductList, "", "");
                    // A result of 0 marks the subscription as active. A result of 1 is logged and
                    // returns before any fetch or timer start. Any other value falls through with
                    // m_IsRegQuote unchanged.
                    if (result == 0)//订阅行情数据成功
                    {
                        this.m_IsRegQuote = true;
                    }
                    else if (result == 1)
                    {
                        WriteRuntimeLog("调用方法[InitQuoteData]异常。NativeMethods.Quote_Register返回值为1，订阅行情数据失败。");
                        return;
                    }
            }
            // One fetch runs synchronously here. The timers are started only if that fetch leaves
            // Quotes non-empty.
            GetQuoteData();

            // If the first fetch yields no quotes, the quote area is hidden and no timers start,
            // so no further polling happens.
            if (Quotes.Count == 0)
            {
                this.IsShowQuote = Visibility.Collapsed;
            }
            else
            {
                if (Quotes.Count > 0)
                {
                    this.IsShowQuote = Visibility.Visible;
                    InitQuoteTimer();
                }
            }
        }

        /// <summary>
        /// 获取行情数据
        /// </summary>
        private void GetQuoteData()
        {
            FuturesGoldQuoteResponse futuresGoldQuoteResponse = null;
            // The branch matches InitQuoteData's choice. Quotes come either directly from the
            // service or from the quote server using the registered product string.
            if (!GlobalValues.TransQuoteDataGetType)//客户端直接获取行情（不是从行情服务端获取）
            {
                futuresGoldQuoteResponse = FuturesGoldRequest.FuturesGoldQuoteRequest();
            }
            else//从行情服务端获取行情数据
            {
                futuresGoldQuoteResponse = FuturesGoldRequest.FuturesGoldQuoteRequestFromQuotas(m_RegProductList, 0);
            }
            // Failures are only logged. The existing Quotes and QuotesForPic keep their previous
            // values.
            if (futuresGoldQuoteResponse == null)//调用asmx接口报错
            {
                WriteRuntimeLog("调用方法[GetQuoteData]异常。futuresGoldQuoteResponse为null，超时或网络异常。");
            }
            else if (futuresGoldQuoteResponse.TradeFlag == "0")//正常返回
            {
                if (futuresGoldQuoteResponse.ProductIcoll != null)
                {
                    // The returned quotes are copied. Each quote matching a trade product gets
                    // that product's name, an amount tip and CurrentProduct; for example,
                    // singleLow 1 and singleHigh 100 give "最低1手，最高100手". Unmatched quotes are
                    // dropped, but only when the product list is not null. If it is null, every
                    // quote is kept unchanged.
                    List<Quote> tempNewCat1QuoteList = new List<Quote>(futuresGoldQuoteResponse.ProductIcoll);//返回的行情
                    List<Quote> tempNewCat2QuoteList = new List<Quote>();//不在交易产品中的行情
                    bool itemIsExite = false;
                    foreach (var newItem in tempNewCat1QuoteList)//按交易产品补充产品名称和手数提示
                    {
                        itemIsExite = false;
                        if (FuturesGoldValues.FuturesGoldTradeProducts != null)
                        {
                            foreach (var item in FuturesGoldValues.FuturesGoldTradeProducts)
                            {
                                if (item.prodcode == newItem.prodcode)
                                {
                                    newItem.instname = item.prodName;
                                    newItem.InputAmtTipMsg = "最低" + item.singleLow + "手，最高" + item.singleHigh + "手";
                                    newItem.CurrentProduct = CurrentProduct;
                                    itemIsExite = true;
                                    break;
                                }
                            }

                            if (!itemIsExite)//返回的集合并不是全部在选择器中
                            {
                                tempNewCat2QuoteList.Add(newItem);
                            }
                        }
                    }
                    // Unmatched quotes are removed only after the loop has finished, because
                    // changing a List<T> while a foreach walks it throws
                    // InvalidOperationException.
                    foreach (var item in tempNewCat2QuoteList)
                    {
                        tempNewCat1QuoteList.Remove(item);
                    }

                    // An empty Quotes means this is the first load, so both collections are
                    // filled. Later calls only update the objects already present.
                    if (Quotes.Count == 0)
                    {
                        #region 初次加载行情

                        // PicPricePosition entries are separated by "###". Each one is either a
                        // product code or "code|flag", and any flag other than "0" marks the quote
                        // as locked. For example, "A|1###B" gives A locked first, then B.
                        string[] picPricePostArrary = Regex.Split(PicPricePosition, "###", RegexOptions.IgnoreCase);
                        ObservableCollection<Quote> newQuotesTempList = new ObservableCollection<Quote>();
                        ObservableCollection<Quote> excludeNewQuotesTempList = new ObservableCollection<Quote>();
                        Quote tempQuoteItem;
                        foreach (string item in picPricePostArrary)
                        {
                            tempQuoteItem = null;

                            foreach (Quote item2 in tempNewCat1QuoteList)
                            {
                                // For a "code|flag" entry only the part before the pipe is
                                // compared. A plain entry must equal the product code exactly.
                                if (item.IndexOf('|') > -1)
                                {
                                    string[] picPricePostArray2 = item.Split('|');
                                    if (item2.prodcode != picPricePostArray2[0])
                                    {
                                        continue;
                                    }
                                    item2.IsLock = (picPricePostArray2[1] == "0" ? false : true);
                                    tempQuoteItem = item2;
                                    break;
                                }
                                if (item2.prodcode == item)
                                {
                                    tempQuoteItem = item2;
                                    break;
                                }
                            }
                            // The Contains check stops a quote from being added twice when its
                            // code appears more than once in PicPricePosition.
                            if (tempQuoteItem != null && !newQuotesTempList.Contains(tempQuoteItem))
                            {
                                newQuotesTempList.Add(tempQuoteItem);
                            }
                        }
                        // Quotes not named in PicPricePosition are added after the listed ones, in
                        // server order. For example, with three quotes and one listed, the other
                        // two follow it.
                        if (newQuotesTempList.Count < tempNewCat1QuoteList.Count)
                        {
                            foreach (var item in tempNewCat1QuoteList)
                            {
                                bool exiteItem = false;
                                foreach (var newQuoteItem in newQuotesTempList)
                                {
                                    if (newQuoteItem.prodcode == item.prodcode)
                                    {
                                        exiteItem = true;
                                    }
                                }
                                if (!exiteItem)
                                {
                                    excludeNewQuotesTempList.Add(item);
                                }
                            }
                            foreach (var item in excludeNewQuotesTempList)
                            {
                                newQuotesTempList.Add(item);
                            }
                        }

                        // QuotesForPic and Quotes receive the same Quote instances. The in-place
                        // updates made on refresh therefore show up in both collections.
                        foreach (var item in newQuotesTempList)
                        {
                            QuotesForPic.Add(item);//图表
                        }
                        foreach (Quote item in tempNewCat1QuoteList)//交易产品的行情
                        {
                            Quotes.Add(item);
                        }

                        #endregion
                    }
                    else
                    {
                        #region 重新获取行情数据。

                        // On refresh, existing Quote objects are updated field by field and are
                        // not replaced. A product that is not already in Quotes is ignored until
                        // the next first load.
                        foreach (var item in tempNewCat1QuoteList)
                        {
                            foreach (var quote in Quotes)
                            {
                                if (quote.prodcode == item.prodcode)
                                {
                                    quote.prodcode = item.prodcode;
                                    quote.instname = item.instname;
                                    quote.midprice = item.midprice;    //最新价
                                    quote.updownValue = item.updownValue;//涨跌额
                                    quote.updown = item.updown;    //涨跌幅
                                    quote.volume = item.volume;    //成交量
                                    quote.openprice = item.openprice;    //开盘价
                                    quote.lstclose = item.lstclose;    //昨收价
                                    quote.highprice = item.highprice;    //最高价
                                    quote.lowprice = item.lowprice;    //最低价
                                    quote.bid1 = item.bid1;    //买1价
                                    quote.bid2 = item.bid2;    //买2价
                                    quote.bid3 = item.bid3;    //买3价
                                    quote.bid4 = item.bid4;    //买4价
                                    quote.bid5 = item.bid5;    //买5价
                                    quote.bidlot1 = item.bidlot1;    //买1量
                                    quote.bidlot2 = item.bidlot2;    //买2量
                                    quote.bidlot3 = item.bidlot3;    //买3量
                                    quote.bidlot4 = item.bidlot4;    //买4量
                                    quote.bidlot5 = item.bidlot5;    //买5量
                                    quote.ask1 = item.ask1;    //卖1价
                                    quote.ask2 = item.ask2;    //卖2价
                                    quote.ask3 = item.ask3;    //卖3价
                                    quote.ask4 = item.ask4;    //卖4价
                                    quote.ask5 = item.ask5;    //卖5价
                                    quote.asklot1 = item.asklot1;    //卖1量
                                    quote.asklot2 = item.asklot2;    //卖2量
                                    quote.asklot3 = item.asklot3;    //卖3量
                                    quote.asklot4 = item.asklot4;    //卖4量
                                    quote.asklot5 = item.asklot5;    //卖5量
                                    quote.yscloseprice = item.yscloseprice;    //夜盘收盘价
                                    quote.ystotprice = item.ystotprice;    //夜盘开盘价
                                    quote.turnover = item.turnover;    //成交额
                                    quote.posi = item.posi;    //持仓量
                                    quote.AVERAGE = item.AVERAGE;    //均价
                                    quote.quotaTime = item.quotaTime;    //行情时间
                                    // The limits are overwritten only when the server sends them,
                                    // so a missing value keeps the previous limit.
                                    if (item.higlimit != null)
                                    {
                                        quote.higlimit = item.higlimit;    //交易界面上面的最高价，需要从接口中取数值
                                    }
                                    if (item.lowlimit != null)
                                    {
                                        quote.lowlimit = item.lowlimit;    //交易界面上面的最低价，需要从接口中取数值
                                    }

                                    // When PriceMode is "0", the trade form's limits follow the
                                    // quote for the selected product. OnTradeMaxAmt checks the
                                    // entered price against these limits.
                                    if (PriceMode == "0" && Trade_SelectedProduct != null)
                                    {
                                        if (Trade_SelectedProduct.prodcode == item.prodcode)
                                        {
                                            Trade_Higlimit = quote.higlimit;//交易界面上面的最高价，需要从接口中取数值
                                            Trade_Lowlimit = quote.lowlimit;//交易界面上面的最低价，需要从接口中取数值
                                        }
                                    }

                                    // Updating stops at the first quote with the same code.
                                    break;
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// 初始化行情定时器
        /// </summary>
        private void InitQuoteTimer()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread. GetQuoteData and the
            // profit flag are therefore set off the UI thread.
            m_QuoteTimer = new Timer();
            if (GlobalValues.TransQuoteDataGetType)//从行情端获取行情
            {
                // In quote-server mode the interval is used as milliseconds, 1000 by default.
                // Otherwise seconds are converted, so the default of 30 becomes 30000 ms.
                m_QuoteTimer.Interval = FuturesGoldValues.QuoteRefreshTimeFromQuotas;   //行情请求时间间隔为1000毫秒
            }
            else//直接从服务管理系统获取行情（此时为代理系统）
            {
                m_QuoteTimer.Interval = FuturesGoldValues.QuoteRefreshTime * 1000; //行情请求时间间隔为30秒
            }           
            m_QuoteTimer.Elapsed += new ElapsedEventHandler(m_QuoteTimer_Elapsed);
            m_QuoteTimer.Start();

            m_PositionProfitTimer = new Timer();
            // The profit interval is also in seconds; for example, the default of 5 gives 5000 ms.
            m_PositionProfitTimer.Interval = FuturesGoldValues.ProfitRefreshTime * 1000;
            m_PositionProfitTimer.Elapsed += new ElapsedEventHandler(m_PositionProfitTimer_Elapsed);
            m_PositionProfitTimer.Start();
        }


        /// <summary>
        /// 行情刷新定时器回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_QuoteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick repeats the full fetch, and because Quotes is no longer empty,
            // GetQuoteData takes its refresh branch.
            GetQuoteData();
        }

        /// <summary>
        /// 持仓盈亏定时器回调方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_PositionProfitTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The tick only raises IsDataUpdated. Whatever watches that flag does the actual
            // profit refresh.
            IsDataUpdated = true;
        }

        /// <summary>
        /// 停止用户资金账户、自选窗体中行情刷新的定时器
        /// </summary>
        public void StopQuoteTimer()
        {
            // Only the quote timer is stopped. The position-profit timer keeps raising
            // IsDataUpdated.
            if (m_QuoteTimer != null)
                m_QuoteTimer.Stop();//停止实时行情界面定时器
        }

        #endregion
    }
}
