/*
 * Fetches account, balance, guarantee-balance, holding and pending-order data through
 * AcctMetalRequest and turns each reply into bindable view-model properties. Holding and
 * pending-order replies arrive as '#'-separated text rows, which GetProData and GetResProData
 * rebuild into a DataTable plus column headers. GetProData also caches its result in Account_Pro,
 * and GetProAmt reads that cache back by fixed list positions to find one quantity. Cancelling a
 * pending order opens a modal confirmation window whose countdown runs on a System.Timers.Timer
 * and closes the window through the WPF dispatcher. Request failures are logged with
 * WriteRuntimeLog and reported by a message box, a -1 return or a null return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.AcctMetal.Models;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Threading;
using System.Timers;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    public partial class AcctMetalViewModel : ViewModelBase
    {
        #region 外币交易方法

        /// <summary>
        /// Copies the card number, account numbers, margin account number and open date from
        /// AcctMetalValues into the view's own properties. It sends no request, so the values are
        /// only as current as AcctMetalValues.
        /// </summary>
        public void GetAccountData()
        {
            Account_CardAcctNo = AcctMetalValues.AcctGoldCard;
            Account_AcctNo = AcctMetalValues.AcctGoldAcctNo;
            Account_MarginAcctNum = AcctMetalValues.AcctGoldMarginAcctNum;
            Account_No = AcctMetalValues.AcctGoldCardAcctNo;
            OpenDate = AcctMetalValues.OpenDate;
        }

        //获取账户余额（标志位为1）
        public List<AcctMetalAccountBalance> GetAccount_Balance(bool isShowMessage, bool isAsync, bool isShowResult, bool isCheckTradeFlag1)
        {
            // Sends the balance query with empty currency and cash-sign filters. The synchronous
            // path returns the handled list. The asynchronous path returns null at once, and the
            // reply is later applied only to properties, so a caller that needs the list must pass
            // isAsync as false.
            AcctMetalAccountResponse acctMetalAccountResponse = null;
            if (isAsync)
            {
                // Both lambdas capture the same response variable: DoWork fills it on a pool
                // thread, and RunWorkerCompleted reads it only after DoWork has finished.
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += (e, ex) =>
                {
                    acctMetalAccountResponse = AcctMetalRequest.AcctMetalAccountRequest("1", isCheckTradeFlag1, "", "");
                };
                worker.RunWorkerCompleted += (e, ex) =>
                {
                    // If the request throws inside DoWork, the exception goes to the completed
                    // event's arguments and the response stays null, so the handler takes its
                    // network-error branch.
                    GetAccount_Balance_Handle(isShowMessage, acctMetalAccountResponse, isShowResult);
                };
                worker.RunWorkerAsync();
            }
            else
            {
                acctMetalAccountResponse = AcctMetalRequest.AcctMetalAccountRequest("1", isCheckTradeFlag1, "", "");
                return GetAccount_Balance_Handle(isShowMessage, acctMetalAccountResponse, isShowResult);
            }
            return null;
        }

        //处理账户余额查询返回结果
        private List<AcctMetalAccountBalance> GetAccount_Balance_Handle(bool isShowMessage, AcctMetalAccountResponse acctMetalAccountResponse, bool isShowResult)
        {
            // A null reply is logged, and reported as a network error when isShowMessage is set. A
            // reply whose TradeFlag isn't "0" returns null silently. The list is returned whenever
            // it has at least one entry, even when no product is selected and Account_Balance is
            // left untouched.
            if (acctMetalAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。AcctMetalAccountResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else if (acctMetalAccountResponse.TradeFlag == "0")
            {
                var balance = acctMetalAccountResponse.Balances;
                if (isShowResult)
                {
                    // The balance display is collapsed on every successful reply when isShowResult
                    // is set, whether or not the list has entries.
                    Account_BalanceVisibility = System.Windows.Visibility.Collapsed;
                }
                if (balance != null && balance.Count > 0)
                {
                    if (Trade_SelectedProduct != null)
                    {
                        //遍历查找因为st持仓导致账户余额不正确的情况
                        if (!TradeType && StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID == "6")
                        {
                            // For stay type "6" outside TradeType mode, the currency comes from
                            // the Trade_CurrencyType switch (true gives "001", false gives "014")
                            // instead of the selected product's tradeCurr.
                            string currType = Trade_CurrencyType ? "001" : "014";
                            foreach (var item in balance)
                            {
                                if (item.currType == currType && item.cashSign == Trade_CashSign)
                                {
                                    // The first entry matching both currency and cash sign ends
                                    // the search. An empty usableAmt keeps the previous
                                    // Account_Balance. If no entry matches in this branch,
                                    // Account_Balance also keeps its previous value.
                                    if (!string.IsNullOrEmpty(item.usableAmt))
                                    {
                                        Account_Balance = item.usableAmt;
                                    }
                                    break;
                                }
                            }
                        }
                        else//其他交易方式
                        {
                            //根据交易类型在余额查询列表中查找余额，赋值给界面的Account_Balance
                            foreach (var item in balance)
                            {
                                // Unlike the branch above, every non-matching entry met before a
                                // match clears Account_Balance. Example: entries "014" then "001",
                                // with the product trading "001" and the same cash sign, give ""
                                // after the first entry and then the second entry's usableAmt. If
                                // nothing matches, the balance ends as "".
                                if (item.currType == Trade_SelectedProduct.tradeCurr && item.cashSign == Trade_CashSign)
                                {
                                    if (!string.IsNullOrEmpty(item.usableAmt))
                                    {
                                        Account_Balance = item.usableAmt;
                                    }
                                    break;
                                }
                                else
                                {
                                    Account_Balance = "";
                                }
                            }
                        }
                    }
                    return balance;
                }
            }
            return null;
        }

        //获取担保账户余额（标志位为2）isShowForSearch查询并显示，为flase则为只返回余额
        public double GetAccount_GuaraBalance(bool isShowForSearch, bool isCheckTradeFlag1, string currType)
        {
            // With an empty currType, the currency is chosen the same way as in
            // GetAccount_Balance_Handle. Outside stay type "6", Trade_SelectedProduct must then be
            // set. The method returns -1 for a null reply, for a TradeFlag other than "0", or for
            // a currency other than "001" and "014".
            if (string.IsNullOrEmpty(currType))
            {
                //遍历查找因为st持仓导致账户余额不正确的情况
                if (!TradeType && StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    currType = Trade_CurrencyType ? "001" : "014";
                }
                else//其他交易方式
                {
                    currType = Trade_SelectedProduct.tradeCurr;
                }
            }

            AcctMetalAccountResponse acctMetalAccountResponse = AcctMetalRequest.AcctMetalAccountRequest("2", isCheckTradeFlag1, currType, Trade_CashSign);
            if (acctMetalAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Guara]异常。acctMetalAccountResponse为null，超时或网络异常。");
                return -1;
            }
            else if (acctMetalAccountResponse.TradeFlag == "0")
            {
                double guaraBalance;
                // Display mode shows the raw string and returns 0 whatever the balance is.
                // Otherwise the text is parsed with commas stripped, so "12,345.60" becomes
                // 12345.6, which is stored and returned. An unparsable value returns 0 and leaves
                // the stored balance unchanged.
                if (currType == "001") //人民币
                {
                    if (isShowForSearch)
                    {
                        RMBAccount_GuaraBalanceVisibility = System.Windows.Visibility.Collapsed;
                        RMBAccount_GuaraBalanceForShow = acctMetalAccountResponse.avialableBalance;
                        if (!string.IsNullOrEmpty(acctMetalAccountResponse.avialableBalance))
                        {
                            RMBAccount_GuaraBalance_CurrName = acctMetalAccountResponse.amtunit;
                            // The parse here is only a format check: if the shown text isn't a
                            // number, the currency unit label is cleared. The parsed value itself
                            // is not used.
                            if (!double.TryParse(acctMetalAccountResponse.avialableBalance.Replace(",", string.Empty), out guaraBalance))
                            {
                                RMBAccount_GuaraBalance_CurrName = string.Empty;
                            }
                        }
                        return 0;
                    }
                    else
                    {
                        if (double.TryParse(acctMetalAccountResponse.avialableBalance.Replace(",", string.Empty), out guaraBalance))
                        {
                            RMBAccount_GuaraBalance = guaraBalance;
                            return guaraBalance;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                else if (currType == "014")  //美元
                {
                    // For US dollars, a non-empty cash sign in the reply overwrites Trade_CashSign
                    // before either mode runs. Later lookups keyed on Trade_CashSign, such as
                    // GetProAmt and the balance handler, then use the sign the server returned.
                    if (!string.IsNullOrEmpty(acctMetalAccountResponse.CashSign))
                    {
                        Trade_CashSign = acctMetalAccountResponse.CashSign;
                    }
                    if (isShowForSearch)
                    {
                        USDAccount_GuaraBalanceVisibility = System.Windows.Visibility.Collapsed;
                        USDAccount_GuaraBalanceForShow = acctMetalAccountResponse.avialableBalance;
                        if (!string.IsNullOrEmpty(acctMetalAccountResponse.avialableBalance))
                        {
                            USDAccount_GuaraBalance_CurrName = acctMetalAccountResponse.amtunit;
                            if (!string.IsNullOrEmpty(acctMetalAccountResponse.CashSignCN))
                            {
                                // The Chinese cash-sign name is wrapped in full-width parentheses
                                // for display. Like the unit label, it is cleared when the balance
                                // text doesn't parse.
                                USDAccount_GuaraBalance_CashSign = "（" + acctMetalAccountResponse.CashSignCN + "）";
                            }
                            if (!double.TryParse(acctMetalAccountResponse.avialableBalance.Replace(",", string.Empty), out guaraBalance))
                            {
                                USDAccount_GuaraBalance_CurrName = string.Empty;
                                USDAccount_GuaraBalance_CashSign = string.Empty;
                            }
                        }
                        return 0;
                    }
                    else
                    {
                        if (double.TryParse(acctMetalAccountResponse.avialableBalance.Replace(",", string.Empty), out guaraBalance))
                        {
                            USDAccount_GuaraBalance = guaraBalance;
                            return guaraBalance;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                else
                    return -1;
            }
            else
            {
                WriteRuntimeLog("调用方法[GetAccount_Guara]异常。acctMetalAccountResponse返回TradeFlag不为0。");
                return -1;
            }
        }

        //资金申领
        public void DoMetalAccountApply(string currType, string amount)
        {
            // A null reply shows a failure box, and TradeFlag "0" shows a success box and raises
            // the balance-changed notification. Any other TradeFlag shows nothing and logs
            // nothing.
            AcctMetalAccountApplyResponse acctMetalAccountApplyResponse = AcctMetalRequest.AcctMetalAccountApplyRequest(currType, amount);
            string title = "资金申领";
            if (acctMetalAccountApplyResponse == null)
            {
                CTSMessageBox.Show(title, "资金申领失败");
            }
            else if (acctMetalAccountApplyResponse.TradeFlag == "0")
            {
                CTSMessageBox.Show(title, "恭喜您申领成功！");
                // This assignment only raises PropertyChanged; whatever listens for this property
                // name is what reacts to a successful claim.
                Account_BalanceChanged = true;
            }
        }

        /// <summary>
        /// Works purely as a change signal: the getter always returns true, and the setter ignores
        /// the assigned value. Each assignment, including false, raises PropertyChanged for
        /// "Account_BalanceChanged".
        /// </summary>
        public bool Account_BalanceChanged
        {
            get { return true; }
            set
            {
                OnPropertyChanged("Account_BalanceChanged");
            }
        }

        //外汇资金划转
        public void AccountTransfer()
        {
            // This and the two helpers below only ask the shell service to open a page by its menu
            // key; they pass no account data.
            m_TransShellModuleService.OpenSystemMenuPage("menuAccountTransfer");
        }

        //账户贵金属货在资金账户划转
        public void DepositAccountTransfer()
        {
            m_TransShellModuleService.OpenPoductMenuPage("menuMetalDepositAccountTransfer", true);
        }

        //返回普通撮合
        public void ReturnSimulationGame()
        {
            m_TransShellModuleService.OpenPoductMenuPage("simulationGamePersonal", true);
        }

        //外汇资金申领
        public void SearchAccountApplyShowDialog()
        {
            // Opens the fund-claim view in a modal window bound to this same view model, so the
            // form reads and writes this instance's properties directly.
            m_AccountApplyWindow = new CTSEjectWindow();
            m_AccountApplyWindow.Title = "资金申领";
            m_AccountApplyWindow.DataContext = this;
            m_AccountApplyWindow.IsShowCloseButton = System.Windows.Visibility.Visible;
            //关闭事件
            m_AccountApplyWindow.CloseEvent += () =>
            {
                // On close, clearing Content and DataContext detaches the view and this view model
                // from the window.
                if (m_AccountApplyWindow != null)
                {
                    m_AccountApplyWindow.ContentPresenter.Content = null;
                    m_AccountApplyWindow.DataContext = null;
                }
            };
            // The view comes from the module service and is placed before ShowDialog, which blocks
            // this call until the window closes and the close handler above has run.
            m_AccountApplyWindow.ContentPresenter.Content = m_AcctMetalModuleService.ShowView(ViewNames.AcctMetal_SearchAccountApply);
            //以模式对话窗口打开
            m_AccountApplyWindow.ShowDialog();
        }

        #endregion

        #region 获取账户贵金属持仓信息(持仓查询)账户外汇(持仓查询)和账户贵金属(持仓查询)公用

        /// <summary>
        /// Builds a three-item list: [0] a DataTable of string columns, [1] the
        /// List&lt;CustomDataHeader&gt;, [2] the ProductIcollEx column-index record. The list stays
        /// empty on a null reply or on a TradeFlag other than "0" or "8". In every case a copy is
        /// stored in Account_Pro, which GetProAmt reads by these positions, so the order of the
        /// three Add calls matters.
        /// </summary>
        public List<object> GetProData(bool isShowMessage)
        {
            List<object> list = new List<object>();
            AcctMetalProResponse acctMetalProResponse = AcctMetalRequest.AcctMetalProRequest(isShowMessage);
            if (acctMetalProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetProData]异常。AcctMetalProResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else if (acctMetalProResponse.TradeFlag == "0" || acctMetalProResponse.TradeFlag == "8")
            {
                // TradeFlag "8" is handled like success, but it also keeps the server's no-data
                // tip. The header and rows are still parsed in the same way.
                if (acctMetalProResponse.TradeFlag == "8")
                {
                    Account_Pro_NoDataTips = acctMetalProResponse.NoDataTips;
                }
                DataTable dt = new DataTable();
                List<CustomDataHeader> headerEntry = new List<CustomDataHeader>();
                AcctMetalPro_ProductIcollEx productIcollInfo = acctMetalProResponse.ProductIcollEx;
                int index = 0;
                foreach (var item in acctMetalProResponse.ProductIcoll)
                {
                    // The first ProductIcoll entry is the header: '#'-separated fields of the form
                    // index|show|name. Example: "0|1|A#1|0|B" adds columns A and B and headers (0,
                    // true, A) and (1, false, B). Any non-zero show value maps to true. Fields
                    // with fewer than three parts are skipped, and a non-numeric index or show
                    // value makes Convert throw.
                    if (index == 0)
                    {
                        string info = item.Data;
                        foreach (var constValue in info.Split('#'))
                        {
                            string[] constList = constValue.Split('|');
                            if (constList.Count() >= 3)
                            {
                                // Column names come from the third part, so two fields with the
                                // same name make the DataTable throw on the second Add.
                                dt.Columns.Add(new DataColumn(constList[2], typeof(string)));
                                int constIndex = Convert.ToInt32(constList[0]);
                                bool isShow = Convert.ToBoolean(Convert.ToInt32((constList[1])));
                                string constName = constList[2];
                                headerEntry.Add(new CustomDataHeader(constIndex, isShow, constName));
                            }
                        }
                    }
                    else
                    {
                        // Each later entry is a data row whose '#'-separated values fill columns
                        // by position. Fewer values leave the remaining cells DBNull, and more
                        // values than columns throw an index error.
                        string info = item.Data;
                        string[] constList = info.Split('#');
                        DataRow newRow = dt.NewRow();
                        for (int i = 0; i < constList.Length; i++)
                        {
                            newRow[i] = constList[i];
                        }
                        dt.Rows.Add(newRow);
                    }
                    index++;
                }
                list.Add(dt);
                list.Add(headerEntry);
                list.Add(productIcollInfo);
            }

            Account_Pro = new List<object>(list);
            return list;
        }

        #endregion

        #region 账户贵金属(持仓查询)

        //获取资产金额
        protected double GetProAmt(bool isRealTimeData, int flag)
        {
            // Returns a holding quantity for Trade_SelectedProduct and Trade_CashSign: flag 0
            // reads the available-quantity column, and any other flag reads the actual-quantity
            // column. With isRealTimeData it re-queries through GetProData, which also refreshes
            // Account_Pro; otherwise it reuses the cached Account_Pro. It returns -1 for a missing
            // or empty cache, a bad column index or an unparsable quantity.
            List<object> dataList;
            if (isRealTimeData)
            {
                dataList = GetProData(false);
            }
            else
            {
                //判断Account_Pro的状态 0为外汇未请求或交易窗口无外汇数据 -1数据为无数据
                if (Account_Pro != null)
                {
                    if (Account_Pro.Count == 0)
                    {
                        return -1;
                    }
                    else
                    {
                        dataList = Account_Pro;
                    }
                }
                else
                {
                    return -1;
                }
            }
            if (dataList == null || dataList.Count == 0)
            {
                return -1;
            }
            // These positions depend on GetProData's layout: [0] is the table, and [2] is the
            // record whose fields hold column numbers as strings, not quantities.
            DataTable dt = (DataTable)dataList[0];
            AcctMetalPro_ProductIcollEx productIcollInfo = (AcctMetalPro_ProductIcollEx)dataList[2];
            int productIndex = -1;
            // Each record field is parsed into the column position it names. Example: prodcode
            // "0", avibalance "3", actualbalance "4" and cashsign "5" read a row's product ID from
            // column 0, available quantity from 3, actual quantity from 4 and cash sign from 5.
            if (!int.TryParse(productIcollInfo.prodcode, out productIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回productID非法。值为：" + productIcollInfo.prodcode);
                return -1;
            }
            int usedNumIndex = -1;
            if (!int.TryParse(productIcollInfo.avibalance, out usedNumIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回usedNum非法。值为：" + productIcollInfo.avibalance);
                return -1;
            }
            int actualNumIndex = -1;
            if (!int.TryParse(productIcollInfo.actualbalance, out actualNumIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回actualNum非法。值为：" + productIcollInfo.actualbalance);
                return -1;
            }
            int cashSignIndex = -1;
            if (!int.TryParse(productIcollInfo.cashsign, out cashSignIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctOTPro_ProductIcollEx中返回cashSign非法。值为：" + productIcollInfo.cashsign);
                return -1;
            }
            if (dt.Rows.Count == 0)
            {
                return 0;
            }
            foreach (DataRow item in dt.Rows)
            {
                // The product, available and actual positions are checked against each row's width
                // before use. A position past the row's end returns -1 instead of reading out of
                // range.
                if (productIndex >= item.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回productID超出列索引。值为：" + productIcollInfo.prodcode);
                    return -1;
                }
                if (usedNumIndex >= item.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回usedNum超出列索引。值为：" + productIcollInfo.avibalance);
                    return -1;
                }
                if (actualNumIndex >= item.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回actualNum超出列索引。值为：" + productIcollInfo.actualbalance);
                    return -1;
                }
                if (item[productIndex].ToString() == Trade_SelectedProduct.productID)
                {
                    string cashSignValue = "0";
                    // Only "0", "1" and "2" are copied through; any other cash-sign text is
                    // treated as "0". So a row with sign "9" matches when Trade_CashSign is "0".
                    if (item[cashSignIndex].ToString() == "0")
                    {
                        cashSignValue = "0";
                    }
                    else if (item[cashSignIndex].ToString() == "1")
                    {
                        cashSignValue = "1";
                    }
                    else if (item[cashSignIndex].ToString() == "2")
                    {
                        cashSignValue = "2";
                    }
                    // The first row matching both product and cash sign decides the result. Rows
                    // for the same product under another cash sign are skipped.
                    if (cashSignValue == Trade_CashSign)
                    {
                        if (flag == 0)
                        {
                            double result;
                            // An unparsable quantity is logged with its text and returns -1, not
                            // 0.
                            if (double.TryParse(item[usedNumIndex].ToString(), out result))
                            {
                                return result;
                            }
                            else
                            {
                                WriteRuntimeLog("调用方法[GetProAmt]异常。获取的持仓可用数量非法。值为：" + item[usedNumIndex].ToString());
                                return -1;
                            }
                        }
                        else
                        {
                            double result;
                            if (double.TryParse(item[actualNumIndex].ToString(), out result))
                            {
                                return result;
                            }
                            else
                            {
                                WriteRuntimeLog("调用方法[GetProAmt]异常。获取的持仓实际数量非法。值为：" + item[actualNumIndex].ToString());
                                return -1;
                            }
                        }
                    }
                }
            }
            // Reached when no row matches the product and cash sign, so having no holding and
            // holding zero both give 0.
            return 0;
        }

        //获取资产金额（针对外汇账户持仓查询数据）
        protected double GetProAmt(bool isRealTimeData, AcctMetalTradeProduct product, int flag)
        {
            // Performs the same lookup as the overload above, but matches the given product's
            // productID instead of Trade_SelectedProduct. The cash sign still comes from
            // Trade_CashSign, and flag picks available (0) or actual quantity in the same way.
            List<object> dataList;
            if (isRealTimeData)
            {
                dataList = GetProData(false);
            }
            else
            {
                //判断Account_Pro的状态 0为外汇未请求或交易窗口无外汇数据 -1数据为无数据
                if (Account_Pro != null)
                {
                    if (Account_Pro.Count == 0)
                    {
                        return -1;
                    }
                    else
                    {
                        dataList = Account_Pro;
                    }
                }
                else
                {
                    return -1;
                }
            }
            if (dataList == null || dataList.Count == 0)
            {
                return -1;
            }
            DataTable dt = (DataTable)dataList[0];
            AcctMetalPro_ProductIcollEx productIcollInfo = (AcctMetalPro_ProductIcollEx)dataList[2];
            int productIndex = -1;
            if (!int.TryParse(productIcollInfo.prodcode, out productIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回productID非法。值为：" + productIcollInfo.prodcode);
                return -1;
            }
            int usedNumIndex = -1;
            if (!int.TryParse(productIcollInfo.avibalance, out usedNumIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回usedNum非法。值为：" + productIcollInfo.avibalance);
                return -1;
            }
            int actualNumIndex = -1;
            if (!int.TryParse(productIcollInfo.actualbalance, out actualNumIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回actualNum非法。值为：" + productIcollInfo.actualbalance);
                return -1;
            }
            int cashSignIndex = -1;
            if (!int.TryParse(productIcollInfo.cashsign, out cashSignIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctOTPro_ProductIcollEx中返回cashSign非法。值为：" + productIcollInfo.cashsign);
                return -1;
            }
            if (dt.Rows.Count == 0)
            {
                return 0;
            }
            foreach (DataRow item in dt.Rows)
            {
                if (productIndex >= item.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回productID超出列索引。值为：" + productIcollInfo.prodcode);
                    return -1;
                }
                if (usedNumIndex >= item.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。AcctMetalPro_ProductIcollEx中返回usedNum超出列索引。值为：" + productIcollInfo.avibalance);
                    return -1;
                }
                // Matching uses the passed product, so this overload can read a holding for a
                // product other than the one selected in the trade panel.
                if (item[productIndex].ToString() == product.productID)
                {
                    string cashSignValue = "0";
                    if (item[cashSignIndex].ToString() == "0")
                    {
                        cashSignValue = "0";
                    }
                    else if (item[cashSignIndex].ToString() == "1")
                    {
                        cashSignValue = "1";
                    }
                    else if (item[cashSignIndex].ToString() == "2")
                    {
                        cashSignValue = "2";
                    }
                    if (cashSignValue == Trade_CashSign)
                    {
                        if (flag == 0)
                        {
                            double result;
                            if (double.TryParse(item[usedNumIndex].ToString(), out result))
                            {
                                return result;
                            }
                            else
                            {
                                WriteRuntimeLog("调用方法[GetProAmt]异常。获取的持仓可用数量非法。值为：" + item[usedNumIndex].ToString());
                                return -1;
                            }
                        }
                        else
                        {
                            double result;
                            if (double.TryParse(item[actualNumIndex].ToString(), out result))
                            {
                                return result;
                            }
                            else
                            {
                                WriteRuntimeLog("调用方法[GetProAmt]异常。获取的持仓实际数量非法。值为：" + item[actualNumIndex].ToString());
                                return -1;
                            }
                        }
                    }
                }
            }
            // As in the other overload, 0 means either no rows or no matching row.
            return 0;
        }

        //行情表设置交易信息
        public void Pro_SetTradeInfo(MyPro myPro)
        {
            // Fills the trade panel from a holding row picked in the list. The product is looked
            // up by ID in TradeProducts; a missing product is logged and reported, and no trade
            // property changes. If CheckTradeTime rejects the product's trade time, only the
            // product is selected, and the cash sign, direction and amount keep their values.
            bool flag = false;
            AcctMetalTradeProduct selectedProduct = null;
            foreach (var item in TradeProducts)
            {
                if (item.productID == myPro.productID)
                {
                    flag = true;
                    selectedProduct = item;
                    break;
                }
            }
            if (!flag)
            {
                WriteRuntimeLog("行情列表选中的交易品种在账户贵金属产品列表中没有找到。productID=" + myPro.productID);
                CTSMessageBox.Show("您选择的品种暂时无法交易。");
                return;
            }
            if (!CheckTradeTime(selectedProduct.tradeTime, "1"))
            {
                Trade_SelectedProduct = selectedProduct;    //点击行情助手前，第一时间选中交易品种
                return;
            }

            // Account_Pro_IsPC is true only while the assignments below run and is reset to false
            // after the focus request. The early returns above leave it unchanged.
            Account_Pro_IsPC = true;
            //把相应的参数赋值到控件中
            Trade_SelectedProduct = selectedProduct;

            //选中T+0人民币账户金条的时候和人民币模拟黄金（30分钟）的时候，人民币镑别显示，美元镑别不显示
            //选中T+0美元账户金条的时候和美元模拟黄金（30分钟）的时候，美元镑别显示，人民币镑别不显示
            if (!TradeType && StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID == "6")
            {
                //交易币种，001：人民币  014：美元  （账户贵金属叫法不同）
                if (Trade_SelectedProduct.tradeCurr == "001")
                {
                    // Only for stay type "6" does the currency switch follow the product:
                    // tradeCurr "001" sets true, and any other code sets false.
                    Trade_CurrencyType = true;
                }
                else
                {
                    Trade_CurrencyType = false;
                }
            }

            // The current product forces the direction: AcctMetalBuySend gives false and
            // AcctMetalSendBuy gives true. For any other product, Trade_Orientation keeps its
            // value.
            if (CurrentProduct == Products.AcctMetalBuySend)
            {
                Trade_Orientation = false;
            }
            else if (CurrentProduct == Products.AcctMetalSendBuy)
            {
                Trade_Orientation = true;
            }

            // Only "0", "1" and "2" are copied. Any other cash sign leaves Trade_CashSign as it
            // was, whereas GetProAmt treats unknown signs as "0".
            if (myPro.cashSign == "0")
            {
                Trade_CashSign = "0";
            }
            else if (myPro.cashSign == "1")
            {
                Trade_CashSign = "1";
            }
            else if (myPro.cashSign == "2")
            {
                Trade_CashSign = "2";
            }

            // The row's usable quantity becomes the trade amount with commas removed, so "1,250"
            // becomes "1250". Focus then moves to the amount field.
            Trade_TransAmt = myPro.usedNum.Replace(",", string.Empty);

            Trade_TransAmtFocus = true;

            Account_Pro_IsPC = false;
        }
        #endregion

        #region 账户贵金属挂单查询

        //账户贵金属挂单查询
        public List<object> GetResProData(string QueryOrderType)
        {
            // Returns the same three-item layout as GetProData ([0] table, [1] headers, [2]
            // ProductIcollEx), or an empty list on failure. Unlike GetProData, it doesn't update
            // Account_Pro, and it always shows the network-error box on a null reply.
            List<object> list = new List<object>();
            // The "more" marker is hidden before each query and shown again only when the reply's
            // MoreFlag is "1", so a failed query leaves it hidden. MorePage is stored only when
            // the reply succeeds or carries no data.
            ResPro_MoreFlag = Visibility.Collapsed;
            AcctMetalResProResponse acctMetalResProResponse = AcctMetalRequest.AcctMetalResProRequest(QueryOrderType);
            if (acctMetalResProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。AcctMetalResProResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if (acctMetalResProResponse.TradeFlag == "0" || acctMetalResProResponse.TradeFlag == "8")
            {
                if (acctMetalResProResponse.TradeFlag == "8")
                {
                    ResPro_NoDataTips = acctMetalResProResponse.NoDataTips;
                }
                ResPro_MorePage = acctMetalResProResponse.MorePage;
                if (acctMetalResProResponse.MoreFlag == "1")
                {
                    ResPro_MoreFlag = Visibility.Visible;
                }
                DataTable dt = new DataTable();
                List<CustomDataHeader> headerEntry = new List<CustomDataHeader>();
                AcctMetalResPro_ProductIcollEx productIcollInfo = acctMetalResProResponse.ProductIcollEx;
                int index = 0;
                foreach (var item in acctMetalResProResponse.ProductIcoll)
                {
                    if (index == 0)
                    {
                        string info = item.Data;
                        foreach (var constValue in info.Split('#'))
                        {
                            string[] constList = constValue.Split('|');
                            // Header and row parsing match GetProData: header fields need more
                            // than two '|' parts, and row values fill columns by position.
                            if (constList.Count() > 2)
                            {
                                dt.Columns.Add(new DataColumn(constList[2], typeof(string)));
                                int constIndex = Convert.ToInt32(constList[0]);
                                bool isShow = Convert.ToBoolean(Convert.ToInt32((constList[1])));
                                string constName = constList[2];
                                headerEntry.Add(new CustomDataHeader(constIndex, isShow, constName));
                            }
                        }
                    }
                    else
                    {
                        string info = item.Data;
                        string[] constList = info.Split('#');
                        DataRow newRow = dt.NewRow();
                        for (int i = 0; i < constList.Length; i++)
                        {
                            newRow[i] = constList[i];
                        }
                        dt.Rows.Add(newRow);
                    }
                    index++;
                }
                list.Add(dt);
                list.Add(headerEntry);
                list.Add(productIcollInfo);
            }
            return list;
        }

        //账户贵金属挂单查询中，撤销挂单
        public void ResPro_Repeal(MyResPro myResPro)
        {
            //判断微盘风险提示（不可撤风险等级100C）
            if (!GlobalValues.RiskStatus.Equals("0"))
            {
                // Sends nothing when GlobalValues.RiskStatus isn't "0" and showRiskTips("1")
                // returns true. Otherwise the attempt is logged and the request sent. Success
                // opens a modal confirmation window with a lock countdown, while failure is only
                // written to the trade log.
                if (showRiskTips("1"))
                {
                    return;
                }
            }
            // These fields keep the order's ID and mode after this method returns. They are set
            // before the request, so they change even when the request fails.
            m_Repeal_CommissionId = myResPro.commissionId;
            m_Repeal_CommissionMode = myResPro.commissionMode;
            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔账户贵金属挂单交易。[挂单编号:" + myResPro.commissionId + "]");
            AcctMetalRepealResponse acctMetalRepealResponse = AcctMetalRequest.AcctMetalRepealRequest(myResPro.commissionId);
            if (acctMetalRepealResponse == null)
            {
                WriteRuntimeLog("调用方法[ResPro_Repeal]异常。AcctMetalRepealResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if (acctMetalRepealResponse.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔账户贵金属挂单交易。[挂单编号:" + myResPro.commissionId + "]，交易成功。");
                Pro_Repeal_Confirm = acctMetalRepealResponse.ConfirmData;
                Pro_Repeal_LockTimeTips = acctMetalRepealResponse.SaleTimeTips;
                int lockTime;
                // SaleTime is the countdown length in whole seconds, since the timer removes one
                // per 1000 ms tick. If it isn't an integer, an error box is shown and the window
                // is not opened.
                if (int.TryParse(acctMetalRepealResponse.SaleTime, out lockTime))
                {
                    Pro_Repeal_LockTime = lockTime;
                }
                else
                {
                    WriteRuntimeLog("调用方法[ResPro_Repeal]异常。AcctMetalRepealResponse返回SaleTime格式不正确。返回的SaleTime为：" + acctMetalRepealResponse.SaleTime);
                    CTSMessageBox.Show(AcctMetalTipMessages.ResPro_Error1);
                    return;
                }

                //以对话框形式打开挂單确认的view
                m_RepealWindow = new CTSEjectWindow();
                m_RepealWindow.Title = "撤销挂单";
                m_RepealWindow.DataContext = this;
                m_RepealWindow.IsShowCloseButton = System.Windows.Visibility.Visible;
                //关闭事件
                m_RepealWindow.CloseEvent += () =>
                {
                    // Closing the window stops the countdown first, then detaches the view and
                    // this view model from the window.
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
                // The countdown is started before ShowDialog because ShowDialog blocks until the
                // window closes.
                m_RepealWindow.ContentPresenter.Content = m_AcctMetalModuleService.ShowView(ViewNames.AcctMetal_RepealConfirm);
                InitRepealLockTimer();
                m_RepealWindow.ShowDialog();
            }
            else
            {
                // For a TradeFlag other than "0", only the trade log records the flag, error code
                // and message, each empty when missing; no message box is shown.
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔账户贵金属挂单交易。[挂单编号:" + myResPro.commissionId + "]，交易失败。\n" + "[交易成功标志：" + acctMetalRepealResponse.TradeFlag + "]" + "[错误码:" + (string.IsNullOrEmpty(acctMetalRepealResponse.ErrorCode) ? "" : acctMetalRepealResponse.ErrorCode) + "]" + "[错误信息：" + (string.IsNullOrEmpty(acctMetalRepealResponse.ErrorMsg) ? "" : acctMetalRepealResponse.ErrorMsg) + "]");
            }
        }

        ///倒计时
        private void InitRepealLockTimer()
        {
            // Resets the countdown to Pro_Repeal_LockTime and shows it as "00:" plus two digits,
            // so 30 shows "00:30" and 5 shows "00:05". The null check means the timer is created
            // and its handler attached once, and later cancels reuse that one timer.
            m_RepealConfirm_LockTimeRemain = Pro_Repeal_LockTime;
            Pro_Repeal_LockTimeRemain = "00:" + m_RepealConfirm_LockTimeRemain.ToString("D2");
            //初始化界面锁价定时器
            if (m_RepealConfirm_LockTimer == null)
            {
                m_RepealConfirm_LockTimer = new System.Timers.Timer();
                m_RepealConfirm_LockTimer.Interval = 1000;
                //定时设置锁价时间
                m_RepealConfirm_LockTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_RepealConfirm_LockTimer_Elapsed);
            }
            m_RepealConfirm_LockTimer.Start();
        }

        //定时设置锁价时间
        private void m_RepealConfirm_LockTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs once a second on a thread-pool thread, removing one second and updating the
            // text; starting from 3 the display goes "00:02", "00:01", "00:00". At zero the timer
            // stops, and the message box and window close go through the application dispatcher,
            // because WPF windows may only be used from their own thread.
            m_RepealConfirm_LockTimeRemain--;
            Pro_Repeal_LockTimeRemain = "00:" + m_RepealConfirm_LockTimeRemain.ToString("D2");
            //锁价结束后操作
            if (m_RepealConfirm_LockTimeRemain == 0)
            {
                m_RepealConfirm_LockTimer.Stop();
                System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
                dispatcher.BeginInvoke(new Action(() =>
                {
                    //锁单结束后弹出提示信息并关闭撤销页
                    CTSMessageBox.Show(Pro_Repeal_LockTimeTips);
                    // Repeats the close handler's detach and then closes the window. The null
                    // check covers a window field that was never assigned.
                    if (m_RepealWindow != null)
                    {
                        m_RepealWindow.ContentPresenter.Content = null;
                        m_RepealWindow.DataContext = null;
                        m_RepealWindow.Close();
                    }
                }));
            }
        }
        #endregion
    }
}
