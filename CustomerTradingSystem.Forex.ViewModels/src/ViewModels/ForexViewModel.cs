/*
 * Handles the forex trade screen's actions and its startup data. OnPreBuyPrice checks the typed
 * sell amount and scales it by the sell currency's sswr precision. It then asks the server for a
 * price quote, immediate or stay depending on TradeType, and shows the truncated buyable amount.
 * InitForexInfo loads the server's long response into the ForexValues fields and builds
 * m_RegProductList. InitQuoteData then uses both, so it should run only after InitForexInfo has
 * returned true through TradeFlag "0". The cancel and draw actions share m_TradeWindow and close
 * it the same way.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Forex.Models;
using AxINPUTCONTROLLib;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Threading;

namespace CustomerTradingSystem.Forex.ViewModels.ViewModels
{
    public partial class ForexViewModel : ViewModelBase
    {
        #region 外汇交易
        /// <summary>
        /// 取消交易
        /// </summary>
        public void OnTradeVerify_Cancel()
        {
            // The validate-code refresh timer is stopped first, so it is not left running after
            // the verification window is gone.
            StopRefreshValidateCodeTimer();
            if (m_TradeWindow != null)
            {
                // Content and DataContext are cleared before Close, so the closed window no longer
                // holds this view model or its content.
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                m_TradeWindow.Close();
            }
            // Reset even when no window was open, so the next trade starts unverified.
            Trade_VerifyInputOK = false;
        }
        public virtual void OnPreBuyPrice(object param)
        {
            ForexTradePriceResultResponse forexTradePriceResultResponse = null;
            var transAmt = Trade_TransAmt;
            // Each failed check clears the amount, puts focus back on the field and shows a
            // message. An empty or zero amount shares Trade_CheckError1, text that will not parse
            // gets Trade_CheckError2, and a negative amount gets Trade_CheckError3.
            if (string.IsNullOrEmpty(transAmt))
            {
                Trade_TransAmt = "";
                Trade_TransAmtFocus = true;
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
            }
            else
            {
                double transAmtdouble;
                if (!Double.TryParse(transAmt, out transAmtdouble))
                {
                    Trade_TransAmt = "";
                    Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError2);
                }
                else if (transAmtdouble == 0)
                {
                    Trade_TransAmt = "";
                    Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                }
                else if (transAmtdouble < 0)
                {
                    Trade_TransAmt = "";
                    Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError3);
                }
                else
                {
                    int decimalLength = 0;
                    // The precision check runs only when the sell currency's sswr parses. If it
                    // does not, TryParse leaves decimalLength at 0, and the amount below is sent
                    // unscaled.
                    if (int.TryParse(Trade_SelectedSellCurr.sswr, out decimalLength))
                    {
                        if (TradeHelper.CheckDecimal(transAmtdouble) > decimalLength)
                        {
                            Trade_TransAmt = "";
                            Trade_TransAmtFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError4 + decimalLength + "位！");
                            return;
                        }
                    }
                    // Converts the amount to an integer string in the smallest unit. With sswr "2"
                    // and an amount of 12.5, the string sent is "1250".
                    transAmt = (transAmtdouble * Math.Pow(10, decimalLength)).ToString();
                    // An immediate trade sends type "0" with an empty stay type and an empty rate.
                    // A stay trade sends type "1" with its stay type ID and a rate.
                    if (TradeType)
                    {
                        forexTradePriceResultResponse = ForexRequest.ForexTradePriceResultRequest("0", "", Trade_SelectedBuyCurr.currType, Trade_SelectedSellCurr.currType, Trade_CashSign, transAmt, "");
                    }
                    else
                    {
                        double sswrdouble;
                        // Stay types "1" and "3" share one price check. Any ID not listed here
                        // sends a rate of 0.
                        if (StayTrade_SelectedStayType.StayTypeID == "1" || StayTrade_SelectedStayType.StayTypeID == "3")
                        {
                            sswrdouble = CheckStayTransPrice_HL();
                        }
                        else if (StayTrade_SelectedStayType.StayTypeID == "2")
                        {
                            sswrdouble = CheckStayTransPrice_ZS();
                        }
                        else if (StayTrade_SelectedStayType.StayTypeID == "4")
                        {
                            sswrdouble = CheckStayTransPrice_XH1();
                        }
                        else if (StayTrade_SelectedStayType.StayTypeID == "7")
                        {
                            sswrdouble = CheckStayTransPrice_CF2();
                        }
                        else
                        {
                            sswrdouble = 0;
                        }
                        // A checker result of -1 means the price check failed, so no request is
                        // made.
                        if (sswrdouble == -1) return;
                        // The rate is sent with four implied decimals, so 6.8512 becomes "68512".
                        string sswr = (sswrdouble * Math.Pow(10, 4)).ToString();
                        forexTradePriceResultResponse = ForexRequest.ForexTradePriceResultRequest("1", StayTrade_SelectedStayType.StayTypeID, Trade_SelectedBuyCurr.currType, Trade_SelectedSellCurr.currType, Trade_CashSign, transAmt, sswr);
                    }
                    double ableBuyAmount;
                    int decimalLength2;
                    // A null response is treated as a timeout or network failure and only shows
                    // the network error. No price field is changed.
                    if (forexTradePriceResultResponse == null)
                    {
                        WriteRuntimeLog("调用方法[OnPreBuyPrice]异常。forexTradePriceResultResponse为null，超时或网络异常。");
                        CTSMessageBox.Show(TipMessages.NetError);
                    }
                    else if (forexTradePriceResultResponse.TradeFlag == "0")
                    {
                        // Thousands separators are removed before parsing, so "1,234.567" parses
                        // as 1234.567.
                        if (!string.IsNullOrEmpty(forexTradePriceResultResponse.ableBuyAmount) && Double.TryParse(forexTradePriceResultResponse.ableBuyAmount.Replace(",", string.Empty), out ableBuyAmount))
                        {
                            decimalLength2 = 2;
                            // TryParse overwrites the starting value of 2. When the buy currency
                            // is null or its sswr does not parse, the else branch reports an error
                            // and no price is shown.
                            if (Trade_SelectedBuyCurr != null && int.TryParse(Trade_SelectedBuyCurr.sswr, out decimalLength2))
                            {
                                // Cuts the amount down to the buy currency's precision. It never
                                // rounds up, so the user is not shown more than is buyable. For
                                // example, 1234.567 with sswr "2" gives floor(123456.7) / 100,
                                // which is shown as "1234.56".
                                Trade_PreBuyPrice = string.Format("{0:F" + decimalLength2 + "}", Math.Floor(ableBuyAmount * Math.Pow(10, decimalLength2)) / Math.Pow(10, decimalLength2));
                            }
                            else
                            {
                                WriteRuntimeLog("调用方法[OnPreBuyPrice]异常。买入币种精度解析出错。" + (Trade_SelectedBuyCurr == null ? "买入币种为null" : "买入币种精度" + Trade_SelectedBuyCurr.sswr));
                                CTSMessageBox.Show(ForexTipMessages.SearchPriceError);
                            }
                        }
                        else
                        {
                            WriteRuntimeLog("调用方法[OnPreBuyPrice]异常。返回ableBuyAmount为空或非数字,ableBuyAmount=" + forexTradePriceResultResponse.ableBuyAmount);
                            CTSMessageBox.Show(ForexTipMessages.SearchPriceError);
                        }
                    }
                    else
                    {
                        // Any TradeFlag other than "0" counts as a failed price query.
                        WriteRuntimeLog("调用方法[OnPreBuyPrice]异常。forexTradePriceResultResponse为TradeFlag不为0,TradeFlag=" + forexTradePriceResultResponse.TradeFlag);
                        CTSMessageBox.Show(ForexTipMessages.SearchPriceError);
                    }
                }
            }
        }
        public virtual void OnDraw()
        {
            // The browser opens only when DrawUrl is set. Otherwise the failure is only logged.
            if (!string.IsNullOrEmpty(DrawUrl))
            {
                m_TransShellModuleService.OpenWebBrowser(DrawUrl);
            }
            else
            {
                WriteRuntimeLog("调用方法[OnDraw]异常。DrawUrl为null，跳转抽奖页面失败。");
            }
            // The trade window is closed whether or not the draw page could be opened.
            if (m_TradeWindow != null)
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                m_TradeWindow.Close();
            }
        }
        public void OntradeTip()
        {
            // Looks up the QuotaShellModule by its enum name and works through that module's main
            // window.
            var chargeMoudle = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
            var tsWindow = chargeMoudle.GetMainWindow();
            if (tsWindow != null)
            {
                // A window that is hidden or not active is restored to Normal before it gets
                // focus.
                if (tsWindow.Visibility != Visibility.Visible || !tsWindow.IsActive)
                {
                    tsWindow.WindowState = WindowState.Normal;
                }
                tsWindow.Focus();
            }
            // Navigation to the forex trade product page happens even when the module has no main
            // window.
            chargeMoudle.ForwardToProInfoPage("menuFXProduct", "menuForexTrade");
        }

        #endregion

        #region 私有方法(业务功能方法)
        /// <summary>
        /// 初始化汇买信息
        /// </summary>
        /// <returns>初始化是否正确</returns>
        private bool InitForexInfo()
        {
            // Returns true in two cases: TradeFlag "0" with every required page and list present,
            // or TradeFlag "2" for the account-opening redirect. A null response shows a network
            // error and returns false.
            var forexTradeLongResponse = ForexRequest.ForexTradeLongRequest();
            if (forexTradeLongResponse == null)
            {
                WriteRuntimeLog("调用方法[InitForexInfo]异常。ForexTradeLongResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else
            {
                if (forexTradeLongResponse.TradeFlag == "0")
                {
                    // Values that cannot be parsed fall back to defaults: a quote refresh time of
                    // 30, a quota refresh interval of 1000 and TradeDate of DateTime.MinValue.
                    if (!int.TryParse(forexTradeLongResponse.refreshTime, out ForexValues.QuoteRefreshTime))
                    {
                        ForexValues.QuoteRefreshTime = 30;
                    }
                    if (!int.TryParse(GlobalValues.RenovateIntervalFromQuotas, out ForexValues.QuoteRefreshTimeFromQuotas))
                    {
                        ForexValues.QuoteRefreshTimeFromQuotas = 1000;
                    }
                    if (!DateTime.TryParse(forexTradeLongResponse.TradeDate, out ForexValues.TradeDate))
                    {
                        ForexValues.TradeDate = DateTime.MinValue;
                    }
                    ForexValues.ForexAcctNo = forexTradeLongResponse.ForeignTwoAcctNum;
                    ForexValues.ForexCard = forexTradeLongResponse.ForeignTwoCardNum;
                    ForexValues.immTran = forexTradeLongResponse.immTran;
                    ForexValues.comTran = forexTradeLongResponse.comTran;
                    ForexValues.ComUnite = forexTradeLongResponse.ComUnite;
                    ForexValues.Fee = forexTradeLongResponse.ForeignSMSfeeAmount;
                    ForexValues.FeeName = forexTradeLongResponse.FeeName;
                    ForexValues.MobileNo = forexTradeLongResponse.ForeignTwoMobilePhone;
                    ForexValues.MyAcctInfoPage = forexTradeLongResponse.MyAcctInfo;
                    ForexValues.CountPricePage = forexTradeLongResponse.CountPricePath;
                    ForexValues.MyProActive = forexTradeLongResponse.MyProActive;
                    ForexValues.MyProPage = forexTradeLongResponse.MyProPage;
                    ForexValues.MyRepealActive = forexTradeLongResponse.MyRepealActive;
                    ForexValues.MyResProActive = forexTradeLongResponse.MyResProActive;
                    ForexValues.MyResProWait = forexTradeLongResponse.MyResProWait;
                    ForexValues.OpenDate = forexTradeLongResponse.ForeignTwoAcctOpenDate;
                    ForexValues.QueryResPage = forexTradeLongResponse.QueryResPage;
                    ForexValues.RepealPage = forexTradeLongResponse.RepealPage;
                    ForexValues.ComAllType = forexTradeLongResponse.ComAllType;
                    ForexValues.investAcctStat = forexTradeLongResponse.isLoadForeignTwoAcct;
                    ForexValues.SignAgreementTips = forexTradeLongResponse.ForeignTwoTips;
                    ForexValues.SignAgreementPage = forexTradeLongResponse.ForeignOpenPath;
                    ForexValues.CashSigns = forexTradeLongResponse.CashSigns;
                    ForexValues.isFxBlackList = forexTradeLongResponse.isFxBlackList;
                    ForexValues.DefaultBuy = forexTradeLongResponse.DefaultBuy;
                    ForexValues.DefaultSell = forexTradeLongResponse.DefaultSell;
                    ForexValues.BaseCurrs = forexTradeLongResponse.BaseCurrs;
                    ForexValues.AllEntrustTime = forexTradeLongResponse.AllEntrustTime;
                    ForexValues.ForeignTipsSwitch = forexTradeLongResponse.ForeignTipsSwitch;
                    // These two setup calls run before the required-field checks, so they take
                    // effect even when the method then returns false.
                    InitComAllType(ForexValues.ComAllType);
                    InitAllEntrustTime(ForexValues.AllEntrustTime);

                    // All eight page and transaction settings must be non-empty, or initialisation
                    // fails with no message shown.
                    if (string.IsNullOrEmpty(ForexValues.MyProPage) ||
                    string.IsNullOrEmpty(ForexValues.MyAcctInfoPage) ||
                    string.IsNullOrEmpty(ForexValues.CountPricePage) ||
                    string.IsNullOrEmpty(ForexValues.immTran) ||
                    string.IsNullOrEmpty(ForexValues.comTran) ||
                    string.IsNullOrEmpty(ForexValues.QueryResPage) ||
                    string.IsNullOrEmpty(ForexValues.RepealPage) ||
                    string.IsNullOrEmpty(ForexValues.SignAgreementPage))
                    {
                        return false;
                    }
                    // Each list replaces the stored one only when the response carries it.
                    // Otherwise ForexValues keeps whatever list it already held, and the next
                    // check decides whether that is enough.
                    if (forexTradeLongResponse.CurrTypeIcoll != null)
                    {
                        ForexValues.ForexCurrTypes = new List<ForexCurrType>(forexTradeLongResponse.CurrTypeIcoll);
                    }
                    if (forexTradeLongResponse.ComTypeIcoll != null)
                    {
                        ForexValues.ForexComTypeIcoll = new List<ComTypeIcoll>(forexTradeLongResponse.ComTypeIcoll);
                    }
                    if (forexTradeLongResponse.ProIcoll != null)
                    {
                        ForexValues.ForexTradeProducts = new List<ForexTradeProduct>(forexTradeLongResponse.ProIcoll);
                    }
                    if (forexTradeLongResponse.PreferentialMsg != null)
                    {
                        AllCurrtypePreferLevels = new List<ForexPreferential>(forexTradeLongResponse.PreferentialMsg);
                    }
                    // Trading needs at least one product, at least one currency type and a base
                    // currency list.
                    if (ForexValues.ForexTradeProducts == null ||
                        ForexValues.ForexTradeProducts.Count == 0 ||
                        ForexValues.ForexCurrTypes == null ||
                        ForexValues.ForexCurrTypes.Count == 0 ||
                        string.IsNullOrEmpty(ForexValues.BaseCurrs))
                    {
                        return false;
                    }
                    // Product codes are joined with "|" in product order, for example "P1|P2|P3".
                    // InitQuoteData later registers this string for quote data.
                    List<string> procodeList = new List<string>();
                    foreach (var plist in ForexValues.ForexTradeProducts)
                    {
                        procodeList.Add(plist.procode);
                    }
                    if (procodeList.Count > 0)
                    {
                        m_RegProductList = string.Join("|", procodeList.ToArray());
                    }
                    StayTrade_SMSFee = ForexValues.Fee;
                    // A full-width colon is added so the fee name can be shown directly as a
                    // label.
                    StayTrade_SMSFeeName = ForexValues.FeeName + "：";
                    StayTrade_MobileNo = ForexValues.MobileNo;
                    // The stay-trade SMS fields are set before showFreignTips runs.
                    showFreignTips();
                    return true;
                }
                else if (forexTradeLongResponse.TradeFlag == "2") // 换汇开户跳转
                {
                    // For TradeFlag "2" the screen shows the returned ActionPage in a browser
                    // instead of trading. This still counts as a successful initialisation.
                    OpenBrowseUrl = forexTradeLongResponse.ActionPage;
                    IsShowBrowser = true;
                    return true;
                }
                else
                {
                    WriteRuntimeLog("调用方法[InitForexInfo]异常。forexTradeLongResponse返回TradeFlag不为0。");
                }
            }
            // Reached after a null response or any TradeFlag other than "0" or "2".
            return false;
        }
        /// <summary>
        /// 初始化报价相关（币种，行情）
        /// </summary>
        private void InitQuoteData()
        {
            // Copies the currency types, so this needs InitForexInfo to have filled
            // ForexValues.ForexCurrTypes first. The inserted placeholder does not change the
            // shared list.
            PreferCurrtype = new List<ForexCurrType>(ForexValues.ForexCurrTypes);
            // Placeholder entry for the selection list, with currType "-1" and a default sswr of
            // "2". It is inserted at index 0 and becomes the selected currency below.
            ForexCurrType curAll = new ForexCurrType();
            curAll.currCNName = "请选择";
            curAll.currType = "-1";
            curAll.sswr = "2";
            PreferCurrtype.Insert(0, curAll);
            // The first preference level, and its message, is selected only when any levels exist.
            if (PreferLevels != null && PreferLevels.Count > 0)
            {
                SelectedPreferLevel = PreferLevels[0];
                SelectedPreferMsg = SelectedPreferLevel.msg;
            }
            if (GlobalValues.TransQuoteDataGetType)
            {
                if (!string.IsNullOrEmpty(m_RegProductList))
                {
                    // Registers every product code for quotes. An empty MarketType is replaced by
                    // "W2".
                    int ret = NativeMethods.Quote_Register(GlobalValues.MarketType == "" ? "W2" : GlobalValues.MarketType, m_RegProductList, "", "");
                    // Return 0 marks the registration as done. Return 1 is logged and ends
                    // initialisation before any quote fetch or timer start. Any other value falls
                    // through with m_IsRegQuote left unchanged.
                    if (ret == 0)
                    {
                        m_IsRegQuote = true;
                    }
                    else if (ret == 1)
                    {
                        WriteRuntimeLog("调用方法[InitQuoteData]异常。NativeMethods.Quote_Register返回值为1，订阅行情数据失败。");
                        return;
                    }
                }
            }
            // Quotes are fetched even when registration was skipped because
            // GlobalValues.TransQuoteDataGetType is off or no product list exists.
            GetQuoteData();
            SelectedPreferCurrtype = curAll;
            PriceType = "0";
            // The refresh timer starts only when at least one quote came back. An empty first
            // fetch leaves quotes unrefreshed.
            if (Quotes.Count > 0)
            {
                InitQuoteTimer();
            }
        }
        #endregion
    }
}
