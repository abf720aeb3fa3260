/*
 * Holds the account, holdings and pending-order parts of the account view model, turning
 * AcctOTRequest replies into bound properties. Account queries fill the usable balance, margin
 * balance and limit figures, and they open the fund-claim and transfer pages. Holdings and
 * pending-order queries turn "#"-separated text rows into a DataTable with headers and a
 * column-index map. The holdings result is cached in Account_Pro for GetProAmt and used by
 * Pro_SetTradeInfo to fill a close-position trade. Cancelling an order takes two calls:
 * ResPro_Repeal stores the order number, fetches confirmation data and opens a dialog with a
 * one-second countdown. RepealResult later confirms with that stored number and swaps the dialog
 * to the result view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.ViewModels.ViewModels
{
    public partial class AcctOTViewModel : ViewModelBase
    {
        #region 账户

        /// <summary>
        /// Copies values already stored by AcctOTTradeLongInfo.SaveToValues; nothing is requested
        /// from the server here.
        /// </summary>
        public void GetAccountData()
        {
            Account_CardAcctNo = AcctOTValues.AcctOTCardAcctNo;
            Account_AcctNo = AcctOTValues.AcctOTAcctNo;
            Account_MarginAcctNum = AcctOTValues.AcctOTMarginAcctNum;
            OpenDate = AcctOTValues.OpenDate;
        }

        /// <summary>
        /// 可用资金(tranFlag 1)；按交易产品的结算币种和账户类型取Account_Balance
        /// </summary>
        public List<AcctOTAccountBalance> GetAccount_Balance(bool isShowMessage, bool isAsync, bool isShowResult, bool isCheckTradeFlag1)
        {
            AcctOTAccountResponse acctOTAccountResponse = null;
            // With isAsync the request runs on a BackgroundWorker and the method returns null at
            // once. BackgroundWorker raises RunWorkerCompleted through the synchronization context
            // of the thread that started it, so when started from the UI thread the property
            // updates run there.
            if (isAsync)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (s, e) =>
                {
                    acctOTAccountResponse = AcctOTRequest.AcctOTAccountRequest("1", isCheckTradeFlag1, "", "");
                };
                worker.RunWorkerCompleted += (s, e) =>
                {
                    GetAccount_Balance_Handle(isShowMessage, acctOTAccountResponse, isShowResult);
                };
                worker.RunWorkerAsync();
                return null;
            }
            // In the synchronous path the handler's list is returned directly to the caller.
            acctOTAccountResponse = AcctOTRequest.AcctOTAccountRequest("1", isCheckTradeFlag1, "", "");
            return GetAccount_Balance_Handle(isShowMessage, acctOTAccountResponse, isShowResult);
        }

        /// <summary>
        /// Returns the balance list only for TradeFlag "0" with at least one item. It returns null
        /// for a null reply, any other TradeFlag or an empty list.
        /// </summary>
        private List<AcctOTAccountBalance> GetAccount_Balance_Handle(bool isShowMessage, AcctOTAccountResponse acctOTAccountResponse, bool isShowResult)
        {
            if (acctOTAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。acctOTAccountResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else if (acctOTAccountResponse.TradeFlag == "0")
            {
                List<AcctOTAccountBalance> balances = acctOTAccountResponse.Balances;
                if (isShowResult)
                {
                    Account_BalanceVisibility = Visibility.Collapsed;
                }
                if (balances != null && balances.Count > 0)
                {
                    if (Trade_SelectedProduct != null)
                    {
                        // Trade_CashSign true maps to "0" and false to "1"; the same mapping is
                        // used for every cash-sign comparison in this class.
                        string cashSign = Trade_CashSign ? "0" : "1";
                        // Cleared first so that no matching item leaves an empty balance rather
                        // than the previous product's figure.
                        Account_Balance = "";
                        foreach (AcctOTAccountBalance item in balances)
                        {
                            // The currency must equal the product's settlement currency, and for
                            // "001" the cash sign is not compared. For example, a product settling
                            // in "014" with Trade_CashSign false takes the first item with
                            // currType "014" and cashSign "1".
                            if (item.currType == Trade_SelectedProduct.settleCurrType && (item.currType == "001" || item.cashSign == cashSign))
                            {
                                Account_Balance = item.usableAmt;
                                break;
                            }
                        }
                    }
                    // The list is returned even when no product is selected; only Account_Balance
                    // depends on the selection.
                    return balances;
                }
            }
            else
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。acctOTAccountResponse返回TradeFlag不为0。");
            }
            return null;
        }

        /// <summary>
        /// 保证金余额(tranFlag 2)
        /// </summary>
        /// <param name="isShowForSearch">true：显示到账户页面(返回0)；false：返回余额</param>
        /// <param name="currType">币种；空时取交易产品的结算币种</param>
        /// <returns>-1：查询失败</returns>
        public double GetAccount_GuaraBalance(bool isShowForSearch, string currType)
        {
            // With no currency given, the selected product's settlement currency is used; if no
            // product is selected the result is -1.
            if (string.IsNullOrEmpty(currType))
            {
                if (Trade_SelectedProduct == null)
                {
                    return -1;
                }
                currType = Trade_SelectedProduct.settleCurrType;
            }
            // tranFlag "2" asks for the margin balance of that currency and the current cash sign.
            AcctOTAccountResponse acctOTAccountResponse = AcctOTRequest.AcctOTAccountRequest("2", true, currType, Trade_CashSign ? "0" : "1");
            if (acctOTAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_GuaraBalance]异常。acctOTAccountResponse为null，超时或网络异常。");
                return -1;
            }
            if (acctOTAccountResponse.TradeFlag != "0")
            {
                WriteRuntimeLog("调用方法[GetAccount_GuaraBalance]异常。acctOTAccountResponse返回TradeFlag不为0。");
                return -1;
            }
            if (isShowForSearch)
            {
                // For display, the raw balance text plus the currency name goes to the USD fields
                // when currType is "014" and to the RMB fields otherwise, and 0 is returned.
                string forShow = acctOTAccountResponse.GuaraBalance + acctOTAccountResponse.CurrName;
                if (currType == "014")
                {
                    USDAccount_GuaraBalanceVisibility = Visibility.Collapsed;
                    USDAccount_GuaraBalanceForShow = forShow;
                }
                else
                {
                    RMBAccount_GuaraBalanceVisibility = Visibility.Collapsed;
                    RMBAccount_GuaraBalanceForShow = forShow;
                }
                return 0;
            }
            double guaraBalance;
            // Thousands separators are removed before parsing, so "1,234.50" gives 1234.5. Null or
            // unparseable text returns 0, not -1.
            if (acctOTAccountResponse.GuaraBalance != null && double.TryParse(acctOTAccountResponse.GuaraBalance.Replace(",", string.Empty), out guaraBalance))
            {
                return guaraBalance;
            }
            return 0;
        }

        /// <summary>
        /// 人民币保证金比例(卖买配送查询)
        /// </summary>
        public virtual bool GetAccount_RMBproportion()
        {
            // The base returns false; a derived view model can override this.
            return false;
        }

        /// <summary>
        /// 美元保证金比例(卖买配送查询)
        /// </summary>
        public virtual bool GetAccount_USDproportion()
        {
            // Same as the RMB variant: the base returns false.
            return false;
        }

        /// <summary>
        /// 仿真资金申领
        /// </summary>
        public void DoOTAccountApply(string currType, string amount)
        {
            AcctOTAccountApplyResponse acctOTAccountApplyResponse = AcctOTRequest.AcctOTAccountApplyRequest(currType, amount);
            string title = "资金申领";
            // A null reply shows the failure message, and only a TradeFlag "0" reply reports
            // success and sets Account_BalanceChanged.
            if (acctOTAccountApplyResponse == null)
            {
                CTSMessageBox.Show(title, "资金申领失败");
            }
            else if (acctOTAccountApplyResponse.TradeFlag == "0")
            {
                CTSMessageBox.Show(title, "恭喜您申领成功！");
                Account_BalanceChanged = true;
            }
        }

        /// <summary>
        /// 资金划转
        /// </summary>
        public void AccountTransfer()
        {
            // Only forwards to the trade shell's system menu page.
            m_TransShellModuleService.OpenSystemMenuPage("menuAccountTransfer");
        }

        /// <summary>
        /// 保证金划转
        /// </summary>
        public void DepositAccountTransfer()
        {
            // Opens the margin transfer page through the trade shell's product menu.
            m_TransShellModuleService.OpenPoductMenuPage("menuAcctOTMarginTransfer", true);
        }

        /// <summary>
        /// 资金申领窗口
        /// </summary>
        public void SearchAccountApplyShowDialog()
        {
            // A new window is built each call and bound to this view model; ShowDialog below
            // blocks until it closes.
            m_AccountApplyWindow = new CTSEjectWindow();
            m_AccountApplyWindow.Title = "资金申领";
            m_AccountApplyWindow.DataContext = this;
            m_AccountApplyWindow.IsShowCloseButton = Visibility.Visible;
            // On close, the content and DataContext are cleared so the window releases the view
            // and this view model.
            m_AccountApplyWindow.CloseEvent += () =>
            {
                if (m_AccountApplyWindow != null)
                {
                    m_AccountApplyWindow.ContentPresenter.Content = null;
                    m_AccountApplyWindow.DataContext = null;
                }
            };
            m_AccountApplyWindow.ContentPresenter.Content = m_AcctOTModuleService.ShowView(ViewNames.AcctOT_SearchAccountApply);
            m_AccountApplyWindow.ShowDialog();
        }

        /// <summary>
        /// 额度查询：返回已用额度(percentageUsed)，失败返回null
        /// </summary>
        public string OnQueryLimit()
        {
            // TradeType true sends "0" and false sends "1".
            AcctOTQueryLimitResponse acctOTQueryLimitResponse = AcctOTRequest.AcctOTQueryLimitRequest(TradeType ? "0" : "1", "0");
            if (acctOTQueryLimitResponse == null)
            {
                WriteRuntimeLog("调用方法[OnQueryLimit]异常。acctOTQueryLimitResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return null;
            }
            if (acctOTQueryLimitResponse.TradeFlag == "0")
            {
                return acctOTQueryLimitResponse.percentageUsed;
            }
            WriteRuntimeLog("调用方法[OnQueryLimit]异常。acctOTQueryLimitResponse返回TradeFlag不为0。");
            return null;
        }

        #endregion

        #region 持仓

        /// <summary>
        /// 持仓查询：第一项为列头("序号|是否显示|名称#…")，其后每项一行("值#值…")
        /// </summary>
        /// <returns>[DataTable, List&lt;CustomDataHeader&gt;, AcctOTPro_ProductIcollEx]；失败时为空</returns>
        public List<object> GetProData(bool isShowMessage)
        {
            // A failed query leaves this list empty, which callers check by its count.
            List<object> list = new List<object>();
            AcctOTProResponse acctOTProResponse = AcctOTRequest.AcctOTProRequest(isShowMessage);
            if (acctOTProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetProData]异常。acctOTProResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else if (acctOTProResponse.TradeFlag == "0" || acctOTProResponse.TradeFlag == "8")
            {
                if (acctOTProResponse.TradeFlag == "8")
                {
                    Account_Pro_NoDataTips = acctOTProResponse.NoDataTips;
                }
                List<string> data = new List<string>();
                if (acctOTProResponse.ProductIcoll != null)
                {
                    foreach (AcctOTPro_ProductIcoll item in acctOTProResponse.ProductIcoll)
                    {
                        data.Add(item.Data);
                    }
                }
                List<CustomDataHeader> headerEntry;
                // Order matters: callers cast items 0, 1 and 2 to DataTable, the header list and
                // the column-index map.
                list.Add(ToDataTable(data, out headerEntry));
                list.Add(headerEntry);
                list.Add(acctOTProResponse.ProductIcollEx);
            }
            // A copy is cached in Account_Pro, an empty list on failure, for GetProAmt when it is
            // called without a fresh query.
            Account_Pro = new List<object>(list);
            return list;
        }

        /// <summary>
        /// 把"#"分隔的列头和数据行转成DataTable
        /// </summary>
        private DataTable ToDataTable(List<string> data, out List<CustomDataHeader> headerEntry)
        {
            // The first item defines the columns. Each "#" part split by "|" needs at least three
            // fields: index, show flag (an integer 0 or 1) and name. For example,
            // "0|1|Code#1|0|Id" makes a shown column Code and a hidden column Id, and parts with
            // fewer fields are skipped. A non-numeric index or flag throws from Convert.ToInt32,
            // and a repeated name throws from Columns.Add.
            DataTable dt = new DataTable();
            headerEntry = new List<CustomDataHeader>();
            for (int index = 0; index < data.Count; index++)
            {
                if (index == 0)
                {
                    foreach (string constValue in data[index].Split('#'))
                    {
                        string[] constList = constValue.Split('|');
                        if (constList.Count() >= 3)
                        {
                            dt.Columns.Add(new DataColumn(constList[2], typeof(string)));
                            headerEntry.Add(new CustomDataHeader(Convert.ToInt32(constList[0]), Convert.ToBoolean(Convert.ToInt32(constList[1])), constList[2]));
                        }
                    }
                }
                else
                {
                    // Later items fill cells by position. Values beyond the column count are
                    // dropped and missing ones stay DBNull; for example, "A#B#C" into two columns
                    // keeps A and B.
                    string[] constList = data[index].Split('#');
                    DataRow newRow = dt.NewRow();
                    for (int i = 0; i < constList.Length && i < dt.Columns.Count; i++)
                    {
                        newRow[i] = constList[i];
                    }
                    dt.Rows.Add(newRow);
                }
            }
            return dt;
        }

        /// <summary>
        /// 交易产品在当前账户类型下的持仓数量
        /// </summary>
        /// <param name="isRealTimeData">true：重新查询；false：用上次的查询结果</param>
        /// <param name="flag">0：可用数量(usedNum)；其他：剩余数量(lastNum)</param>
        /// <returns>-1：查询失败或数据格式错误</returns>
        protected double GetProAmt(bool isRealTimeData, int flag)
        {
            // A cached empty list means the last query failed, and the count check below then
            // returns -1.
            List<object> dataList = isRealTimeData ? GetProData(false) : Account_Pro;
            if (dataList == null || dataList.Count == 0 || Trade_SelectedProduct == null)
            {
                return -1;
            }
            DataTable dt = (DataTable)dataList[0];
            AcctOTPro_ProductIcollEx productIcollInfo = (AcctOTPro_ProductIcollEx)dataList[2];
            if (productIcollInfo == null)
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctOTPro_ProductIcollEx为null。");
                return -1;
            }
            int productIndex, cashSignIndex, numIndex;
            // flag 0 reads the available-amount column; any other flag reads the remaining-amount
            // column.
            string numColumn = flag == 0 ? productIcollInfo.usedNum : productIcollInfo.lastNum;
            if (!int.TryParse(productIcollInfo.productID, out productIndex) || !int.TryParse(productIcollInfo.cashSign, out cashSignIndex)
                || !int.TryParse(numColumn, out numIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctOTPro_ProductIcollEx中返回的列索引非法。");
                return -1;
            }
            string cashSign = Trade_CashSign ? "0" : "1";
            foreach (DataRow item in dt.Rows)
            {
                // Indexes are checked on every row before its values are read, so one short row
                // ends the search with -1.
                if (productIndex >= item.ItemArray.Length || cashSignIndex >= item.ItemArray.Length || numIndex >= item.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。AcctOTPro_ProductIcollEx中返回的列索引超出范围。");
                    return -1;
                }
                // The first row with the selected product and the matching cash sign decides the
                // result; no match returns 0.
                if (item[productIndex].ToString() == Trade_SelectedProduct.productID && item[cashSignIndex].ToString() == cashSign)
                {
                    double result;
                    // Commas are removed, so "1,000" gives 1000.
                    if (double.TryParse(item[numIndex].ToString().Replace(",", string.Empty), out result))
                    {
                        return result;
                    }
                    WriteRuntimeLog("调用方法[GetProAmt]异常。获取的持仓数量非法。值为：" + item[numIndex].ToString());
                    return -1;
                }
            }
            return 0;
        }

        /// <summary>
        /// 持仓“平仓”：带入产品、账户类型和可用数量，方向为平仓方向
        /// </summary>
        public void Pro_SetTradeInfo(MyPro myPro)
        {
            AcctOTTradeProduct selectedProduct = null;
            if (TradeProducts != null)
            {
                // The product is matched by productID against the tradeable list; the first match
                // is used.
                foreach (AcctOTTradeProduct item in TradeProducts)
                {
                    if (item.productID == myPro.productID)
                    {
                        selectedProduct = item;
                        break;
                    }
                }
            }
            if (selectedProduct == null)
            {
                WriteRuntimeLog("持仓中的交易品种在账户原油产品列表中没有找到。productID=" + myPro.productID);
                CTSMessageBox.Show("您选择的品种暂时无法交易。");
                return;
            }
            // Outside trading time the product is still selected, but no close-position fields are
            // filled.
            if (!CheckTradeTime(selectedProduct.tradeTime))
            {
                Trade_SelectedProduct = selectedProduct;
                return;
            }

            // Account_Pro_IsPC reads true only while the fields below are assigned and is reset
            // right after them.
            Account_Pro_IsPC = true;
            TradeType = true;
            Trade_SelectedProduct = selectedProduct;
            // 买卖配送先买后卖，平仓为卖出；卖买配送先卖后买，平仓为买入
            Trade_Orientation = CurrentProduct == Products.AcctOTSendBuy;
            Trade_CashSign = myPro.cashSign == "0";
            // A null usedNum gives an empty amount, and commas are removed, so "1,500" becomes
            // "1500".
            Trade_TransAmt = (myPro.usedNum ?? string.Empty).Replace(",", string.Empty);
            Trade_TransAmtFocus = true;
            Account_Pro_IsPC = false;
        }

        #endregion

        #region 挂单查询、撤单

        /// <summary>
        /// 挂单查询
        /// </summary>
        /// <returns>[DataTable, List&lt;CustomDataHeader&gt;, AcctOTResPro_ProductIcollEx]；失败时为空</returns>
        public List<object> GetResProData()
        {
            List<object> list = new List<object>();
            // Hidden first so a failed query does not keep the previous "more" link.
            ResPro_MoreFlag = Visibility.Collapsed;
            AcctOTResProResponse acctOTResProResponse = AcctOTRequest.AcctOTResProRequest();
            if (acctOTResProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。acctOTResProResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if (acctOTResProResponse.TradeFlag == "0" || acctOTResProResponse.TradeFlag == "8")
            {
                // TradeFlag "8" is handled as in GetProData: its tip is stored and the table is
                // still built.
                if (acctOTResProResponse.TradeFlag == "8")
                {
                    ResPro_NoDataTips = acctOTResProResponse.NoDataTips;
                }
                ResPro_MorePage = acctOTResProResponse.MorePage;
                if (acctOTResProResponse.MoreFlag == "1")
                {
                    ResPro_MoreFlag = Visibility.Visible;
                }
                List<string> data = new List<string>();
                if (acctOTResProResponse.ProductIcoll != null)
                {
                    foreach (AcctOTResPro_ProductIcoll item in acctOTResProResponse.ProductIcoll)
                    {
                        data.Add(item.Data);
                    }
                }
                List<CustomDataHeader> headerEntry;
                list.Add(ToDataTable(data, out headerEntry));
                list.Add(headerEntry);
                list.Add(acctOTResProResponse.ProductIcollEx);
            }
            return list;
        }

        /// <summary>
        /// 撤销挂单：查询撤单确认信息，打开确认窗口(带锁定倒计时)
        /// </summary>
        public void ResPro_Repeal(MyResPro myResPro)
        {
            // Stored for RepealResult, which confirms the same order later without being given it
            // again.
            m_Repeal_CommissionId = myResPro.commissionId;
            // The trade log is written before the request, so it records the attempt whatever the
            // reply.
            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔账户原油挂单交易。[挂单编号:" + myResPro.commissionId + "]");
            AcctOTRepealResponse acctOTRepealResponse = AcctOTRequest.AcctOTRepealRequest(myResPro.commissionId);
            if (acctOTRepealResponse == null)
            {
                WriteRuntimeLog("调用方法[ResPro_Repeal]异常。acctOTRepealResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if (acctOTRepealResponse.TradeFlag == "0")
            {
                Pro_Repeal_Confirm = acctOTRepealResponse.ConfirmData;
                Pro_Repeal_LockTimeTips = acctOTRepealResponse.SaleTimeTips;
                int lockTime;
                // A non-numeric SaleTime shows the error and returns before any window opens.
                if (int.TryParse(acctOTRepealResponse.SaleTime, out lockTime))
                {
                    Pro_Repeal_LockTime = lockTime;
                }
                else
                {
                    WriteRuntimeLog("调用方法[ResPro_Repeal]异常。acctOTRepealResponse返回SaleTime格式不正确。返回的SaleTime为：" + acctOTRepealResponse.SaleTime);
                    CTSMessageBox.Show(AcctOTTipMessages.ResPro_Error1);
                    return;
                }

                m_RepealWindow = new CTSEjectWindow();
                m_RepealWindow.Title = "撤销挂单";
                m_RepealWindow.DataContext = this;
                m_RepealWindow.IsShowCloseButton = Visibility.Visible;
                // Closing stops the countdown and clears the content and DataContext, so a later
                // window starts clean.
                m_RepealWindow.CloseEvent += () =>
                {
                    if (m_RepealConfirm_LockTimer != null)
                    {
                        m_RepealConfirm_LockTimer.Stop();
                    }
                    if (m_RepealWindow != null)
                    {
                        m_RepealWindow.ContentPresenter.Content = null;
                        m_RepealWindow.DataContext = null;
                    }
                };
                m_RepealWindow.ContentPresenter.Content = m_AcctOTModuleService.ShowView(ViewNames.AcctOT_RepealConfirm);
                // The countdown starts before ShowDialog because ShowDialog blocks until the
                // window closes.
                InitRepealLockTimer();
                m_RepealWindow.ShowDialog();
            }
            else
            {
                // Any other TradeFlag is written to the trade log with its flag, error code and
                // message.
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔账户原油挂单交易。[挂单编号:" + myResPro.commissionId + "]，交易失败。\n[交易成功标志：" + acctOTRepealResponse.TradeFlag + "][错误码:" + acctOTRepealResponse.ErrorCode + "][错误信息：" + acctOTRepealResponse.ErrorMsg + "]");
            }
        }

        private void InitRepealLockTimer()
        {
            // For example, a lock time of 30 shows "00:30", and each tick takes one second off.
            m_RepealConfirm_LockTimeRemain = Pro_Repeal_LockTime;
            Pro_Repeal_LockTimeRemain = "00:" + m_RepealConfirm_LockTimeRemain.ToString("D2");
            // The timer and its Elapsed handler are created once and reused by later repeal
            // windows, so the handler is attached only once.
            if (m_RepealConfirm_LockTimer == null)
            {
                m_RepealConfirm_LockTimer = new System.Timers.Timer();
                m_RepealConfirm_LockTimer.Interval = 1000;
                m_RepealConfirm_LockTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_RepealConfirm_LockTimer_Elapsed);
            }
            m_RepealConfirm_LockTimer.Start();
        }

        private void m_RepealConfirm_LockTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the message box and
            // the window close are posted to the UI dispatcher. At 0 the timer stops, the lock tip
            // is shown and the window closes.
            m_RepealConfirm_LockTimeRemain--;
            Pro_Repeal_LockTimeRemain = "00:" + m_RepealConfirm_LockTimeRemain.ToString("D2");
            if (m_RepealConfirm_LockTimeRemain == 0)
            {
                m_RepealConfirm_LockTimer.Stop();
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CTSMessageBox.Show(Pro_Repeal_LockTimeTips);
                    if (m_RepealWindow != null)
                    {
                        m_RepealWindow.ContentPresenter.Content = null;
                        m_RepealWindow.DataContext = null;
                        m_RepealWindow.Close();
                    }
                }));
            }
        }

        /// <summary>
        /// 确认撤单并显示结果
        /// </summary>
        private void RepealResult()
        {
            // Uses the order number stored by ResPro_Repeal.
            AcctOTRepealResultResponse acctOTRepealResultResponse = AcctOTRequest.AcctOTRepealResultRequest(m_Repeal_CommissionId);
            if (acctOTRepealResultResponse == null)
            {
                WriteRuntimeLog("调用方法[RepealResult]异常。acctOTRepealResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                // With no reply, the error is shown and the dialog closes with its content and
                // DataContext cleared.
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
                return;
            }
            if (acctOTRepealResultResponse.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔账户原油挂单交易。[挂单编号:" + m_Repeal_CommissionId + "]，交易成功。");
                // The success flag and tip feed the result view shown below.
                Pro_Repeal_IsSuccess = true;
                Pro_Repeal_ResultTipMsg = acctOTRepealResultResponse.TipsMsg;
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔账户原油挂单交易。[挂单编号:" + m_Repeal_CommissionId + "]交易失败。\n[交易成功标志：" + acctOTRepealResultResponse.TradeFlag + "][错误码:" + acctOTRepealResultResponse.ErrorCode + "][错误信息：" + acctOTRepealResultResponse.ErrorMsg + "]");
                Pro_Repeal_IsSuccess = false;
                // On failure the tip combines the error code and message on two lines.
                Pro_Repeal_ResultTipMsg = "信息代码：" + acctOTRepealResultResponse.ErrorCode + "\n提示信息：" + acctOTRepealResultResponse.ErrorMsg;
            }
            // On any reply the same window switches to the result view instead of closing.
            m_RepealWindow.ContentPresenter.Content = m_AcctOTModuleService.ShowView(ViewNames.AcctOT_RepealResult);
        }

        #endregion
    }
}
