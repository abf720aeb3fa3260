/*
 * Part of the account FX view model that connects WPF buttons to the trading dialogs and loads the
 * account FX session settings. Each ICommand property lazily wraps a RelayCommand around a
 * handler. The handlers step through dialogs held in m_TradeWindow, m_RepealWindow and
 * m_AccountApplyWindow: order entry, confirmation, verification code, result, repeal and account
 * apply. When a step ends, a handler detaches the window's content and closes it.
 * OnFavourableTradePrice scales the entered amount, queries the discount service and updates
 * FavourablePriceQueryStatus and the display strings. InitAcctFXInfo copies the server settings
 * into the static AcctFXValues and builds m_RegProductList, which is the only list InitQuoteData
 * registers for quotes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using System.Windows.Forms.Integration;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.ViewModels.Services;
using System.Text.RegularExpressions;
using CustomerTradingSystem.Common.Views.Views;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Automation;
using System.Windows.Interop;
using CustomerTradingSystem.Common.Views;

namespace CustomerTradingSystem.AcctFX.ViewModels.ViewModels
{
    /// <summary>
    /// AcctFXViewModel 帐户外汇视图模型
    /// </summary>
    public partial class AcctFXViewModel : ViewModelBase
    {
        #region 交易：下单窗口命令

        /// <summary>
        /// 获取可交易金额-MAX按钮响应命令
        /// </summary>
        public ICommand TradeMaxAmtCommand
        {
            get
            {
                // The command is built on first read and cached in m_TradeMaxAmtCommand, so every
                // binding gets the same instance; each command getter below follows this lazy
                // pattern.
                if (m_TradeMaxAmtCommand == null)
                {
                    // The lambda ignores the command parameter. OnTradeMaxAmt is virtual, so a
                    // derived view model decides what the MAX button does.
                    m_TradeMaxAmtCommand = new RelayCommand
                         (
                             (param) =>
                             {
                                 this.OnTradeMaxAmt();
                             }
                          );
                }

                return m_TradeMaxAmtCommand;
            }
        }

        /// <summary>
        /// 获取下单按钮自动响应命令
        /// </summary>
        public ICommand TradeCommand
        {
            get
            {
                if (m_TradeCommand == null)
                {
                    // The binding parameter is dropped here. OnTrade decides from the selected
                    // product's trade time whether the order goes ahead.
                    m_TradeCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnTrade();
                            }
                        );
                }
                return m_TradeCommand;
            }
        }

        /// <summary>
        /// 获取交易数量框中最大输入自动响应命令
        /// </summary>
        public ICommand TradeMaxAmtTextCommand
        {
            get
            {
                if (m_TradeMaxAmtTextCommand == null)
                {
                    // Runs OnTradeMaxAmtText, which copies the current maximum into the amount
                    // box.
                    m_TradeMaxAmtTextCommand = new RelayCommand
                         (
                             (param) =>
                             {
                                 this.OnTradeMaxAmtText();
                             }
                          );
                }

                return m_TradeMaxAmtTextCommand;
            }
        }

        #endregion

        #region 交易：下单确认窗口命令

        /// <summary>
        /// 获取交易确认OK按钮响应命令
        /// </summary>
        public ICommand TradeConfirm_OKCommand
        {
            get
            {
                if (m_TradeConfirm_OKCommand == null)
                {
                    // Confirm OK goes to OnTradeConfirm_OK, which stops the price-lock timer
                    // before TradeResult runs.
                    m_TradeConfirm_OKCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnTradeConfirm_OK();
                            }
                        );
                }

                return m_TradeConfirm_OKCommand;
            }
        }

        #endregion

        #region 交易：申购外汇交易提示

        /// <summary>
        /// 获取申购外汇交易提示命令
        /// </summary>
        public ICommand TradeTipCommand
        {
            get
            {
                if (m_TradeTipCommand == null)
                {
                    // The handler is spelled OntradeTip. It restores the quote shell's main window
                    // and forwards it to the product information page.
                    m_TradeTipCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OntradeTip();
                            }
                        );
                }
                return m_TradeTipCommand;
            }
        }

        #endregion

        #region 交易：下单确认取消窗口命令

        /// <summary>
        /// 获取交易确认取消按钮响应命令
        /// </summary>
        public ICommand TradeConfirm_CancelCommand
        {
            get
            {
                if (m_TradeConfirm_CancelCommand == null)
                {
                    m_TradeConfirm_CancelCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnTradeConfirm_Cancel();
                            }
                        );
                }

                return m_TradeConfirm_CancelCommand;
            }
        }

        #endregion

        #region 交易：下单操作结果窗口命令

        /// <summary>
        /// 获取交易结果窗口的结束按钮响应命令
        /// </summary>
        public ICommand TradeResult_DoneCommand
        {
            get
            {
                if (m_TradeResult_DoneCommand == null)
                {
                    m_TradeResult_DoneCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnTradeResult_Done();
                            }
                        );
                }
                return m_TradeResult_DoneCommand;
            }
        }

        #endregion

        #region 撤单操作：下单确认窗口命令

        /// <summary>
        /// 获取撤单确认OK按钮响应命令
        /// </summary>
        public ICommand RepealConfirm_OKCommand
        {
            get
            {
                if (m_RepealConfirm_OKCommand == null)
                {
                    // Repeal OK calls OnRepealConfirm_OK, which calls RepealResult without any
                    // local check.
                    m_RepealConfirm_OKCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnRepealConfirm_OK();
                            }
                        );
                }
                return m_RepealConfirm_OKCommand;
            }
        }

        #endregion

        #region 撤单操作：下单确认取消窗口命令

        /// <summary>
        /// 获取撤单确认取消按钮响应命令
        /// </summary>
        public ICommand RepealConfirm_CancelCommand
        {
            get
            {
                if (m_RepealConfirm_CancelCommand == null)
                {
                    m_RepealConfirm_CancelCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnRepealConfirm_Cancel();
                            }
                        );
                }

                return m_RepealConfirm_CancelCommand;
            }
        }

        #endregion

        #region 撤单操作：下单操作结果窗口命令

        /// <summary>
        /// 获取撤单结果窗口的结束按钮响应命令
        /// </summary>
        public ICommand RepealResult_DoneCommand
        {
            get
            {
                if (m_RepealResult_DoneCommand == null)
                {
                    m_RepealResult_DoneCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnRepealResult_Done();
                            }
                        );
                }
                return m_RepealResult_DoneCommand;
            }
        }

        #endregion

        #region 账户申请：申请窗口命令

        /// <summary>
        /// 获取账户申请-完成按钮响应命令
        /// </summary>
        public ICommand AccountApply_DoneCommand
        {
            get
            {
                if (m_AccountApply_DoneCommand == null)
                {
                    // Runs OnAccountAppay_Done, which validates the amount text before any apply
                    // request is sent.
                    m_AccountApply_DoneCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnAccountAppay_Done();
                            }
                        );
                }
                return m_AccountApply_DoneCommand;
            }
        }

        /// <summary>
        /// 获取账户申请-取消按钮响应命令
        /// </summary>
        public ICommand AccountApply_CancelCommand
        {
            get
            {
                if (m_AccountApply_CancelCommand == null)
                {
                    m_AccountApply_CancelCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnAccountAppay_Cancel();
                            }
                        );
                }
                return m_AccountApply_CancelCommand;
            }
        }

        #endregion

        #region 查询资金变更：点击更多命令

        /// <summary>
        /// 获取点击更多命令
        /// </summary>
        public ICommand ResPro_MoreCommand
        {
            get
            {
                if (m_ResPro_MoreCommand == null)
                {
                    m_ResPro_MoreCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnResPro_More();
                            }
                        );
                }
                return m_ResPro_MoreCommand;
            }
        }

        #endregion

        #region 下单验证：更换验证码按键
        /// <summary>
        /// Both validation-code commands call CreateNewValidationCode(true). This one leaves the
        /// image visibility unchanged, while RefreshValidationCodeCommand also sets it to Visible.
        /// </summary>
        public ICommand ChangeValidationCodeCommand
        {
            get
            {
                if (m_ChangeValidationCodeCommand == null)
                {
                    m_ChangeValidationCodeCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnChangeValidationCode();
                            }
                        );
                }

                return m_ChangeValidationCodeCommand;
            }
        }

        public ICommand RefreshValidationCodeCommand
        {
            get
            {
                if (m_RefreshValidationCodeCommand == null)
                {
                    m_RefreshValidationCodeCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnRefreshValidationCode();
                            }
                        );
                }
                return m_RefreshValidationCodeCommand;
            }
        }

        /// <summary>
        /// 获取交易确认OK按钮响应命令
        /// </summary>
        public ICommand TradeVerify_OKCommand
        {
            get
            {
                if (m_TradeVerify_OKCommand == null)
                {
                    // Unlike the other commands, this one passes the binding parameter on.
                    // OnTradeVerify_OK casts it to the WindowsFormsHost that holds the input
                    // control, so the view must bind that host as CommandParameter.
                    m_TradeVerify_OKCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnTradeVerify_OK(param);
                            }
                        );
                }

                return m_TradeVerify_OKCommand;
            }
        }

        /// <summary>
        /// 获取交易确认取消按钮响应命令
        /// </summary>
        public ICommand TradeVerify_CancelCommand
        {
            get
            {
                if (m_TradeVerify_CancelCommand == null)
                {
                    m_TradeVerify_CancelCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                this.OnTradeVerify_Cancel();
                            }
                        );
                }

                return m_TradeVerify_CancelCommand;
            }
        }
        #endregion

        #region 交易：下单窗口消息响应虚方法

        /// <summary>
        /// 交易：下单窗口最大金额-可交易金额响应消息
        /// </summary>
        public virtual void OnTradeMaxAmt()
        {
            // The base version only clears Trade_MaxTradeAmt to an empty string; any real query of
            // the tradable amount has to come from an override.
            this.Trade_MaxTradeAmt = "";
        }

        /// <summary>
        /// 交易:成本均价
        /// </summary>
        public void OnTradeCostPrice()
        {
            // Trade_SelectedProduct must be set before this call, because its productID is the
            // only input to the cost-price request.
            AcctFXCountPriceResponse acctFXCountPriceResponse = AcctFXRequest.AcctFXCountPriceRequest(this.Trade_SelectedProduct.productID);
            // A null response means a timeout or network failure. It is logged,
            // TipMessages.NetError is shown and nothing on screen changes.
            if (acctFXCountPriceResponse == null)
            {
                this.WriteRuntimeLog("调用方法[OnTradeCostPrice]异常。acctFXCountPriceResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // Only TradeFlag "0" updates the view. For any other flag the method returns silently
            // and keeps the previous cost price and visibility.
            if (acctFXCountPriceResponse.TradeFlag == "0")
            {
                this.Trade_CostPriceVisibility = Visibility.Collapsed;
                this.Trade_CostPrice = acctFXCountPriceResponse.costPrice;
            }
        }

        /// <summary>
        /// Copies the current maximum into the transaction amount, so the box shows whatever
        /// OnTradeMaxAmt or an override last stored (an empty string with the base version).
        /// </summary>
        public void OnTradeMaxAmtText()
        {
            this.Trade_TransAmt = this.Trade_MaxTradeAmt;
        }

        /// <summary>
        /// 交易：下单窗口：实时查询交易优惠信息
        /// </summary>
        public void OnFavourableTradePrice(object param)
        {
            // The buy/sell product (AcctFXBuySend) is sent as trader status "1" and the two-way
            // product as "2".
            string traderStatus = this.CurrentProduct == Products.AcctFXBuySend ? "1" : "2";
            // tranType is "1" when Trade_Orientation is true and "2" otherwise; it is sent as the
            // first argument of the favourable-info request.
            string tranType = this.Trade_Orientation ? "1" : "2";

            double amountCheck = 0;
            // Trade_CheckAmount validates the entered amount and returns it as a double. If the
            // check fails, no query is sent and the displayed favourable price keeps its old
            // value.
            if (!this.Trade_CheckAmount(out amountCheck, true))
            {
                return;
            }
            string tranAmt = "";
            // The amount stays an empty string only when TradeType is false and the stay type ID
            // is "6". Otherwise it becomes an integer count of the smallest unit: 100.5 with
            // Trade_ProPre 2 gives "10050".
            if (TradeType || this.StayTrade_SelectedStayType.StayTypeID != "6")
            {
                tranAmt = (amountCheck * Math.Pow(10, this.Trade_ProPre)).ToString();
            }
            AcctFXFavourableTradeInfoResponse acctFXFavourableTradeInfoResponse = AcctFXRequest.AcctFXFavourableTradeInfoRequest(tranType, this.Trade_SelectedProduct.investCurrType, this.Trade_SelectedProduct.productID, tranAmt, "", traderStatus);

            if (acctFXFavourableTradeInfoResponse != null)
            {
                // TradeFlag "0" is a usable answer. Any other flag, or a null response, clears the
                // price text and sets the status to QueryFailed.
                if (acctFXFavourableTradeInfoResponse.TradeFlag == "0")
                {
                    Trade_TransAmt_ControlIsFocus = false;

                    //优惠价
                    double favourablePrice = 0;
                    if (double.TryParse(acctFXFavourableTradeInfoResponse.DeRatePrice, out favourablePrice))
                    {
                        // DeRatePrice arrives scaled by 10^9 and is shown with Trade_CurrPre
                        // decimals. For example, "6512345678" with Trade_CurrPre 4 becomes
                        // 6.512345678, then "6.5123"; non-numeric text shows "-".
                        favourablePrice = favourablePrice / Math.Pow(10, 9);
                        // string.Format("F{0:d}", n) builds a standard numeric format string from
                        // the precision; 4 gives "F4".
                        string fdl = string.Format("F{0:d}", this.Trade_CurrPre);
                        this.RealTimeTrade_FavourableTradePrice = favourablePrice.ToString(fdl);
                    }
                    else
                    {
                        this.RealTimeTrade_FavourableTradePrice = "-";
                    }

                    // YHFlag "1" with a nonzero NumDeRate means a discount applies. The currency
                    // name is shown, the amount and its detail are computed, and the status allows
                    // a discounted order.
                    if (acctFXFavourableTradeInfoResponse.YHFlag == "1" && acctFXFavourableTradeInfoResponse.NumDeRate != "0")
                    {
                        this.Trade_FaCurrNameVisibility = Visibility.Visible;
                        //参数传整数取得人民币优惠金额显示
                        RealtimeTrade_CalculateFavourableTradeAmount(Trade_TransAmt);

                        RealtimeTrade_ShowFavourableAmountDetail(acctFXFavourableTradeInfoResponse.rg);

                        FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.CanDeRateOrder;
                    }
                    else if (acctFXFavourableTradeInfoResponse.YHFlag == "1" && acctFXFavourableTradeInfoResponse.NumDeRate == "0")
                    {
                        // YHFlag "1" with NumDeRate "0" keeps the result area visible but shows
                        // "无优惠" as the amount, and hides the detail and the currency name.
                        FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.NoDeRate;

                        this.Trade_FavourableTradePrice_Result_Visibility = Visibility.Visible;
                        Trade_FavourableTradeAmount = "无优惠";
                        this.Trade_FavourableAmountDetail_Visibility = Visibility.Collapsed;
                        this.Trade_FaCurrNameVisibility = Visibility.Collapsed;
                    }
                    else if (acctFXFavourableTradeInfoResponse.YHFlag == "0")
                    {
                        // YHFlag "0" puts "无优惠" in the price text itself. Any other YHFlag value
                        // leaves the status and display as they were.
                        FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.NoDeRate;
                        this.RealTimeTrade_FavourableTradePrice = "无优惠";
                    }
                }
                else
                {
                    RealTimeTrade_FavourableTradePrice = "";
                    FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.QueryFailed;
                }
            }
            else
            {
                RealTimeTrade_FavourableTradePrice = "";
                FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.QueryFailed;
            }
        }

        /// <summary>
        /// 交易：交易(下单)网站处理
        /// </summary>
        public virtual void OnTrade()
        {
            int spcTimeFlag;
            // If spc_time_flag is missing or not a number, TryParse leaves spcTimeFlag at 0, so
            // only CheckTradeTime can let the order through.
            int.TryParse(this.Trade_SelectedProduct.spc_time_flag, out spcTimeFlag);


            // The order proceeds when CheckTradeTime accepts the product's TradeTime or
            // spc_time_flag is 1. Otherwise the trade panel is hidden and Trade is not called.
            if (CheckTradeTime(this.Trade_SelectedProduct.TradeTime) || spcTimeFlag == 1)
            {
                Trade();
            }
            else
            {
                this.Trade_IsTradeShow = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 交易确认OK按钮消息响应
        /// </summary>
        public virtual void OnTradeConfirm_OK()
        {
            // The price-lock timer is stopped first so it cannot fire while or after TradeResult
            // handles the confirmed order.
            if (m_TradeConfirm_LockPriceTimer != null)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
            }
            TradeResult();
        }

        /// <summary>
        /// 申购外汇交易提示消息响应：转到产品信息页
        /// </summary>
        public void OntradeTip()
        {
            // The quote shell module must be registered in ModuleManager.ModuleDic under its
            // ModuleName. Its main window, if present, is restored and focused before the page
            // switch.
            IModuleService mkmodule = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
            Window w = mkmodule.GetMainWindow();
            if (w != null)
            {
                if (w.Visibility != Visibility.Visible || w.IsActive == false)
                {
                    // A hidden or inactive window is set back to Normal so that Focus can bring it
                    // forward.
                    w.WindowState = WindowState.Normal;
                }
                w.Focus();
            }
            mkmodule.ForwardToProInfoPage(@"menuFXProduct", @"menuAcctFXTrade");
        }

        /// <summary>
        /// 交易确认取消按钮消息响应
        /// </summary>
        public virtual void OnTradeConfirm_Cancel()
        {
            // Cancel only closes the trade window. Unlike the result and verify handlers, it does
            // not clear ContentPresenter.Content or DataContext first.
            if (m_TradeWindow != null)
            {
                m_TradeWindow.Close();
            }
        }

        /// <summary>
        /// 交易操作结果窗口的结束按钮命令
        /// 消息响应方法:关闭交易结果窗口
        /// </summary>
        public virtual void OnTradeResult_Done()
        {
            // Only a successful trade resets the account figures and masks the mobile number. Both
            // branches then detach the content and DataContext from the trade window and close it.
            if (this.Trade_IsSuccess == true)
            {
                if (this.TradeType == true)
                {
                    // When TradeType is true, Account_Pro and the balance strings are cleared and
                    // their areas made visible. If MyProActive is "1", the search view switches to
                    // item 2.
                    this.Account_Pro = null;
                    this.Account_Balance = "";
                    this.Account_BalanceVisibility = Visibility.Visible;

                    this.RMBAccount_GuaraBalanceForShow = "";
                    Account_GuaraBalanceShow = Visibility.Visible;
                    if (AcctFXValues.MyProActive == "1")
                    {
                        Search_ChangeItem = 2;
                    }
                }
                else
                {
                    // Requiring at least 11 characters guards the Substring calls below, which
                    // read indexes 0-2 and 7-10.
                    if (StayTrade_SMSConfirm && StayTrade_MobileNo != null && StayTrade_MobileNo.Length >= 11)
                    {
                        // Only an exact 11-digit number is kept as RealStayTrade_MobileNo; a
                        // longer string is still masked below.
                        Regex r = new Regex(@"^(\d{11})$");
                        if (r.IsMatch(StayTrade_MobileNo))
                        {
                            RealStayTrade_MobileNo = StayTrade_MobileNo;
                        }
                        string tempString = StayTrade_MobileNo;
                        string str = "****";
                        // Masking keeps the first three characters and the four starting at index
                        // 7, so "12345678901" becomes "123****8901". The result is stored in
                        // AcctFXValues.mobileNum.
                        str = tempString.Substring(0, 3) + str + tempString.Substring(7, 4);
                        AcctFX.Models.AcctFXValues.mobileNum = str;
                    }

                    // After a successful trade with TradeType false, the search view switches to
                    // item 3 when MyResProActive is "1".
                    if (AcctFXValues.MyResProActive == "1")
                    {
                        Search_ChangeItem = 3;
                    }
                }
                this.Trade_Reset = false;

                if (m_TradeWindow != null)
                {
                    // Content and DataContext are cleared before Close so the closed window no
                    // longer refers to the view or to this view model.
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
        /// 撤单操作-确认结果窗口的OK按钮消息响应方法
        /// </summary>
        public virtual void OnRepealConfirm_OK()
        {
            // The repeal confirmation's OK button hands straight to RepealResult; nothing is
            // checked here.
            RepealResult();
        }

        /// <summary>
        /// 撤单操作-确认结果窗口的取消按钮消息响应方法
        /// </summary>
        public virtual void OnRepealConfirm_Cancel()
        {
            if (m_RepealWindow != null)
            {
                m_RepealWindow.Close();
            }
        }

        /// <summary>
        /// 撤单操作结果窗口的结束按钮命令
        /// 消息响应方法:隐藏撤单结果窗口
        /// </summary>
        public virtual void OnRepealResult_Done()
        {
            // Works like OnTradeResult_Done. A successful repeal switches the search view to item
            // 3 when MyRepealActive is "1", and both outcomes detach and close the repeal window.
            if (this.Pro_Repeal_IsSuccess == true)
            {
                if (AcctFXValues.MyRepealActive == "1")
                {
                    this.Search_ChangeItem = 3;
                }

                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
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

        #region 账户申请：增加保证金

        /// <summary>
        /// 账户申请-完成按钮消息响应方法
        /// </summary>
        public virtual void OnAccountAppay_Done()
        {
            // Validation only runs while the apply window exists; with no window the button does
            // nothing.
            if (m_AccountApplyWindow != null)
            {
                string temp = this.SearchAccountApplyView_Amount;
                // The amount must pass this pattern, the decimal-places pattern, double.TryParse
                // and a positive-value check before it is sent; each failure shows a message and
                // leaves the window open.
                Regex r = new Regex(@"^(\d+)|(\d+\.\d+)$");
                if (r.IsMatch(temp) == false)
                {
                    CTSMessageBox.Show("请输入有效的数值！");
                    return;
                }

                // The pattern matches a dot followed by three digits anywhere in the text, so
                // "1.234" is rejected while "1.23" and "1.2" pass.
                r = new Regex(@"(\.\d{3})");
                if (r.IsMatch(temp) == true)
                {
                    CTSMessageBox.Show("金额不可超过两位小数！");
                    return;
                }

                double transAmount = 0;
                if (double.TryParse(temp, out transAmount) == false)
                {
                    CTSMessageBox.Show("请输入有效的数值！");
                    return;
                }

                double result = double.Parse(temp);
                // Zero and negative amounts get the same message as non-numeric input.
                if (result <= 0)
                {
                    CTSMessageBox.Show("请输入有效的数值！");
                    return;
                }
                // The amount becomes a whole number of hundredths: "12.34" gives "1234". The "0"
                // format rounds away any binary remainder of the multiplication.
                string amountString = (transAmount * 100).ToString("0");

                // The apply window is detached and closed before DoFXAccountApply runs, so the
                // request is made after the dialog is gone.
                m_AccountApplyWindow.ContentPresenter.Content = null;
                m_AccountApplyWindow.DataContext = null;
                m_AccountApplyWindow.Close();

                //新申请
                DoFXAccountApply(this.SearchAccountApplyView_CurrencyType, amountString);
            }
        }

        /// <summary>
        /// 账户申请-取消按钮消息响应方法
        /// </summary>
        public virtual void OnAccountAppay_Cancel()
        {
            //执行取消任务
            if (m_AccountApplyWindow != null)
            {
                // Cancel uses the same teardown as the result handlers: content and DataContext
                // are cleared, then the window closes.
                m_AccountApplyWindow.ContentPresenter.Content = null;
                m_AccountApplyWindow.DataContext = null;
                m_AccountApplyWindow.Close();
            }
        }

        #endregion

        /// <summary>
        /// 查询资金变更：点击更多消息响应
        /// </summary>
        public virtual void OnResPro_More()
        {
            string _ResPro_MorePage = this.ResPro_MorePage;
            // The page held in ResPro_MorePage is opened through m_TransShellModuleService, with
            // true as the second argument.
            m_TransShellModuleService.OpenPoductMenuPage(_ResPro_MorePage, true);
        }
       
        public void OnChangeValidationCode()
        {
            CreateNewValidationCode(true);
        }

        public void OnRefreshValidationCode()
        {
            // Refreshing also makes the validation-code image visible, which the change command
            // leaves unchanged.
            CreateNewValidationCode(true);
            ValidationCodeImageVisiblity = Visibility.Visible;
        }

        public void OnTradeVerify_OK(Object param)
        {
            // param must be the WindowsFormsHost whose Child is the input control; any other type
            // makes the cast throw InvalidCastException. The host and the control are kept in
            // ctrVCodeHost and ctrVCode.
            ctrVCodeHost = (WindowsFormsHost)param;
            ctrVCode = (AxINPUTCONTROLLib.AxAxInputControl)((WindowsFormsHost)param).Child;

            int iCount = ctrVCode.getLength();
            // Input shorter than 4 characters, or rejected by isValid, shows a message, keeps the
            // window open and returns focus to the control for another try.
            if (iCount < 4 || ctrVCode.isValid() == 0)
            {
                CTSMessageBox.Show("输入的验证码不合法，请重新输入！");
                ctrVCode.Focus();
                return;
            }
            // After the code is accepted, the refresh timer is stopped and the window closed, and
            // Trade_VerifyInputOK is set true to record the accepted input.
            this.StopRefreshValidateCodeTimer();
            if (m_TradeWindow != null)
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                m_TradeWindow.Close();
            }
            this.Trade_VerifyInputOK = true;
        }

        public void OnTradeVerify_Cancel()
        {
            // Cancel also stops the refresh timer and closes the window, but sets
            // Trade_VerifyInputOK false.
            this.StopRefreshValidateCodeTimer();

            if (m_TradeWindow != null)
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                m_TradeWindow.Close();
            }
            this.Trade_VerifyInputOK = false;
        }
        #endregion
        #region 帐户外汇：初始化，事件，方法

        /// <summary>
        /// 立即交易：初始化帐户外汇份额信息
        /// </summary>
        /// <returns>false：初始化帐户外汇份额信息失败</returns>
        private bool InitAcctFXInfo()
        {
            // Simulation-game mode uses its own request; both requests return the same response
            // type and go through the same handling.
            bool isSimGame = GlobalValues.IsSimulationGame;
            AcctFXTradeLongResponse acctFXTradeLongResponse = isSimGame ? AcctFXRequest.AcctFXTradeLongRequestForSimGame() : AcctFXRequest.AcctFXTradeLongRequest();
            // A null response means a timeout or network error: it is logged, NetError is shown
            // and false is returned.
            if (acctFXTradeLongResponse == null)
            {
                this.WriteRuntimeLog("调用方法[InitAcctFXInfo]异常。acctFXTradeLongResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return false;
            }
            else if (acctFXTradeLongResponse.TradeFlag == "0")
            {
                #region 报价刷新时间

                int refreshTime = 0;
                // A missing or non-numeric refreshTime falls back to 30 before it is stored in
                // AcctFXValues.QuoteRefreshTime.
                if (!int.TryParse(acctFXTradeLongResponse.refreshTime, out refreshTime))
                {
                    refreshTime = 30;
                }
                AcctFXValues.QuoteRefreshTime = refreshTime;
                #endregion

                #region 行情页刷新间隔

                int renovateIntervalFromQuotas = 0;
                // A non-numeric global quote interval falls back to 1000.
                if (!int.TryParse(GlobalValues.RenovateIntervalFromQuotas, out renovateIntervalFromQuotas))
                {
                    renovateIntervalFromQuotas = 1000;
                }
                AcctFXValues.QuoteRefreshTimeFromQuotas = renovateIntervalFromQuotas;
                #endregion

                #region 交易日期

                DateTime tempTradeDate;
                // An unparseable trade date becomes DateTime.MinValue instead of failing the load.
                if (!DateTime.TryParse(acctFXTradeLongResponse.TradeDate, out tempTradeDate))
                {
                    tempTradeDate = DateTime.MinValue;
                }
                AcctFXValues.TradeDate = tempTradeDate;

                #endregion

                #region 查询限制

                // An empty QueryLimitSwitch becomes "0", and "2" restores the last saved value.
                // Any other value is left-padded to three characters ("1" becomes "001") and saved
                // for a later "2".
                if (string.IsNullOrEmpty(acctFXTradeLongResponse.QueryLimitSwitch))
                {
                    AcctFXValues.QueryLimitSwitch = "0";
                }
                else if (acctFXTradeLongResponse.QueryLimitSwitch == "2")
                {
                    AcctFXValues.QueryLimitSwitch = AcctFXValues.QueryLimitSwitchSave;
                }
                else
                {
                    AcctFXValues.QueryLimitSwitch = acctFXTradeLongResponse.QueryLimitSwitch.PadLeft(3, '0');
                    AcctFXValues.QueryLimitSwitchSave = AcctFXValues.QueryLimitSwitch;
                }
                AcctFXValues.QueryLimitPage = acctFXTradeLongResponse.QueryLimitPage;

                #endregion

                AcctFXValues.MyProPage = acctFXTradeLongResponse.MyProPage;
                AcctFXValues.MyAcctInfo = acctFXTradeLongResponse.MyAcctInfo;
                AcctFXValues.CountPricePath = acctFXTradeLongResponse.CountPricePath;
                AcctFXValues.MakeDefaultPath = acctFXTradeLongResponse.MakeDefaultPath;
                AcctFXValues.immTran = acctFXTradeLongResponse.immTran;
                AcctFXValues.comTran = acctFXTradeLongResponse.comTran;
                AcctFXValues.acctFxSMSfeeAmount = acctFXTradeLongResponse.acctFxSMSfeeAmount;
                LogHelper.WriteTradeLog("==========================帐户外汇短信手续费：" + AcctFXValues.acctFxSMSfeeAmount + "==============================");
                AcctFXValues.FeeName = acctFXTradeLongResponse.FeeName;
                AcctFXValues.mobileNum = acctFXTradeLongResponse.mobileNum;
                AcctFXValues.AcctFxCardAcctNo = acctFXTradeLongResponse.AcctFxCardAcctNo;
                AcctFXValues.AcctFxAcctNo = acctFXTradeLongResponse.AcctFxAcctNo;
                AcctFXValues.AcctFxOpenDate = acctFXTradeLongResponse.AcctFxOpenDate;
                AcctFXValues.isAcctFxBlacklist = acctFXTradeLongResponse.isAcctFxBlacklist;
                AcctFXValues.MyProActive = acctFXTradeLongResponse.MyProActive;
                AcctFXValues.MyResProActive = acctFXTradeLongResponse.MyResProActive;
                AcctFXValues.MyRepealActive = acctFXTradeLongResponse.MyRepealActive;
                AcctFXValues.QueryResPage = acctFXTradeLongResponse.QueryResPage;
                AcctFXValues.RepealPage = acctFXTradeLongResponse.RepealPage;
                AcctFXValues.acctFXTradeTimeErrorMsg = acctFXTradeLongResponse.acctFXTradeTimeErrorMsg;
                AcctFXValues.AcctFXUnit = acctFXTradeLongResponse.AcctFXUnit;
                AcctFXValues.ComAllType = acctFXTradeLongResponse.ComAllType;
                AcctFXValues.AllEntrustTime = acctFXTradeLongResponse.AllEntrustTime;
                AcctFXValues.OpenAcctFlag = acctFXTradeLongResponse.OpenAcctFlag;
                AcctFXValues.OpenAcctFlagPath = acctFXTradeLongResponse.OpenAcctFlagPath;
                AcctFXValues.OpenAcctFlagTips = acctFXTradeLongResponse.OpenAcctFlagTips;
                AcctFXValues.AcctFxMarginAcctNum = acctFXTradeLongResponse.AcctFxMarginNo;
                AcctFXValues.MyAcctInfoDw = acctFXTradeLongResponse.MyAcctInfoDw;
                AcctFXValues.fmtaComInfo_match_trade = acctFXTradeLongResponse.fmtaComInfo_match_trade;
                AcctFXValues.FundsApplyPage = acctFXTradeLongResponse.FundsApplyPage;
                AcctFXValues.RiskTestPage = acctFXTradeLongResponse.RiskTestPage;

                // GlobalValues.isAreaDeRate is reset on every load. It becomes true only outside
                // the simulation interface, and only when the area discount flag is "1".
                GlobalValues.isAreaDeRate = false;

                // In the simulation interface, FavourablePriceQueryStatus and the discount values
                // are left untouched.
                if (!GlobalValues.IsSimulationInterface)
                {
                    // If the server sends an empty isAreaDeRate, the values already in
                    // AcctFXValues from an earlier load are kept and tested.
                    if (!string.IsNullOrEmpty(acctFXTradeLongResponse.isAreaDeRate))
                    {
                        AcctFXValues.qurryDeRate = acctFXTradeLongResponse.qurryDeRate;
                        AcctFXValues.isAreaDeRate = acctFXTradeLongResponse.isAreaDeRate;
                    }

                    if (AcctFXValues.isAreaDeRate == "1")
                    {
                        FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.HaveDeRateQueryed;

                        GlobalValues.isAreaDeRate = true;
                    }
                    else
                    {
                        FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.None;
                    }
                }

                // If any of these ten settings is empty, the load fails before the commission
                // types and entrust times are parsed.
                if (string.IsNullOrEmpty(AcctFXValues.MyProPage) || string.IsNullOrEmpty(AcctFXValues.MyAcctInfo)
                    || string.IsNullOrEmpty(AcctFXValues.CountPricePath) || string.IsNullOrEmpty(AcctFXValues.MakeDefaultPath)
                    || string.IsNullOrEmpty(AcctFXValues.immTran) || string.IsNullOrEmpty(AcctFXValues.comTran)
                    || string.IsNullOrEmpty(AcctFXValues.QueryResPage) || string.IsNullOrEmpty(AcctFXValues.RepealPage)
                    || string.IsNullOrEmpty(AcctFXValues.ComAllType) || string.IsNullOrEmpty(AcctFXValues.AllEntrustTime))
                {
                    return false;
                }


                InitComAllType(AcctFXValues.ComAllType);
                InitAllEntrustTime(AcctFXValues.AllEntrustTime);

                // A null product or commission-type list keeps the list AcctFXValues already held;
                // a non-null list is copied into a new List.
                if (acctFXTradeLongResponse.ProductIcoll != null)
                {
                    AcctFXValues.AcctFXTradeProducts = new List<AcctFXTradeProduct>(acctFXTradeLongResponse.ProductIcoll);
                }
                if (acctFXTradeLongResponse.ComTypeIcoll != null)
                {
                    AcctFXValues.AcctFXComTypeIcoll = new List<ComTypeIcoll>(acctFXTradeLongResponse.ComTypeIcoll);
                }

                // Without any products the load still fails, even though the settings above were
                // already stored.
                if (AcctFXValues.AcctFXTradeProducts == null || AcctFXValues.AcctFXTradeProducts.Count == 0)
                {
                    return false;
                }
                List<string> temp = new List<string>();
                foreach (var p in AcctFXValues.AcctFXTradeProducts)
                {
                    temp.Add(p.productID);
                }
                if (temp.Count > 0)
                {
                    // Product IDs are joined with "|" (for example "P1|P2"); InitQuoteData
                    // registers this string with the quote feed.
                    this.m_RegProductList = string.Join("|", temp.ToArray());
                }

                this.AcctFXUnit = AcctFXValues.AcctFXUnit;
                AcctFXTradeTimeErrorMsg = AcctFXValues.acctFXTradeTimeErrorMsg;

                #region 划款模块页面赋值
                // The stay-trade page takes the SMS fee, the fee name with a full-width colon
                // appended, and the mobile number from the stored values.
                StayTrade_SMSFee = AcctFXValues.acctFxSMSfeeAmount;
                StayTrade_SMSFeeName = AcctFXValues.FeeName + "：";
                StayTrade_MobileNo = AcctFXValues.mobileNum;
                #endregion

                return true;
            }
            else if (acctFXTradeLongResponse.TradeFlag == "2")
            {
                // TradeFlag "2" sends the user to the response's ActionPage in the browser. The
                // method returns true even though no settings or products were loaded.
                OpenBrowseUrl = acctFXTradeLongResponse.ActionPage;
                IsShowBrowser = true;
                return true;
            }

            // Any TradeFlag other than "0" or "2" is logged and the load fails.
            this.WriteRuntimeLog("调用方法[InitAcctFXInfo]异常。acctFXTradeLongResponse返回TradeFlag不为0。");
            return false;
        }

        /// <summary>
        /// 初始化行情刷新数据
        /// </summary>
        private void InitQuoteData()
        {
            //行情页传值
            if (GlobalValues.TransQuoteDataGetType && !string.IsNullOrEmpty(m_RegProductList))
            {
                // Registration only happens when TransQuoteDataGetType is set and m_RegProductList
                // is filled. An empty MarketType falls back to "W1".
                int reg = NativeMethods.Quote_Register(GlobalValues.MarketType == "" ? "W1" : GlobalValues.MarketType, m_RegProductList, "", "");

                // A result of 0 sets m_IsRegQuote. A result of 1 is logged and returns before any
                // quote data is fetched. Any other value falls through to GetQuoteData.
                if (reg == 0)
                {
                    m_IsRegQuote = true;
                }
                else if (reg == 1)//行情订阅失败
                {
                    this.WriteRuntimeLog("调用方法[InitQuoteData]异常。NativeMethods.Quote_Register返回值为1，订阅行情数据失败。");
                    return;
                }
            }

            //获取行情数据
            this.GetQuoteData();
            // With no quotes the quote area is hidden and no refresh timer is started.
            if (this.Quotes.Count == 0)
            {
                IsShowQuote = Visibility.Collapsed;
            }
            else if (this.Quotes.Count > 0)
            {
                // The quote refresh timer starts only when GetQuoteData returned at least one
                // quote.
                this.IsShowQuote = Visibility.Visible;
                //当快速交易的行情页不显示时，定时刷新快速交易行情页的数据
                this.InitQuoteTimer();
            }
        }
        #endregion
    }
}
