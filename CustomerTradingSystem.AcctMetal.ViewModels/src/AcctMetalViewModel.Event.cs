/*
 * Handles the outcomes of the trade, order-cancel and bar-application dialogs and the
 * favourable-price query, and updates the view model's bound properties and the shared
 * AcctMetalValues switches. Each result handler reads a success flag set elsewhere on this view
 * model. It then resets balances or picks a follow-up tab through Search_ChangeItem, and closes
 * its dialog by clearing the dialog's ContentPresenter and DataContext before Close.
 * OnFavourableTradePrice turns the entered amount into a scaled string, sends one request and maps
 * the reply's flags onto FavourablePriceQueryStatus and the display strings. OnDraw opens the draw
 * page and always closes the trade window afterwards.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.Models;
using System.Windows.Interop;


namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    public partial class AcctMetalViewModel : ViewModelBase
    {
        /// <summary>交易结果</summary>
        public virtual void OnTradeResult_Done()
        {
            // Both branches close m_TradeWindow when it exists, but only a successful trade resets
            // screen state. TradeType true takes the immediate-trade path and false takes the
            // stay-order path; Trade_Reset is cleared on success only.
            if (this.Trade_IsSuccess)
            {
                if (this.TradeType)
                {
                    // Clearing the account and both guarantee balances while keeping their fields
                    // visible leaves the display blank until fresh values are loaded.
                    this.Account_Pro = null;
                    this.Account_Balance = "";
                    this.Account_BalanceVisibility = Visibility.Visible;

                    this.RMBAccount_GuaraBalanceForShow = "";
                    this.USDAccount_GuaraBalanceForShow = "";
                    this.RMBAccount_GuaraBalanceVisibility = Visibility.Visible;
                    this.USDAccount_GuaraBalanceVisibility = Visibility.Visible;
                    // Moves to tab 2 only when the server-sent MyProActive switch equals "1";
                    // otherwise the current tab is kept.
                    if (AcctMetalValues.MyProActive == "1")
                    {
                        this.Search_ChangeItem = 2;
                    }
                }
                else
                {
                    this.RMBAccount_GuaraBalance = -1;//留待抓取新数据
                    this.USDAccount_GuaraBalance = -1;//留待抓取新数据
                    if (this.StayTrade_SMSConfirm)
                    {
                        // The length test guards the two Substring calls below, because with 11 or
                        // more characters positions 0–2 and 7–10 always exist.
                        if (this.StayTrade_MobileNo != null && this.StayTrade_MobileNo.Length >= 11)
                        {
                            Regex reg = new Regex(@"^(\d{11})$");
                            // RealStayTrade_MobileNo is taken only when the number is exactly 11
                            // digits, while the masked form below is written even when it is not.
                            if (reg.IsMatch(this.StayTrade_MobileNo))
                            {
                                this.RealStayTrade_MobileNo = this.StayTrade_MobileNo;
                            }

                            string str = this.StayTrade_MobileNo;
                            string repS = "****";
                            // Keeps the first three characters and characters 7 to 10, so
                            // "12345678901" gives "123****8901"; any characters past the eleventh
                            // are dropped.
                            repS = str.Substring(0, 3) + repS + str.Substring(7, 4);

                            AcctMetalValues.MobileNo = repS;
                        }
                    }
                    // When MyResProActive is "1", the order-type filter is set and tab 3 is shown.
                    // Stay types "1", "2" and "3" all map to filter "0", and other IDs pass
                    // through unchanged.
                    if (AcctMetalValues.MyResProActive == "1")
                    {
                        if (this.StayTrade_SelectedStayType != null)
                        {
                            if (this.StayTrade_SelectedStayType.StayTypeID == "1" || this.StayTrade_SelectedStayType.StayTypeID == "2" || this.StayTrade_SelectedStayType.StayTypeID == "3")
                            {
                                this.oderTypeSelected = "0";
                            }
                            else
                            {
                                this.oderTypeSelected = this.StayTrade_SelectedStayType.StayTypeID;
                            }

                        }
                        else
                        {
                            // Without a selected stay type, the same mapping is applied to
                            // oderTypeSelectedTemp, so "2" gives "0" and "5" stays "5".
                            if (this.oderTypeSelectedTemp == "1" || oderTypeSelectedTemp == "2" || oderTypeSelectedTemp == "3")
                            {
                                this.oderTypeSelected = "0";
                            }
                            else
                            {
                                this.oderTypeSelected = this.oderTypeSelectedTemp;
                            }
                        }
                        this.Search_ChangeItem = 3;
                    }
                }
                this.Trade_Reset = false;
                if (this.m_TradeWindow != null)
                {
                    // Content and DataContext are cleared before Close, so the closed window no
                    // longer refers to the shared view or to this view model.
                    this.m_TradeWindow.ContentPresenter.Content = null;
                    this.m_TradeWindow.DataContext = null;
                    this.m_TradeWindow.Close();
                }
            }
            else
            {
                if (this.m_TradeWindow != null)
                {
                    this.m_TradeWindow.ContentPresenter.Content = null;
                    this.m_TradeWindow.DataContext = null;
                    this.m_TradeWindow.Close();
                }
            }
        }


        /// <summary>撤单确认-确定</summary>
        public virtual void OnRepealConfirm_OK()
        {
            // The lock timer is stopped first so it no longer runs once the user has confirmed,
            // and RepealResult then carries out the cancellation.
            if (m_RepealConfirm_LockTimer != null)
            {
                m_RepealConfirm_LockTimer.Stop();
            }
            RepealResult();
        }

        /// <summary>撤单确认-取消</summary>
        public virtual void OnRepealConfirm_Cancel()
        {
            if (this.m_RepealWindow != null)
            {
                this.m_RepealWindow.Close();
            }
        }

        /// <summary>撤单结果</summary>
        public virtual void OnRepealResult_Done()
        {
            // After a successful cancellation, the guarantee balances are marked for refetch and
            // tab 3 is shown if MyRepealActive is "1". The window closes on success and on
            // failure.
            if (this.Pro_Repeal_IsSuccess)
            {
                this.RMBAccount_GuaraBalance = -1;//留待抓取新数据
                this.USDAccount_GuaraBalance = -1;//留待抓取新数据
                if (AcctMetalValues.MyRepealActive == "1")
                {
                    this.Search_ChangeItem = 3;
                }
                if (this.m_RepealWindow != null)
                {
                    this.m_RepealWindow.ContentPresenter.Content = null;
                    this.m_RepealWindow.DataContext = null;
                    this.m_RepealWindow.Close();
                }
            }
            else
            {
                if (this.m_RepealWindow != null)
                {
                    this.m_RepealWindow.ContentPresenter.Content = null;
                    this.m_RepealWindow.DataContext = null;
                    this.m_RepealWindow.Close();
                }
            }
        }

        /// <summary>金条申请-确定</summary>
        public virtual void OnAccountAppay_Done()
        {
            // Nothing happens when the application window is not open. Each failed check shows a
            // message and returns with the window still open, so the user can correct the amount.
            if (m_AccountApplyWindow != null)
            {
                string SearchAccountApplyView_Amount_str = this.SearchAccountApplyView_Amount;

                Regex reg = new Regex(@"^(\d+)|(\d+\.\d+)$");
                if (!reg.IsMatch(SearchAccountApplyView_Amount_str))
                {
                    CTSMessageBox.Show("请输入有效的数值！");
                    return;
                }

                // A dot followed by three digits means more than two decimals, so "1.005" is
                // refused while "1.05" passes.
                reg = new Regex(@"(\.\d{3})");
                if (reg.IsMatch(SearchAccountApplyView_Amount_str))
                {
                    CTSMessageBox.Show("金额不可超过两位小数！");
                    return;
                }

                double SearchAccountApplyView_Amount_double = 0;
                if (!double.TryParse(SearchAccountApplyView_Amount_str, out SearchAccountApplyView_Amount_double))
                {
                    CTSMessageBox.Show("请输入有效的数值！");
                    return;
                }

                double SearchAccountApplyView_Amount_double_C = double.Parse(SearchAccountApplyView_Amount_str);
                // Zero and negative amounts are refused even though they parse.
                if (SearchAccountApplyView_Amount_double_C <= 0)
                {
                    CTSMessageBox.Show("请输入有效的数值！");
                    return;
                }

                // Converts to hundredths as a whole-number string, so "12.34" gives "1234"; the
                // "0" format rounds away binary error such as 1233.9999….
                string Amount_str = (SearchAccountApplyView_Amount_double * 100).ToString("0");


                // The window is closed before DoMetalAccountApply runs, and the request uses the
                // currency and amount already read above.
                this.m_AccountApplyWindow.ContentPresenter.Content = null;
                this.m_AccountApplyWindow.DataContext = null;
                this.m_AccountApplyWindow.Close();

                DoMetalAccountApply(this.SearchAccountApplyView_CurrencyType, Amount_str);
            }
        }

        /// <summary>金条申请-取消</summary>
        public virtual void OnAccountAppay_Cancel()
        {
            if (this.m_AccountApplyWindow != null)
            {
                this.m_AccountApplyWindow.ContentPresenter.Content = null;
                this.m_AccountApplyWindow.DataContext = null;
                this.m_AccountApplyWindow.Close();
            }
        }

        /// <summary>更多产品</summary>
        public virtual void OnResPro_More()
        {
            this.m_TransShellModuleService.OpenPoductMenuPage(this.ResPro_MorePage, true);
        }

        /// <summary>获取默认的交易品种的参数</summary>
        public virtual void OnTradeDefaultPruduct()
        {
            if (!SetDefaultProduct())
            {
            }
        }

        /// <summary>查询均价</summary>
        public virtual void OnTradeAvgPrice(object param)
        {
            if (!QueryAvgPrice(param))
            {
            }
        }

        /// <summary>获取优惠价</summary>
        /// <param name="param"></param>
        public void OnFavourableTradePrice(object param)
        {
            string ProType = (this.CurrentProduct == Products.AcctMetalBuySend ? "1" : "2");
            string Operate_Type = (this.Trade_Orientation ? "1" : "2");

            int productPointDigit = 0;
            // If tradePre is not a number, the digit count stays 0 and the amount is sent
            // unscaled.
            int.TryParse(this.Trade_SelectedProduct.tradePre, out productPointDigit);

            double inputTransAmt = 0;
            // An amount rejected by Trade_CheckAmount ends the query with no request and no change
            // to the shown price.
            if (!Trade_CheckAmount(out inputTransAmt, false))
            {
                return;
            }

            string Trade_WT_Amt = "";
            // The amount is sent only for an immediate trade or a stay type other than "6"; type
            // "6" sends an empty amount.
            if (this.TradeType || this.StayTrade_SelectedStayType == null || !(this.StayTrade_SelectedStayType.StayTypeID == "6"))
            {
                // Scales the amount by the product's precision, so 2.5 with tradePre "2" gives
                // "250".
                Trade_WT_Amt = (inputTransAmt * Math.Pow(10, productPointDigit)).ToString();
            }

            AcctMetalFavourableTradeInfoResponse resp = AcctMetalRequest.AcctMetalFavourableTradeInfoRequest(Operate_Type, this.Trade_SelectedProduct.tradeCurr,
                this.Trade_SelectedProduct.productID, Trade_WT_Amt, this.Trade_CashSign, ProType);

            // A null reply or a TradeFlag other than "0" blanks the price and sets the status to
            // PriceError.
            if (resp != null && resp.TradeFlag == "0")
            {
                this.Trade_TransAmt_ControlIsFocus = false;//防止在点击优惠价文本框时文本框事件被触发

                double temp0;
                //当前优惠价格
                string DeRatePrices = "";
                if (double.TryParse(resp.DeRatePrice, out temp0))
                {
                    // The server price is divided by 10^9 and shown with Trade_CurrPre decimals,
                    // so "385120000000" with Trade_CurrPre 2 uses format "F2" and gives "385.12".
                    // A price that does not parse shows "-".
                    temp0 = temp0 / Math.Pow(10, 9);
                    DeRatePrices = string.Format("F{0:d}", this.Trade_CurrPre);

                    this.RealTimeTrade_FavourableTradePrice = (temp0.ToString(DeRatePrices));
                }
                else
                {
                    this.RealTimeTrade_FavourableTradePrice = "-";
                }
                // There are three outcomes. YHFlag "1" with a non-zero NumDeRate computes and
                // shows the discount; YHFlag "1" with NumDeRate "0" writes 无优惠 into the amount
                // field; YHFlag "0" writes 无优惠 as the price. Any other YHFlag leaves
                // FavourablePriceQueryStatus unchanged.
                if (resp.YHFlag == "1" && resp.NumDeRate != "0")
                {
                    this.Trade_FaCurrNameVisibility = Visibility.Visible;
                    RealtimeTrade_CalculateFavourableTradeAmount(this.Trade_TransAmt);//算优惠结果
                    RealtimeTrade_ShowFavourableAmountDetail(resp.rg);//更新优惠详细
                    this.FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.PriceReaday;
                }
                else if (resp.YHFlag == "1" && resp.NumDeRate == "0")
                {
                    this.FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.PriceNoFavourable;
                    this.Trade_FavourableTradePrice_Result_Visibility = Visibility.Visible;
                    this.Trade_FavourableTradeAmount = "无优惠";
                    this.Trade_FavourableAmountDetail_Visibility = Visibility.Collapsed;
                    this.Trade_FaCurrNameVisibility = Visibility.Collapsed;
                }
                else if (resp.YHFlag == "0")
                {
                    this.FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.PriceNoFavourable;
                    this.RealTimeTrade_FavourableTradePrice = "无优惠";
                }
            }
            else
            {
                this.RealTimeTrade_FavourableTradePrice = "";
                this.FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.PriceError;
            }
        }

        /// <summary>跳转抽奖页面</summary>
        public virtual void OnDraw()
        {
            // In small-window mode, the small window is closed and the main shell window is shown,
            // restored and passed to HandleRunningInstance before the browser opens. An empty
            // DrawUrl only writes a log entry.
            if (!string.IsNullOrEmpty(this.DrawUrl))
            {
                if (isSmallWindowMode)
                {
                    CommonViewModel.TransCloseSmallWindowBroadcast();
                    this.m_TransShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    this.m_TransShellModuleService.GetMainWindow().WindowState = WindowState.Normal;
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(this.m_TransShellModuleService.GetMainWindow()).Handle);
                }
                this.m_TransShellModuleService.OpenWebBrowser(this.DrawUrl);
            }
            else
            {
                this.WriteRuntimeLog("调用方法[OnDraw]异常。DrawUrl为null，跳转抽奖页面失败。");
            }
            // The trade window is closed whether or not the page could be opened.
            if (this.m_TradeWindow != null)
            {
                this.m_TradeWindow.ContentPresenter.Content = null;
                this.m_TradeWindow.DataContext = null;
                this.m_TradeWindow.Close();
            }
        }
    }
}
