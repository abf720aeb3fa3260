/*
 * Handles the account-side operations of the futures gold view-model. It looks up products and
 * quotes by code or name, and turns the pending-order query reply into a DataTable plus header
 * list for the grid. It cancels orders singly or in batch: a first request returns confirm data
 * shown in m_RepealWindow, and a second request sends the result. It also queries fund and
 * guarantee balances, either blocking or on a BackgroundWorker, computes the maximum tradable
 * amount, and opens transfer pages. The cancel flow shares state across calls: m_Repeal_SerialNum,
 * m_RepealWindow, ctrPWD/ctrVCode, batchResult and isCancelBatchRepeal. The result methods read
 * these values instead of taking parameters, so ResPro_Repeal or ResPro_RepealInBatch must set
 * them first.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.FuturesGold.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;

namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    public partial class FuturesGoldViewModel : ViewModelBase
    {
        #region 方法
        /// <summary>
        /// 根据产品编号获得实物贵金属的交易对象
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        public FuturesGoldTradeProduct GetFuturesGoldProductFromID(string productID)
        {
            // Linear search over the cached product list. Returns the first product whose prodcode
            // equals productID, or null when the list is null or nothing matches.
            FuturesGoldTradeProduct product = null;
            if (FuturesGoldValues.FuturesGoldTradeProducts != null)
            {
                foreach (FuturesGoldTradeProduct p in FuturesGoldValues.FuturesGoldTradeProducts)
                {
                    if (p.prodcode == productID)
                    {
                        product = p;
                        break;
                    }
                }
            }
            return product;
        }

        /// <summary>
        /// 从当时的行情中获取交易产品
        /// </summary>
        public Quote GetFuturesGoldQuoteByID(string prodcode)
        {
            Quote quote = null;
            // Quotes is enumerated without a null check. The first quote whose prodcode matches
            // wins, and null means no match.
            foreach(Quote q in Quotes)
            {
                if(q.prodcode==prodcode)
                {
                    quote = q;
                    break;
                }
            }
            return quote;
        }

        /// <summary>
        /// Same first-match search as GetFuturesGoldQuoteByID, but it compares instname, so with
        /// duplicate names only the earliest quote in Quotes is found.
        /// </summary>
        public Quote GetFuturesGoldQuoteByProductName(string prodName)
        {
            Quote quote = null;
            foreach (Quote q in Quotes)
            {
                if (q.instname == prodName)
                {
                    quote = q;
                    break;
                }
            }
            return quote;
        }

        /// <summary>
        /// 获取数据表展示委托
        /// appType 委托类型：0-普通委托 1-止损委托 2-止盈止损
        /// </summary>
        /// <param name="appType"></param>
        /// <returns></returns>
        public List<object> GetResProData(string appType)
        {
            // On success the list holds exactly three entries in this order: the DataTable, the
            // List<CustomDataHeader> and the ProductIcollEx. On a null reply or any other
            // TradeFlag it stays empty, so callers must check Count before indexing by position.
            List<object> result = new List<object>();
            // Reset before the request so that a Visible "more" flag from an earlier page does not
            // survive a failed or empty query.
            ResPro_MoreFlag = Visibility.Collapsed;
            FuturesGoldResProResponse futuresGoldResProResponse = FuturesGoldRequest.FuturesGoldResProRequest(appType);
            if (futuresGoldResProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。futuresGoldResProResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else
            {
                // Both "0" and "8" are handled as a usable reply, and "8" also carries a no-data
                // tip. Any other TradeFlag falls through silently and returns the empty list with
                // no message.
                if (futuresGoldResProResponse.TradeFlag == "0" || futuresGoldResProResponse.TradeFlag == "8")
                {
                    if (futuresGoldResProResponse.TradeFlag == "8")
                    {
                        
                        ResPro_NoDataTips = futuresGoldResProResponse.NoDataTips;
                    }
                    ResPro_MorePage = futuresGoldResProResponse.MorePage;
                    if (futuresGoldResProResponse.MoreFlag == "1")
                    {
                        ResPro_MoreFlag = Visibility.Visible;
                    }
                    DataTable datatable = new DataTable();
                    List<CustomDataHeader> header = new List<CustomDataHeader>();
                    FuturesGoldResPro_ProductIcollEx productIcollEx = futuresGoldResProResponse.ProductIcollEx;
                    int flag;
                    // DeliveryType is read as a column index. If it does not parse, tryResult is
                    // false and no column is relabelled.
                    bool tryResult = int.TryParse(productIcollEx.DeliveryType, out flag);
                    int i = 0;
                    // The first ProductIcoll element is the header row, and every later element is
                    // one data row.
                    foreach (FuturesGoldResPro_ProductIcoll m in futuresGoldResProResponse.ProductIcoll)
                    {
                        //标题行
                        if (i == 0)
                        {
                            string strHeader = m.Data;
                            // Header text is '#'-separated segments of "index|visible|title". For
                            // example, "0|1|A#1|0|B" gives columns A and B with headers (0, true,
                            // A) and (1, false, B). The visible flag is any non-zero integer. A
                            // segment with fewer than three parts or a non-numeric index throws.
                            string[] arrHeader = strHeader.Split('#');
                            foreach (string h in arrHeader)
                            {
                                string[] arrH = h.Split('|');
                                // The title becomes the column name, so two headers with the same
                                // title make DataColumnCollection throw a DuplicateNameException.
                                datatable.Columns.Add(new DataColumn(arrH[2], typeof(string)));

                                int index = Convert.ToInt32(arrH[0]);
                                bool visible = Convert.ToBoolean(Convert.ToInt32(arrH[1]));
                                string title = arrH[2];
                                header.Add(new CustomDataHeader(index, visible, title));
                            }
                        }
                        else
                        {
                            string strRow = m.Data;
                            string[] arrRow = strRow.Split('#');
                            // Values are assigned by position, so a row with more '#' fields than
                            // header columns throws when j passes the last column.
                            DataRow newRow = datatable.NewRow();
                            for (int j = 0; j < arrRow.Length; j++)
                            {
                                // The server value in column "flag" is replaced by a label chosen
                                // from appType: "0", "1" or "2" each get their own text, and any
                                // other appType writes an empty string. For example, with
                                // DeliveryType "3" and appType "1", column 3 of every row shows
                                // the stop-loss label.
                                if (j == flag && tryResult != false)
                                {
                                    string str = string.Empty;
                                    if ("0".Equals(appType))
                                    {
                                        str = "普通委托";
                                    }
                                    else if ("1".Equals(appType))
                                    {
                                        str = "止损委托";
                                    }
                                    else if ("2".Equals(appType))
                                    {
                                        str = "条件委托";
                                    }
                                    newRow[j] = str;
                                }
                                else {
                                    newRow[j] = arrRow[j];
                                }
                            }
                            datatable.Rows.Add(newRow);
                        }
                        i++;
                    }
                    // Order of adds matches the positional contract described at the top of this
                    // method.
                    result.Add(datatable);
                    result.Add(header);
                    result.Add(productIcollEx);
                }
            }
            return result;
        }

        /// <summary>
        /// 撤销的view
        /// </summary>
        /// <param name="myResPro"></param>
        public void ResPro_Repeal(MyResPro myResPro)
        {
            // Stored in a field because RepealResult later sends m_Repeal_SerialNum instead of
            // receiving the number as an argument.
            m_Repeal_SerialNum = myResPro.SerialNum;
            // Written before the request, so the log records the attempt even when the request
            // then fails.
            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔实物贵金属递延委托交易。[委托编号:" + myResPro.SerialNum + "]");
            FuturesGoldRepealResponse futuresGoldRepealResponse = FuturesGoldRequest.FuturesGoldRepealRequest(myResPro.SerialNum, myResPro.DeliveryType);
            if (futuresGoldRepealResponse == null)
            {
                WriteRuntimeLog("调用方法[ResPro_Repeal]异常。futuresGoldResProResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // Only TradeFlag "0" opens the confirm window. Other flags are logged with their error
            // code and message, and nothing is shown to the user.
            if (futuresGoldRepealResponse.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔实物贵金属递延委托交易。[委托编号:" + myResPro.SerialNum + "]，交易成功。");
                Pro_Repeal_Confirm = futuresGoldRepealResponse.ConfirmData;
                // PassFlag "1" shows the password verification part of the confirm view; any other
                // value hides it.
                if (futuresGoldRepealResponse.PassFlag == "1")
                {
                    PassVerifyVisiblity = Visibility.Visible;
                }
                else
                {
                    PassVerifyVisiblity = Visibility.Collapsed;
                }
                // Marks this as a single cancel, as opposed to the batch path.
                isBatchRepeal = false;
                m_RepealWindow = new CTSEjectWindow();
                m_RepealWindow.Title = "撤销委托";
                m_RepealWindow.DataContext = this;
                m_RepealWindow.IsShowCloseButton = System.Windows.Visibility.Visible;
                // On close, the content and DataContext are detached so the closed window no
                // longer holds the view or this view-model.
                m_RepealWindow.CloseEvent += () =>
                {
                    if (m_RepealWindow != null)
                    {
                        m_RepealWindow.ContentPresenter.Content = null;
                        m_RepealWindow.DataContext = null;
                    }
                };
                //窗体显示
                m_RepealWindow.ContentPresenter.Content = m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_RepealConfirm);
                // ShowDialog blocks here until the confirm window is closed.
                m_RepealWindow.ShowDialog();
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔实物贵金属递延委托交易。[委托编号:" + myResPro.SerialNum + "]，交易失败。\n" +
                    "[交易成功标志：" + futuresGoldRepealResponse.TradeFlag + "]" +
                    "[错误码:" + (string.IsNullOrEmpty(futuresGoldRepealResponse.ErrorCode) ? "" : futuresGoldRepealResponse.ErrorCode) + "]" +
                    "[错误信息：" + (string.IsNullOrEmpty(futuresGoldRepealResponse.ErrorMsg) ? "" : futuresGoldRepealResponse.ErrorMsg) + "]");
            }
        }

        /// <summary>
        /// 撤销委托批量处理
        /// </summary>
        /// <param name="myResPro"></param>
        public void ResPro_RepealInBatch(MyResPro myResPro)
        {
            m_Repeal_SerialNum = myResPro.SerialNum;
            string repealStr = string.Empty;
            // The return code picks how repealStr is read. 1 means it holds confirm data to show.
            // 0 means it already holds the final cancel result. Any other value is counted as a
            // failure without parsing.
            int repealStatus = FuturesGoldRequest.FuturesGoldRepealRequestInBatch(myResPro.SerialNum, myResPro.DeliveryType, out repealStr);
            if (repealStatus == 1)
            {
                // The deserialized object is used without a null check.
                FuturesGoldRepealResponse futuresGoldRepealResponse = CommonHelper.JsonDeserialize<FuturesGoldRepealResponse>(repealStr);
                // With status 1 and a TradeFlag other than "0", nothing is logged or counted for
                // this order.
                if (futuresGoldRepealResponse.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔实物贵金属递延委托交易。[委托编号:" + myResPro.SerialNum + "]，交易成功。");
                    Pro_Repeal_Confirm = futuresGoldRepealResponse.ConfirmData;
                    // In batch mode the password part is always shown, whatever PassFlag says.
                    PassVerifyVisiblity = Visibility.Visible;
                    m_RepealWindow = new CTSEjectWindow();
                    m_RepealWindow.Title = "撤销委托";
                    m_RepealWindow.DataContext = this;
                    m_RepealWindow.IsShowCloseButton = System.Windows.Visibility.Visible;
                    m_RepealWindow.CloseEvent += () =>
                    {
                        if (m_RepealWindow != null)
                        {
                            m_RepealWindow.ContentPresenter.Content = null;
                            m_RepealWindow.DataContext = null;
                        }
                    };
                    // Records that the user closed the window with its own close button, which
                    // marks the batch as cancelled.
                    m_RepealWindow.SelfCloseBtn += () =>
                    {
                        isCancelBatchRepeal = true;
                    };
                    m_RepealWindow.ContentPresenter.Content = m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_RepealConfirm);
                    m_RepealWindow.ShowDialog();
                }
            }
            else
            {
                if (repealStatus == 0)
                {
                    FuturesGoldRepealResultResponse futuresGoldRepealResultResponse = CommonHelper.JsonDeserialize<FuturesGoldRepealResultResponse>(repealStr);
                    if (futuresGoldRepealResultResponse.TradeFlag == "0")
                    {
                        // batchResult accumulates across calls and is not reset in this method.
                        batchResult.successNum += 1;
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔实物贵金属递延委托交易。[委托编号:" + m_Repeal_SerialNum + "]，交易成功。");
                    }
                    else
                    {
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔实物贵金属递延委托交易。[委托编号:" + m_Repeal_SerialNum + "]交易失败。\n" +
                            "[交易成功标志：" + futuresGoldRepealResultResponse.TradeFlag + "]" +
                            "[错误码:" + (string.IsNullOrEmpty(futuresGoldRepealResultResponse.ErrorCode) ? "" : futuresGoldRepealResultResponse.ErrorCode) + "]" +
                            "[错误信息：" + (string.IsNullOrEmpty(futuresGoldRepealResultResponse.ErrorMsg) ? "" : futuresGoldRepealResultResponse.ErrorMsg) + "]");
                        //存储当前批量撤销的统计结果
                        batchResult.failNum += 1;
                        // Failed serial numbers are appended with a "<br>" separator, so two
                        // failures give "A<br>B<br>".
                        batchResult.failSerialNums += (m_Repeal_SerialNum + "<br>");
                    }
                }
                else
                {
                    // 异常信息 统计到统计里 
                    batchResult.failNum += 1;
                    batchResult.failSerialNums += (m_Repeal_SerialNum + "<br>");
                }
            }
        }

        /// <summary>
        /// 撤销结果展示
        /// </summary>
        private void RepealResult()
        {
            string value_p = null;
            // Both controls must exist. Otherwise value_p stays null and the request is sent
            // without the control output.
            if(ctrPWD != null &&ctrVCode!= null)
            {
                // Both controls get the same seed, m_RandomId, before commitKeyPart and getInfo
                // run. The same m_RandomId is sent with the request below.
                ctrPWD.updateSeed(m_RandomId);
                ctrVCode.updateSeed(m_RandomId);
                ctrVCode.commitKeyPart(ctrPWD.GetOcx());
                value_p = ctrPWD.getInfo();
            }
            // Uses the serial number saved by ResPro_Repeal and the currently selected delegate
            // type.
            FuturesGoldRepealResultResponse futuresGoldRepealResultResponse = FuturesGoldRequest.FuturesGoldRepealResultRequest(m_Repeal_SerialNum, value_p, m_RandomId, DelegateManage_SelectedDelegateType);
            if (futuresGoldRepealResultResponse == null)
            {
                WriteRuntimeLog("调用方法[RepealResult]异常。futuresGoldRepealResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                // On a network failure the window is detached and closed, because there is no
                // result to show.
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
            }
            else
            {
                if (futuresGoldRepealResultResponse.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔实物贵金属递延委托交易。[委托编号:" + m_Repeal_SerialNum + "]，交易成功。");
                    Pro_Repeal_IsSuccess = true;
                    Pro_Repeal_ResultTipMsg = futuresGoldRepealResultResponse.TipsMsg;
                    // Replaces the confirm view in the still-open window with the result view, so
                    // m_RepealWindow must still hold the window opened by ResPro_Repeal.
                    m_RepealWindow.ContentPresenter.Content = m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_RepealResult);
                }
                else
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔实物贵金属递延委托交易。[委托编号:" + m_Repeal_SerialNum + "]交易失败。\n" +
                        "[交易成功标志：" + futuresGoldRepealResultResponse.TradeFlag + "]" +
                        "[错误码:" + (string.IsNullOrEmpty(futuresGoldRepealResultResponse.ErrorCode) ? "" : futuresGoldRepealResultResponse.ErrorCode) + "]" +
                        "[错误信息：" + (string.IsNullOrEmpty(futuresGoldRepealResultResponse.ErrorMsg) ? "" : futuresGoldRepealResultResponse.ErrorMsg) + "]");
                    Pro_Repeal_IsSuccess = false;
                    // The failure tip joins the code and message with "<br>" for display in the
                    // result view.
                    Pro_Repeal_ResultTipMsg = "信息代码：" + futuresGoldRepealResultResponse.ErrorCode + "<br>提示信息：" + futuresGoldRepealResultResponse.ErrorMsg + "";
                    m_RepealWindow.ContentPresenter.Content = m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_RepealResult);
                    WriteRuntimeLog("调用方法[RepealResult]异常。futuresGoldRepealResultResponse返回TradeFlag不为0。");
                }
            }
        }

        /// <summary>
        /// 撤销结果展示 批量
        /// </summary>
        private void RepealResultInBatch()
        {
            string value_p = null;
            if (ctrPWD != null && ctrVCode != null)
            {
                ctrPWD.updateSeed(m_RandomId);
                ctrVCode.updateSeed(m_RandomId);
                ctrVCode.commitKeyPart(ctrPWD.GetOcx());
                value_p = ctrPWD.getInfo();
                // The controls are cleared here and again after the request, so the next batch
                // item starts without them unless they are set again.
                this.ctrPWD = null;
                this.ctrVCode = null;
            }
            FuturesGoldRepealResultResponse futuresGoldRepealResultResponse = FuturesGoldRequest.FuturesGoldRepealResultRequest(m_Repeal_SerialNum, value_p, m_RandomId, DelegateManage_SelectedDelegateType);
            this.ctrPWD = null;
            this.ctrVCode = null;
            if (futuresGoldRepealResultResponse == null)
            {
                WriteRuntimeLog("调用方法[RepealResult]异常。futuresGoldRepealResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                // A network failure stops the batch through isCancelBatchRepeal and also counts
                // this order as failed.
                isCancelBatchRepeal = true;
                batchResult.failNum += 1;
                batchResult.failSerialNums += (m_Repeal_SerialNum + "<br>");
            }
            else
            {
                if (futuresGoldRepealResultResponse.TradeFlag == "0")
                {
                    //成功数统计
                    batchResult.successNum += 1;
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔实物贵金属递延委托交易。[委托编号:" + m_Repeal_SerialNum + "]，交易成功。");
                }
                else
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔实物贵金属递延委托交易。[委托编号:" + m_Repeal_SerialNum + "]交易失败。\n" +
                        "[交易成功标志：" + futuresGoldRepealResultResponse.TradeFlag + "]" +
                        "[错误码:" + (string.IsNullOrEmpty(futuresGoldRepealResultResponse.ErrorCode) ? "" : futuresGoldRepealResultResponse.ErrorCode) + "]" +
                        "[错误信息：" + (string.IsNullOrEmpty(futuresGoldRepealResultResponse.ErrorMsg) ? "" : futuresGoldRepealResultResponse.ErrorMsg) + "]");
                    Pro_Repeal_IsSuccess = false;
                    Pro_Repeal_ResultTipMsg = "信息代码：" + futuresGoldRepealResultResponse.ErrorCode + "<br>提示信息：" + futuresGoldRepealResultResponse.ErrorMsg + "";
                    batchResult.failNum += 1;
                    batchResult.failSerialNums += (m_Repeal_SerialNum + "<br>");
                    WriteRuntimeLog("调用方法[RepealResult]异常。futuresGoldRepealResultResponse返回TradeFlag不为0。");
                    // A business failure is shown to the user and also marks the batch as
                    // cancelled, so one failed order halts the rest.
                    CTSMessageBox.Show(futuresGoldRepealResultResponse.ErrorCode + ":" +futuresGoldRepealResultResponse.ErrorMsg);
                    isCancelBatchRepeal = true;
                }
            }
            // Unlike RepealResult, the batch path closes the window in every outcome, because the
            // totals are kept in batchResult instead of a per-order result view.
            if (m_RepealWindow != null)
            {
                m_RepealWindow.ContentPresenter.Content = null;
                m_RepealWindow.DataContext = null;
                m_RepealWindow.Close();
            }
        }

        /// <summary>
        /// 查询账户信息
        /// </summary>
        public void GetAccountData()
        {
            //资金账户
            Account_GoldNum = FuturesGoldValues.goldNum;
            // Copies cached account numbers into bound properties; no request is made.
            Account_CardNum = FuturesGoldValues.cardNum;
            //资金账号
            Account_AcctNum = FuturesGoldValues.acctNum;
            //结算账户
            Account_GoldACC = FuturesGoldValues.goldACC;
        }

        /// <summary>
        /// 资金信息
        /// </summary>
        /// <param name="isShowMessage">是否自动弹窗示错误信息，默认为true</param>
        /// <param name="isAsync">是否异步执行返回结果，默认为true</param>
        /// <param name="isShowResult">是否隐藏可用资金</param>
        /// <param name="isCheckTradeFlag1">是否处理tradeflag=1的状态</param>
        public List<FuturesGoldAccountBalance> GetAccount_Balance(bool isShowMessage, bool isAsync, bool isShowResult, bool isCheckTradeFlag1)
        {
            FuturesGoldAccountResponse futuresGoldAccountResponse = null;
            // In async mode the method returns null at once, and the result only reaches the UI
            // through the properties that GetAccount_Balance_Handle sets. Sync mode returns the
            // handler's list.
            if (isAsync)
            {
                var bw = new BackgroundWorker();
                bw.WorkerSupportsCancellation = true;
                bw.DoWork += (sender, e) =>
                {
                    // Query type "1" goes to FuturesGoldAccountRequest. The guarantee balance
                    // below uses "2" and a different request method.
                    futuresGoldAccountResponse = FuturesGoldRequest.FuturesGoldAccountRequest("1", isCheckTradeFlag1);
                };
                bw.RunWorkerCompleted += (sender, e) =>
                {
                    // BackgroundWorker raises RunWorkerCompleted on the starting thread's
                    // synchronization context. If DoWork throws, the response stays null and the
                    // handler reports it as a network error.
                    GetAccount_Balance_Handle(isShowMessage, futuresGoldAccountResponse, isShowResult);
                };
                bw.RunWorkerAsync();
            }
            else
            {
                futuresGoldAccountResponse = FuturesGoldRequest.FuturesGoldAccountRequest("1", isCheckTradeFlag1);
                return GetAccount_Balance_Handle(isShowMessage, futuresGoldAccountResponse, isShowResult);
            }
            return null;
        }

        /// <summary>
        /// 公共的异步返回结果处理方法
        /// </summary>
        /// <param name="isShowMessage">是否自动弹窗示错误信息，默认为true</param>
        /// <param name="isShowResult">是否隐藏可用资金</param>
        private List<FuturesGoldAccountBalance> GetAccount_Balance_Handle(bool isShowMessage, FuturesGoldAccountResponse futuresGoldAccountResponse, bool isShowResult)
        {
            if (futuresGoldAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。futuresGoldAccountResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else
            {
                // A TradeFlag other than "0" returns null with no log or message.
                if (futuresGoldAccountResponse.TradeFlag == "0")
                {
                    List<FuturesGoldAccountBalance> accountBalance = futuresGoldAccountResponse.Balances;
                    // true collapses the balance display.
                    if (isShowResult)
                    {
                        Account_BalanceVisibility = Visibility.Collapsed;
                    }
                    if (accountBalance != null && accountBalance.Count > 0)
                    {
                        // Account_Balance is only updated while a product is selected, but the
                        // list is returned either way.
                        if (Trade_SelectedProduct != null)
                        {
                            foreach (FuturesGoldAccountBalance b in accountBalance)
                            {
                                // The first "001" entry decides the result. A non-empty usableAmt
                                // is copied, while an empty one stops the loop and leaves the
                                // previous value. Each non-"001" entry before it clears the
                                // balance to "". For example, [002, 001 with "100"] ends at "100".
                                // Entries after the first "001" are never checked.
                                if (b.currType == "001")
                                {
                                    if (string.IsNullOrEmpty(b.usableAmt))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        Account_Balance = b.usableAmt; ;
                                        break;
                                    }
                                }
                                else
                                {
                                    Account_Balance = "";
                                }
                            }
                        }
                        // Returned only when non-empty; an empty list returns null just like a
                        // failure.
                        return accountBalance;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获得买卖方向最大交易量
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="productName"></param>
        /// <param name="applyType"></param>
        /// <param name="buyOrSell"></param>
        /// <param name="openOrDraw"></param>
        /// <param name="dTradePrice"></param>
        /// <param name="dTrigPrice"></param>
        public string GetMaxTradeAmt(string productID, string productName, string applyType, string tranType, string buyOrSell, string openOrDraw, double dTradePrice, double dTrigPrice, string PRICUNIT)
        {
            string result = "";
            int entrustNumberDecimalPlace = 0;
            // sswr must parse as an integer number of decimal places, or the method returns ""
            // after logging. Trade_SelectedProduct itself is dereferenced without a null check.
            if (!int.TryParse(Trade_SelectedProduct.sswr, out entrustNumberDecimalPlace))
            {
                WriteRuntimeLog("调用方法[GetMaxTradeAmt]异常。产品精度格式PricePre不正确，值为：" + Trade_SelectedProduct.sswr);
                return result;
            }
            // Both prices are scaled by 10^places, and by another 1000 when PRICUNIT is "0". For
            // example, 385.5 with 2 places gives "38550", or "38550000" when PRICUNIT is "0".
            double pricePreIndex = 1;
            if (PRICUNIT == "0")
            {
                pricePreIndex = 1000;
            }
            string dTradePrice_str = (dTradePrice * pricePreIndex * Math.Pow(10, entrustNumberDecimalPlace)).ToString();
            string dTrigPrice_str = (dTrigPrice * pricePreIndex * Math.Pow(10, entrustNumberDecimalPlace)).ToString();
            string maxCount = "";
            FuturesGoldMaxTradeAmtResponse futuresGoldMaxTradeAmtResponse = FuturesGoldRequest.FuturesGoldMaxTradeAmtRequest(productID, productName, applyType, tranType, buyOrSell, openOrDraw, dTradePrice_str, dTrigPrice_str);
            if (futuresGoldMaxTradeAmtResponse == null)
            {
                WriteRuntimeLog("调用方法[FuturesGoldMaxTradeAmtRequest]异常。返回为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else
            {
                // Only TradeFlag "0" yields maxhand. Any other flag returns "" with no log or
                // message.
                if (futuresGoldMaxTradeAmtResponse.TradeFlag == "0")
                {
                    maxCount = futuresGoldMaxTradeAmtResponse.maxhand;
                }
            }
            return maxCount;
        }
        #endregion

        #region 账户划转
        /// <summary>
        /// 账户划转处理
        /// </summary>
        public void AccountTransfer()
        {
            // Navigation is delegated to the shell service by menu key.
            m_TransShellModuleService.OpenSystemMenuPage("menuAccountTransfer");
        }
        #endregion

        #region 担保品划转
        /// <summary>
        /// 资金信息
        /// </summary>
        /// <param name="isShowMessage">是否自动弹窗示错误信息，默认为true</param>
        /// <param name="isAsync">是否异步执行返回结果，默认为true</param>
        /// <param name="isShowResult">是否隐藏可用资金</param>
        /// <param name="isCheckTradeFlag1">是否处理tradeflag=1的状态</param>
        public List<FuturesGoldAccountBalance> GetAccount_GuaraBalance(bool isShowMessage, bool isAsync, bool isShowResult, bool isCheckTradeFlag1)
        {
            // Same flow as GetAccount_Balance, but it uses query type "2",
            // FuturesGoldAccount_BalanceRequest and the guarantee-balance properties.
            FuturesGoldAccountResponse futuresGoldAccountResponse = null;
            if (isAsync)
            {
                var bw = new BackgroundWorker();
                bw.WorkerSupportsCancellation = true;
                bw.DoWork += (sender, e) =>
                {
                    // Runs on the worker thread; the captured local is read by the completion
                    // handler afterwards.
                    futuresGoldAccountResponse = FuturesGoldRequest.FuturesGoldAccount_BalanceRequest("2", isCheckTradeFlag1);
                };
                bw.RunWorkerCompleted += (sender, e) =>
                {
                    GetAccount_GuaraBalance_Handle(isShowMessage, futuresGoldAccountResponse, isShowResult);
                };
                bw.RunWorkerAsync();
            }
            else
            {
                futuresGoldAccountResponse = FuturesGoldRequest.FuturesGoldAccount_BalanceRequest("2", isCheckTradeFlag1);
                return GetAccount_GuaraBalance_Handle(isShowMessage, futuresGoldAccountResponse, isShowResult);
            }
            return null;
        }

        /// <summary>
        /// 公共的异步返回结果处理方法
        /// </summary>
        /// <param name="isShowMessage">是否自动弹窗示错误信息，默认为true</param>
        /// <param name="isShowResult">是否隐藏可用资金</param>
        private List<FuturesGoldAccountBalance> GetAccount_GuaraBalance_Handle(bool isShowMessage, FuturesGoldAccountResponse futuresGoldAccountResponse, bool isShowResult)
        {
            if (futuresGoldAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_GuaraBalance]异常。futuresGoldAccountResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else
            {
                // A TradeFlag other than "0" returns null silently, as in
                // GetAccount_Balance_Handle.
                if (futuresGoldAccountResponse.TradeFlag == "0")
                {
                    List<FuturesGoldAccountBalance> accountBalance = futuresGoldAccountResponse.Balances;
                    if (isShowResult)
                    {
                        Account_GuaraBalanceVisibility = Visibility.Collapsed;
                    }
                    if (accountBalance != null && accountBalance.Count > 0)
                    {
                        if (Trade_SelectedProduct != null)
                        {
                            foreach (FuturesGoldAccountBalance b in accountBalance)
                            {
                                // Same first-"001" rule as GetAccount_Balance_Handle, applied to
                                // Account_GuaraBalance.
                                if (b.currType == "001")
                                {
                                    if (string.IsNullOrEmpty(b.usableAmt))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        Account_GuaraBalance = b.usableAmt; ;
                                        break;
                                    }
                                }
                                else
                                {
                                    Account_GuaraBalance = "";
                                }
                            }
                        }
                        // Returned only when non-empty, and otherwise null.
                        return accountBalance;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 跳转到担保资金界面
        /// </summary>
        public void Account_GuaraBalanceTransfer()
        {
            // Opens the margin transfer page through the shell's product menu, passing true as the
            // second argument.
            m_TransShellModuleService.OpenPoductMenuPage("menuFuturesGoldMarginTransfer", true);
        }
        #endregion
    }
}
