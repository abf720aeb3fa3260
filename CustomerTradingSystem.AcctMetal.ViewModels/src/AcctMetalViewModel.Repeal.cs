/*
 * Handles the last step of cancelling an account precious-metal pending order, sets up the
 * tradable product list and its default, fetches an average price and checks whether the server
 * time falls in a product's trading hours. Each server call goes through AcctMetalRequest: a null
 * response is treated as a timeout or network failure, and a TradeFlag of "0" as success.
 * RepealResult reads the m_Repeal_CommissionId, m_Repeal_CommissionMode and m_RepealWindow fields,
 * so they must be set before it runs. InitTradeData fills TradeProducts and Trade_SelectedProduct,
 * which SetDefaultProduct and the non-RTM path of QueryAvgPrice dereference.
 */
using System;
using System.Windows;

using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.ViewModels.Services;

using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    /// <summary>
    /// 【账贵业务公共】ViewModel
    /// </summary>
    public partial class AcctMetalViewModel : ViewModelBase
    {

        #region 【撤单相关】

        /// <summary>
        ///撤单结果
        /// </summary>
        private void RepealResult()
        {
            // The commission id and mode fields must already describe the order being cancelled,
            // since they are the only inputs to the request.
            AcctMetalRepealResultResponse acctMetalRepealResultResponse = AcctMetalRequest.AcctMetalRepealResultRequest(m_Repeal_CommissionId, m_Repeal_CommissionMode);
            // On a null response the user sees the network error and the cancel window closes. Its
            // content and DataContext are cleared before Close, detaching the view and this
            // ViewModel from the window.
            if (acctMetalRepealResultResponse == null)
            {
                this.WriteRuntimeLog("调用方法[RepealResult]异常。AcctMetalRepealResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
            }
            else
            {
                // Only "0" counts as success; any other value, null included, takes the failure
                // branch.
                if (acctMetalRepealResultResponse.TradeFlag == "0")
                {
                    this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔账户贵金属挂单交易。[挂单编号:" + m_Repeal_CommissionId + "]，交易成功。");
                    this.Pro_Repeal_IsSuccess = true;
                    this.Pro_Repeal_ResultTipMsg = acctMetalRepealResultResponse.TipsMsg;
                    // Unlike the null branch, this does not check m_RepealWindow, so the window
                    // must be open here; the result view replaces its content.
                    this.m_RepealWindow.ContentPresenter.Content = this.m_AcctMetalModuleService.ShowView(ViewNames.AcctMetal_RepealResult);
                }
                else
                {
                    // IsNullOrEmpty turns a null code or message into "" for the log text.
                    this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔账户贵金属挂单交易。[挂单编号:" + m_Repeal_CommissionId + "]交易失败。\n[交易成功标志："+ acctMetalRepealResultResponse.TradeFlag+"][错误码:" + (String.IsNullOrEmpty(acctMetalRepealResultResponse.ErrorCode) ? "" : acctMetalRepealResultResponse.ErrorCode) + "][错误信息：" + (String.IsNullOrEmpty(acctMetalRepealResultResponse.ErrorMsg) ? "" : acctMetalRepealResultResponse.ErrorMsg) + "]");
                    this.Pro_Repeal_IsSuccess = false;
                    // For code "E01" and message "x" the tip is "信息代码：E01<br>提示信息：x"; a null part
                    // simply concatenates as empty.
                    this.Pro_Repeal_ResultTipMsg = "信息代码：" + acctMetalRepealResultResponse.ErrorCode + "<br>提示信息：" + acctMetalRepealResultResponse.ErrorMsg;
                    this.m_RepealWindow.ContentPresenter.Content = this.m_AcctMetalModuleService.ShowView(ViewNames.AcctMetal_RepealResult);
                    // The runtime log is written after the result view is shown, so the user sees
                    // the failure first.
                    this.WriteRuntimeLog("调用方法[RepealResult]异常。AcctMetalRepealResultResponse返回TradeFlag不为0。");
                }
            }
        }

        #endregion

        #region 【贵金属交易相关】

        /// <summary>
        /// 交易初始化数据
        /// </summary>
        private void InitTradeData()
        {
            //交易品种
            this.TradeProducts = AcctMetalValues.AcctMetalTradeProducts;

            // With a null or empty list, the selection, position and default flag keep whatever
            // values they had before.
            if (this.TradeProducts != null && this.TradeProducts.Count > 0)
            {
                // Fallback values used when no product carries defaultFlag "1": the first product,
                // position 0, not a default.
                this.Trade_SelectedProduct = this.TradeProducts[0];
                this.DefaultProductPosition = 0;
                this.IsDefaultProduct = false;
                for (int i = 0; i < this.TradeProducts.Count; i++)
                {
                    // The first product flagged "1" wins; for flags "0","1","1" the position
                    // becomes 1 and the third is ignored.
                    if (this.TradeProducts[i].defaultFlag == "1")//如果是默认品种
                    {
                        //选中
                        this.Trade_SelectedProduct = this.TradeProducts[i];
                        this.DefaultProductPosition = i;
                        this.IsDefaultProduct = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 设为默认品种
        /// </summary>
        /// <returns></returns>
        public bool SetDefaultProduct()
        {
            // Trade_SelectedProduct and TradeProducts must be non-null; the server is told first,
            // and local flags change only after it succeeds.
            AcctMetalSetDefaultTradeResultResponse acctMetalSetDefaultTradeResultResponse = AcctMetalRequest.AcctMetalSetDefaultTradeResultRequest(this.Trade_SelectedProduct.productID);
            if (acctMetalSetDefaultTradeResultResponse == null)
            {
                this.WriteRuntimeLog("调用方法[SetDefaultProduct]异常。acctMetalAccountResponse为null，超时或网络异常。");
                // A null or non-zero response returns false and leaves every local flag and
                // position untouched.
                return false;
            }
            else
            {
                if (acctMetalSetDefaultTradeResultResponse.TradeFlag != "0")
                {
                    this.WriteRuntimeLog("调用方法[SetDefaultProduct]异常。acctMetalAccountResponse返回TradeFlag不为0。");
                    return false;
                }
                else
                {
                    // Every "1" flag in the list is cleared and the index of the entry whose
                    // productID matches the selection is recorded. With duplicate IDs the last
                    // match wins; with no match the old position stays.
                    for (int i = 0; i < this.TradeProducts.Count; i++)
                    {
                        if (this.TradeProducts[i].defaultFlag == "1")
                        {
                            this.TradeProducts[i].defaultFlag = "0";
                        }
                        if (this.TradeProducts[i].productID == this.Trade_SelectedProduct.productID)
                        {
                            this.DefaultProductPosition = i;
                        }
                    }
                    // Set after the loop, so the loop's clearing cannot undo it.
                    this.Trade_SelectedProduct.defaultFlag = "1";
                    this.IsDefaultProduct = true;
                    return true;
                }
            }
        }

        /// <summary>
        /// The argument is a tag string naming one of the four YDD product slots; it is used only
        /// when the selected stay type is "6", otherwise the single selected product is priced.
        /// </summary>
        public bool QueryAvgPrice(object selectedPruduct)
        {
            // A null stay type falls through to the single-product branch below.
            if (StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID == "6")
            {
                //当前交易类型为RTM
                string productID = string.Empty;
                if (selectedPruduct == null)
                {
                    this.WriteRuntimeLog("调用方法[AvgPrice]异常。param为null。");
                    return false;
                }
                // A non-string argument throws InvalidCastException here instead of returning
                // false.
                string selectedPurdTag = (string)selectedPruduct;
                // Each tag picks its own selected product; an unrecognised tag leaves productID
                // empty and the request is still sent with it.
                if (selectedPurdTag == "YDD1")
                {
                    productID = Trade_SelectedProductYDD1.productID;
                }
                else if (selectedPurdTag == "YDD2")
                {
                    productID = Trade_SelectedProductYDD2.productID;
                }
                else if (selectedPurdTag == "YDD3")
                {
                    productID = Trade_SelectedProductYDD3.productID;
                }
                else if (selectedPurdTag == "YDD4")
                {
                    productID = Trade_SelectedProductYDD4.productID;
                }

                // The cash sign travels with the product ID, so the price returned depends on
                // both.
                AcctMetalAvgPriceTradeResultResponse acctMetalAvgPriceResponse = AcctMetalRequest.AcctMetalAvgPriceTradeResultRequest(productID, this.Trade_CashSign);
                if (acctMetalAvgPriceResponse == null)
                {
                    this.WriteRuntimeLog("调用方法[AvgPrice]异常。acctMetalAccountResponse为null，超时或网络异常。");
                    return false;
                }
                else
                {
                    if (acctMetalAvgPriceResponse.TradeFlag != "0")
                    {
                        this.WriteRuntimeLog("调用方法[AvgPrice]异常。acctMetalAvgPriceResponse返回TradeFlag不为0。");
                        return false;
                    }
                    else
                    {
                        // The same tag picks which slot receives the price; an unrecognised tag
                        // stores nothing but still returns true below.
                        if (selectedPurdTag == "YDD1")
                        {
                            Trade_TradeAvgPriceVisibility_YDD1 = Visibility.Collapsed;
                            Trade_TradeAvgPriceYDD1 = acctMetalAvgPriceResponse.Avgprice;
                            return true;
                        }
                        else if (selectedPurdTag == "YDD2")
                        {
                            Trade_TradeAvgPriceVisibility_YDD2 = Visibility.Collapsed;
                            Trade_TradeAvgPriceYDD2 = acctMetalAvgPriceResponse.Avgprice;
                            return true;
                        }
                        else if (selectedPurdTag == "YDD3")
                        {
                            Trade_TradeAvgPriceVisibility_YDD3 = Visibility.Collapsed;
                            Trade_TradeAvgPriceYDD3 = acctMetalAvgPriceResponse.Avgprice;
                            return true;
                        }
                        else if (selectedPurdTag == "YDD4")
                        {
                            Trade_TradeAvgPriceVisibility_YDD4 = Visibility.Collapsed;
                            Trade_TradeAvgPriceYDD4 = acctMetalAvgPriceResponse.Avgprice;
                            return true;
                        }
                        return true;
                    }
                }
            }
            else
            {
                // Non-RTM path: prices the single selected product and updates only the unsuffixed
                // price fields.
                AcctMetalAvgPriceTradeResultResponse acctMetalAvgPriceResponse = AcctMetalRequest.AcctMetalAvgPriceTradeResultRequest(Trade_SelectedProduct.productID, this.Trade_CashSign);
                if (acctMetalAvgPriceResponse == null)
                {
                    this.WriteRuntimeLog("调用方法[AvgPrice]异常。acctMetalAccountResponse为null，超时或网络异常。");
                    return false;
                }
                else
                {
                    if (acctMetalAvgPriceResponse.TradeFlag != "0")
                    {
                        this.WriteRuntimeLog("调用方法[AvgPrice]异常。acctMetalAvgPriceResponse返回TradeFlag不为0。");
                        return false;
                    }
                    else
                    {
                        // The visibility property is collapsed before the price is stored,
                        // matching the YDD slots above.
                        Trade_TradeAvgPriceVisibility = Visibility.Collapsed;
                        Trade_TradeAvgPrice = acctMetalAvgPriceResponse.Avgprice;
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="tradeTime"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        public bool CheckTradeTime(string tradeTime, string flag)
        {
            // Only flag "1" updates Trade_IsTradeShow; any other flag just returns the result. An
            // empty time string always means not tradable.
            if (String.IsNullOrEmpty(tradeTime))
            {
                if (flag == "1")
                {
                    Trade_IsTradeShow = Visibility.Collapsed;
                }
                return false;
            }
            // The windows are checked only when the server date equals the trade date; on any
            // other date the method skips the check and returns true.
            if (GlobalValues.ServerTime.Date.Equals(AcctMetalValues.TradeDate))
            {
                bool enable = false;
                // Expected form is "begin-end" segments joined by '|', e.g.
                // "09:00-11:30|20:00-26:30".
                string[] times = tradeTime.Split('|');
                foreach (string time in times)
                {
                    string[] t = time.Split('-');
                    if (t.Length == 2)
                    {
                        string tBegin = t[0];
                        string tEnd = t[1];
                        // A part without ':' is logged and its segment skipped; the remaining
                        // segments are still tried.
                        if (tBegin.IndexOf(':') == -1)
                        {
                            this.WriteRuntimeLog("判断产品交易时间异常，返回的开始时间格式错误。Begin：" + tBegin);
                            continue;
                        }
                        if (tEnd.IndexOf(':') == -1)
                        {
                            this.WriteRuntimeLog("判断产品交易时间异常，返回的结束时间格式错误。End：" + tEnd);
                            continue;
                        }
                        // Only the hour before the first ':' is parsed, to spot hours of 24 or
                        // more.
                        string tB = tBegin.Substring(0, tBegin.IndexOf(':'));
                        string tE = tEnd.Substring(0, tEnd.IndexOf(':'));
                        int bHours, eHours;
                        if (!int.TryParse(tB, out bHours))
                        {
                            this.WriteRuntimeLog("判断产品交易时间异常，返回的开始时间格式错误。Begin：" + tBegin);
                            continue;
                        }
                        if (!int.TryParse(tE, out eHours))
                        {
                            this.WriteRuntimeLog("判断产品交易时间异常，返回的结束时间格式错误。End：" + tEnd);
                            continue;
                        }
                        // Hours past 24 are clamped to the trade date's last second, so
                        // "20:00-26:30" becomes 20:00 to 23:59:59 and never wraps past midnight.
                        if (bHours >= 24)
                        {
                            tBegin = "23:59:59";
                        }
                        if (eHours >= 24)
                        {
                            tEnd = "23:59:59";
                        }
                        DateTime beginTime = DateTime.MinValue;
                        DateTime endTime = DateTime.MinValue;
                        // The TryParse results are ignored; a failed parse leaves MinValue, which
                        // the next check catches.
                        DateTime.TryParse(AcctMetalValues.TradeDate.ToString("yyyy-MM-dd") + " " + tBegin, out beginTime);
                        DateTime.TryParse(AcctMetalValues.TradeDate.ToString("yyyy-MM-dd") + " " + tEnd, out endTime);
                        if (beginTime == DateTime.MinValue || endTime == DateTime.MinValue)
                        {
                            this.WriteRuntimeLog("判断产品交易时间异常，返回的开始或结束时间格式错误。Begin：" + tBegin + "，End：" + tEnd);
                            continue;
                        }
                        // Both ends are inclusive and the first matching segment stops the loop,
                        // e.g. server time 10:15 with "09:00-11:30" makes it tradable.
                        if (GlobalValues.ServerTime >= beginTime && GlobalValues.ServerTime <= endTime)
                        {
                            enable = true;
                            break;
                        }
                    }
                    else
                    {
                        // A segment with more or fewer than one '-' is logged and skipped.
                        this.WriteRuntimeLog("判断产品交易时间异常，返回的参数个数错误。时间段为:" + time + ",参数个数为：" + t.Length);
                    }
                }
                // If no segment matched, including when every segment was malformed, the product
                // is treated as closed.
                if (!enable)
                {
                    if (flag == "1")
                    {
                        Trade_IsTradeShow = Visibility.Collapsed;
                    }
                    return false;
                }
            }
            // Reached when a window matched or when the date check was skipped.
            if (flag == "1")
            {
                Trade_IsTradeShow = Visibility.Visible;
            }
            return true;
        }

        #endregion

    }
}
