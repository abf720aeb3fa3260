/*
 * Validates a trade order typed into the view, turns it into the scaled string fields the trade
 * request takes, and submits it. The server answers in one of two ways: a final result, or
 * confirmation data to show first. Trade checks the entered price, trigger price, quantity and SMS
 * phone number, then calls FastTrade. FastTrade sends the request and puts a result or
 * confirmation view into m_TradeWindow. BackHandTrade does the same for closing a held position.
 * TradeResult later commits the password and verification-code data and swaps the result view into
 * that same window, which all these methods share with Trade_Confirm, Trade_IsSuccess,
 * Trade_ResultTipMsg and PassVerifyVisiblity.
 */
namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    #region =====================================命名空间引用====================================
    #region CLI引用
    using System;
    using System.Windows;
    using CustomerTradingSystem.Common.ViewModels;
    using CustomerTradingSystem.Common.Models;
    using CustomerTradingSystem.FuturesGold.Models;
    using CustomerTradingSystem.Common.Views.Views;
    #endregion
    #region 插件引用
    #endregion
    #endregion

    /// <summary>
    /// 代理实物贵金属港交所市场交易 视图模型类。
    /// </summary>
    public partial class FuturesGoldViewModel : ViewModelBase
    {
        #region =================================属性======================================

        #region 私有
        #endregion
        #region 公共
        #region 快速交易

        /// <summary>
        /// 交易。
        /// </summary>
        public void Trade()
        {
            // The product is read once, so every check and the request use the same one. Its sswr
            // (decimal places), changeLimit (price step), singleLow and singleHigh strings drive
            // the checks below.
            FuturesGoldTradeProduct selectedProduct = this.Trade_SelectedProduct;

            //判断委托价格
            double transPrice = 0, triggerPrice = 0;
            // When OrderNum is 3, 4 or 5, the entered price is overwritten with "0". The empty and
            // parse checks then pass, the nonzero, decimal-place and limit checks below are
            // skipped, and the order goes out with a scaled price of "0".
            if (this.OrderNum == 3 || this.OrderNum == 4 || this.OrderNum == 5)
            {
                this.Trade_StayTransPrice = "0";
            }
            string stayTransPrice = this.Trade_StayTransPrice;
            // Each failure branch in this method clears the bound text, raises the matching focus
            // flag so the view moves the cursor back to that box, shows a message and returns
            // before anything is sent.
            if (string.IsNullOrEmpty(stayTransPrice))
            {
                this.Trade_StayTransPrice = "";
                this.StayTrade_StayTransPriceFocus = true;
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError10);
                return;
            }
            else if (!double.TryParse(stayTransPrice, out transPrice))
            {
                this.Trade_StayTransPrice = "";
                this.StayTrade_StayTransPriceFocus = true;
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError11);
                return;
            }

            else
            {
                // The sign, decimal-place and limit rules apply only to real prices. A parsed
                // price of 0 gets the same message as an empty box.
                if (this.OrderNum != 3 && this.OrderNum != 4 && this.OrderNum != 5)
                {
                    //委托价格为非法字符或null
                    if (transPrice == 0)
                    {
                        this.Trade_StayTransPrice = "";
                        this.StayTrade_StayTransPriceFocus = true;
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError10);
                        return;
                    }
                    //委托价格不能为负数
                    else if (transPrice < 0)
                    {
                        this.Trade_StayTransPrice = "";
                        this.StayTrade_StayTransPriceFocus = true;
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError12);
                        return;
                    }

                    // If the product's sswr does not parse as an integer, the decimal-place rule
                    // is skipped here. With sswr 2, a price of 350.255 has three decimal places
                    // and is rejected, while 350.25 passes.
                    int sswr;//小数位数

                    //判断委托价格小数位是否在产品选择的小数位之内。
                    if (int.TryParse(selectedProduct.sswr, out sswr) && TradeHelper.CheckDecimal(transPrice) > sswr)
                    {
                        this.Trade_StayTransPrice = "";
                        this.StayTrade_StayTransPriceFocus = true;
                        // The allowed number of places is appended to the message text, for
                        // example "...2位！" when sswr is 2.
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError13 + sswr + "位！");
                        return;
                    }
                    else
                    {
                        // Each limit is enforced only if its text parses. A price equal to a limit
                        // passes, because only strictly greater or strictly smaller values fail.
                        // Both directions share Trade_CheckError14.
                        double higlimit;
                        if (double.TryParse(this.Trade_Higlimit, out higlimit) && transPrice > higlimit)
                        {
                            this.Trade_StayTransPrice = "";
                            this.StayTrade_StayTransPriceFocus = true;
                            CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError14);
                            return;
                        }
                        double lowlimit;
                        if (double.TryParse(this.Trade_Lowlimit, out lowlimit) && transPrice < lowlimit)
                        {
                            this.Trade_StayTransPrice = "";
                            this.StayTrade_StayTransPriceFocus = true;
                            CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError14);
                            return;
                        }
                    }
                }
                // The price-step rule runs for every OrderNum, including 3 to 5, where the price
                // is 0 and 0 % step is 0, so it always passes. A missing, unparsable or zero
                // changeLimit turns the rule off, and the zero guard also keeps decimal % from
                // dividing by zero.
                double changeLimit;

                if (!string.IsNullOrEmpty(selectedProduct.changeLimit) && double.TryParse(selectedProduct.changeLimit, out changeLimit) && changeLimit != 0)
                {
                    // Both values are converted to decimal so that steps such as 0.05 divide
                    // exactly. With step 0.05, 350.25 leaves remainder 0 and passes, while 350.27
                    // leaves 0.02 and is rejected.
                    decimal multiplyResult = (decimal)transPrice % (decimal)changeLimit;
                    if (multiplyResult != 0)
                    {
                        this.Trade_StayTransPrice = "";
                        this.StayTrade_StayTransPriceFocus = true;
                        // The message is built by replacing the literal placeholder "changeLimit"
                        // in the ChangeLimitTips template with the product's step text.
                        CTSMessageBox.Show(FuturesGoldValues.ChangeLimitTips.Replace("changeLimit", selectedProduct.changeLimit));
                        return;
                    }

                }
            }

            #region 判断触发价格
            // The trigger price is checked only when CurApply_Type.type_num is nonzero. Otherwise
            // triggerPrice stays 0 and is later sent unscaled as "0".
            if (this.CurApply_Type.type_num != 0)
            {
                // These checks follow the order-price rules, but they run whatever OrderNum is,
                // and failures raise TriggerPriceFocus instead.
                string stayTriggerPrice = this.Trade_TriggerPrice;
                if (string.IsNullOrEmpty(stayTriggerPrice))
                {
                    this.Trade_TriggerPrice = "";
                    this.TriggerPriceFocus = true;
                    // Trigger messages reuse the order-price texts with "委托" replaced by "触发", so
                    // editing those templates changes both.
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError10.Replace("委托", "触发"));
                    return;
                }
                else if (!double.TryParse(stayTriggerPrice, out triggerPrice))
                {
                    this.Trade_TriggerPrice = "";
                    this.TriggerPriceFocus = true;
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError11.Replace("委托", "触发"));
                    return;
                }
                else
                {
                    //委托价格为非法字符或null
                    if (triggerPrice == 0)
                    {
                        this.Trade_TriggerPrice = "";
                        this.TriggerPriceFocus = true;
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError10.Replace("委托", "触发"));
                        return;
                    }
                    //委托价格不能为负数
                    else if (triggerPrice < 0)
                    {
                        this.Trade_TriggerPrice = "";
                        this.TriggerPriceFocus = true;
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError12.Replace("委托", "触发"));
                        return;
                    }

                    // Both decimal-place and range checks are skipped when the text they depend on
                    // does not parse, the same as for the order price.
                    int sswr;//小数位数
                    //判断委托价格小数位是否在产品选择的小数位之内。
                    if (int.TryParse(selectedProduct.sswr, out sswr) && TradeHelper.CheckDecimal(triggerPrice) > sswr)
                    {
                        this.Trade_TriggerPrice = "";
                        this.TriggerPriceFocus = true;
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError13 + sswr + "位！");
                        return;
                    }

                    double higlimit;
                    if (double.TryParse(this.Trade_Higlimit, out higlimit) && triggerPrice > higlimit)
                    {
                        this.Trade_TriggerPrice = "";
                        this.TriggerPriceFocus = true;
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError14);
                        return;
                    }
                    double lowlimit;
                    if (double.TryParse(this.Trade_Lowlimit, out lowlimit) && triggerPrice < lowlimit)
                    {
                        this.Trade_TriggerPrice = "";
                        this.TriggerPriceFocus = true;
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError14);
                        return;
                    }
                    //判断触发价格倍数
                    if (!string.IsNullOrEmpty(selectedProduct.changeLimit))
                    {
                        double changeLimit;
                        if (double.TryParse(selectedProduct.changeLimit, out changeLimit) && changeLimit != 0)
                        {
                            // The same exact decimal remainder as for the order price: with step
                            // 0.05, a trigger of 351.10 passes and 351.12 is rejected.
                            decimal multiplyResult = (decimal)triggerPrice % (decimal)changeLimit;
                            if (multiplyResult != 0)
                            {
                                this.Trade_TriggerPrice = "";
                                this.TriggerPriceFocus = true;
                                // First the step value is put into the template, then "委托" is
                                // swapped for "触发", so the wording refers to the trigger price.
                                string message = FuturesGoldValues.ChangeLimitTips.Replace("changeLimit", selectedProduct.changeLimit);
                                message = message.Replace("委托", "触发");
                                CTSMessageBox.Show(message);
                                return;
                            }

                        }
                    }
                }
            }
            #endregion

            #region 判断交易数量

            // Quantity checks: each failure clears Trade_TransAmt and raises Trade_TransAmtFocus.
            // It also raises DoubleClick_Focus, except when TradeWay_Flag is 2.
            string transAmt = this.Trade_TransAmt;
            double tranAmt = 0;
            if (string.IsNullOrEmpty(transAmt))
            {
                this.Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                // TradeWay_Flag 2 is also the case that later sends operationFlag "1". Every other
                // value sends "2".
                if (this.TradeWay_Flag != 2)
                {
                    this.DoubleClick_Focus = true;
                }
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError1);
                return;
            }
            else
            {
                if (!double.TryParse(transAmt, out tranAmt))
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    if (this.TradeWay_Flag != 2)
                    {
                        this.DoubleClick_Focus = true;
                    }
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError2);
                    return;
                }
                else
                {
                    //交易数量为非法字符或null
                    if (tranAmt == 0)
                    {
                        // A quantity that parses to 0 is reported with the same message as an
                        // empty box.
                        this.Trade_TransAmt = "";
                        this.Trade_TransAmtFocus = true;
                        if (this.TradeWay_Flag != 2)
                        {
                            this.DoubleClick_Focus = true;
                        }
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError1);
                        return;
                    }
                    //交易数量不能为负数
                    else if (tranAmt < 0)
                    {
                        this.Trade_TransAmt = "";
                        this.Trade_TransAmtFocus = true;
                        if (this.TradeWay_Flag != 2)
                        {
                            this.DoubleClick_Focus = true;
                        }
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError3);
                        return;
                    }
                    //交易数量不能为小数
                    else if (TradeHelper.CheckDecimal(tranAmt) > 0)
                    {
                        // Only whole quantities are accepted: 3 passes, while 1.5 has one decimal
                        // place and is rejected.
                        this.Trade_TransAmt = "";
                        this.Trade_TransAmtFocus = true;
                        if (this.TradeWay_Flag != 2)
                        {
                            this.DoubleClick_Focus = true;
                        }
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError4);
                        return;

                    }
                    //最大可开数量判断
                    double maxtranAmt = -1;
                    // The maximum is enforced only while Trade_MaxTradeAmtVisibility is Collapsed
                    // and its text parses once commas are removed. For example, "1,000" becomes
                    // 1000, so 1001 is rejected and 1000 passes.
                    if (this.Trade_MaxTradeAmtVisibility == Visibility.Collapsed && double.TryParse(this.Trade_MaxTradeAmt.Replace(",", string.Empty), out maxtranAmt))
                    {
                        if (tranAmt > maxtranAmt)
                        {
                            this.Trade_TransAmt = "";
                            this.Trade_TransAmtFocus = true;
                            if (this.TradeWay_Flag != 2)
                            {
                                this.DoubleClick_Focus = true;
                            }
                            CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError6);
                            return;
                        }
                    }
                    //单笔交易下限
                    double lowTradeCount;
                    // The per-order minimum applies only if singleLow parses. A closing order for
                    // exactly the whole closable amount is exempt from it.
                    if (double.TryParse(selectedProduct.singleLow, out lowTradeCount))
                    {
                        bool flag = true;
                        if (this.Trade_Orientation == 11 || this.Trade_Orientation == 21)
                        {
                            // Orientations 11 and 21 are the two closing directions (see handFlag
                            // below). GetProAmt is asked with false and 2 or 1 respectively. A
                            // result of -1 never grants the exemption. With singleLow 5 and 3
                            // closable, ordering 3 passes while ordering 2 is rejected.
                            double howManyToClose = this.GetProAmt(false, (this.Trade_Orientation == 21 ? 1 : 2));
                            if (howManyToClose != -1 && tranAmt == howManyToClose)
                                flag = false;
                        }

                        if (flag && tranAmt < lowTradeCount)
                        {
                            this.Trade_TransAmt = "";
                            this.Trade_TransAmtFocus = true;
                            if (this.TradeWay_Flag != 2)
                            {
                                this.DoubleClick_Focus = true;
                            }
                            CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError7);
                            return;
                        }
                    }
                    //单笔交易上限
                    double higTradeCount;
                    // The per-order maximum applies only if singleHigh parses, and a quantity
                    // equal to it passes.
                    if (double.TryParse(selectedProduct.singleHigh, out higTradeCount) && tranAmt > higTradeCount)
                    {
                        this.Trade_TransAmt = "";
                        this.Trade_TransAmtFocus = true;
                        if (this.TradeWay_Flag != 2)
                        {
                            this.DoubleClick_Focus = true;
                        }
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError8);
                        return;
                    }
                }
            }
            #endregion

            //判断短信确认是否选中
            if (this.StayTrade_SMSConfirm)
            {
                //手机号码为空或格式不正确的情况
                if (string.IsNullOrEmpty(this.StayTrade_MobileNo))
                {
                    // The phone number is checked only when SMS confirmation is ticked. An empty
                    // number is refused first.
                    this.StayTrade_MobileNoFocus = true;
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError18);
                    return;
                }
                else
                {
                    // The number is accepted if it equals the preset FuturesGoldValues.mobilenum
                    // text or is exactly eleven digits with nothing else. Spaces or a leading plus
                    // sign fail the pattern.
                    System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^(\d{11})$");
                    if (!this.StayTrade_MobileNo.Equals(FuturesGoldValues.mobilenum) && !reg.IsMatch(this.StayTrade_MobileNo))
                    {
                        this.StayTrade_MobileNoFocus = true;
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError19);
                        return;
                    }
                }
            }
            // All request fields are strings, because FastTrade passes them through as text.
            string appType, operationFlag, orderOrderNum, openOrDraw, number, transPrice_F, triggerPrice_F, sendMessage, mobileNum, canUseMoney;
            #region 发送委托交易流程请求
            // appType carries the same type_num that decided whether the trigger price was
            // checked.
            appType = this.CurApply_Type.type_num.ToString();
            if (this.TradeWay_Flag == 2)
            {
                operationFlag = "1";
            }
            else
            {
                operationFlag = "2";
            }
            // Orientations 10 and 11 (the buy directions in handFlag) send "1". Any other value,
            // including an unexpected one, sends "2".
            if (this.Trade_Orientation == 10 || this.Trade_Orientation == 11)
            {
                orderOrderNum = "1";
            }
            else
            {
                orderOrderNum = "2";
            }
            // Orientations 10 and 20 (opening) send "0". Every other value is treated as a close
            // and sends "1".
            if (this.Trade_Orientation == 10 || this.Trade_Orientation == 20)
            {
                openOrDraw = "0";
            }
            else
            {
                openOrDraw = "1";
            }
            // tranAmt is already known to be a positive whole number here, so its text has no
            // fractional part.
            number = tranAmt.ToString();
            int sswr_ssw;//小数位数
            // Prices are sent as whole multiples of the product precision: 350.25 with sswr 2
            // becomes 35025. Earlier checks skipped an unparsable sswr, but here it stops the
            // order with a runtime log and Trade_Error1.
            if (int.TryParse(selectedProduct.sswr, out sswr_ssw))
            {
                double transPrice_FF = transPrice * System.Math.Pow(10, sswr_ssw);
                transPrice_F = transPrice_FF.ToString();
            }
            else
            {
                WriteRuntimeLog("调用方法[Trade]异常。产品精度格式PricePre不正确，值为：" + selectedProduct.sswr);
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_Error1);
                return;
            }
            // A zero trigger, which is the case whenever the trigger was not checked, is sent as
            // "0" without scaling. A nonzero trigger is scaled like the price and has the same
            // sswr failure path.
            if (triggerPrice != 0)
            {
                if (int.TryParse(selectedProduct.sswr, out sswr_ssw))
                {
                    double triggerPrice_FF = triggerPrice * System.Math.Pow(10, sswr_ssw);
                    triggerPrice_F = triggerPrice_FF.ToString();
                }
                else
                {
                    WriteRuntimeLog("调用方法[Trade]异常。产品精度格式PricePre不正确，值为：" + selectedProduct.sswr);
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_Error1);
                    return;
                }
            }
            else
            {
                triggerPrice_F = triggerPrice.ToString();
            }

            // With SMS on, RealStayTrade_MobileNo is preferred whenever it is not the empty
            // string, and the typed StayTrade_MobileNo is the fallback. With SMS off, the number
            // is sent as an empty string.
            if (this.StayTrade_SMSConfirm)
            {
                sendMessage = "1";
                if (this.RealStayTrade_MobileNo != string.Empty)
                {
                    mobileNum = this.RealStayTrade_MobileNo;
                }
                else
                {
                    mobileNum = this.StayTrade_MobileNo;
                }
            }
            else
            {
                sendMessage = "0";
                mobileNum = "";
            }
            // The available funds stay empty unless Account_Balance is present, parses without
            // commas, and sswr parses. The amount is then scaled like the price, so "12,345.67"
            // with sswr 2 becomes 1234567.
            canUseMoney = string.Empty;
            //可用最大资金
            double maxCanMoney = 0;
            if (!string.IsNullOrEmpty(this.Account_Balance) && double.TryParse(this.Account_Balance.Replace(",", string.Empty), out maxCanMoney) && int.TryParse(selectedProduct.sswr, out sswr_ssw))
            {
                double canUseMoney_FF = maxCanMoney * System.Math.Pow(10, sswr_ssw);
                canUseMoney = canUseMoney_FF.ToString();
            }
            #endregion

            #region 状态提示输出

            // handFlag is used only for the trade log text. An orientation outside 10, 11, 20 and
            // 21 leaves it empty.
            string handFlag = string.Empty;
            switch (this.Trade_Orientation)
            {
                case 10:
                    handFlag = "买入开仓";
                    break;
                case 11:
                    handFlag = "买入平仓";
                    break;
                case 20:
                    handFlag = "卖出开仓";
                    break;
                case 21:
                    handFlag = "卖出平仓";
                    break;
            }
            // The log records the scaled price string that is actually sent, not the text the user
            // typed.
            this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔代理实物贵金属递延递延交易。交易类型：委托交易。" +
                "[产品ID：" + selectedProduct.prodcode + "]\n[交易方向:" + handFlag + "][委托数量：" + number + "][委托价格：" + transPrice_F + "][发送短信：" + (sendMessage == "0" ? "否 " : "是 ") + mobileNum + "]");
            #endregion
            // OrderNum becomes the request's tranType. The title "委托" becomes the window title in
            // FastTrade, which means the close-order warning there is not added on this path.
            string tranType = OrderNum.ToString();
            FastTrade(selectedProduct.prodcode, tranType, orderOrderNum, openOrDraw, transPrice_F, number, sendMessage, mobileNum, canUseMoney, appType, operationFlag, triggerPrice_F, "委托");
        }

        /// <summary>
        /// 快捷交易接口，在快速交易和快速平仓中用。
        /// </summary>
        public void FastTrade(string prodcode, string tranType, string buyOrSell, string openOrDraw, string commissionRate, string transCountS, string messRemind, string mobileNum, string moneycanused, string appType, string operationFlag, string trigPrc, string title)
        {
            #region 逻辑实现段

            // The three response objects are created here and filled by the request through ref.
            // Which one holds the answer depends on returnObj.PassFlag below.
            ReturnForFast returnObj = new ReturnForFast();
            FuturesGoldStayTradeResultResponse futuresGoldStayTradeResultResponse = new FuturesGoldStayTradeResultResponse();
            FuturesGoldStayTradeResponse futuresGoldStayTradeResponse = new FuturesGoldStayTradeResponse();
            int resultCodeNum = FuturesGoldRequest.FuturesGoldStayTradeRequestForFast(prodcode, tranType, buyOrSell, openOrDraw, commissionRate, transCountS, messRemind, mobileNum, moneycanused, appType, operationFlag, trigPrc, ref returnObj, ref futuresGoldStayTradeResultResponse, ref futuresGoldStayTradeResponse);
            //requestResult为null，超时或网络异常
            if (resultCodeNum == 0)
            {
                WriteRuntimeLog("调用方法[TradeControl]异常。requestResult为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }

            if (resultCodeNum == 2)
            {
                WriteRuntimeLog("调用方法[TradeControl]异常。passFlag在快捷流程处理中返回异常，后台处理错误。");
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_Error1);
                return;
            }
            // The window is built before the outcome is known, and some branches below never show
            // it. CloseEvent clears its content and DataContext so the closed view no longer stays
            // bound to this view model.
            this.m_TradeWindow = new CTSEjectWindow();
            this.m_TradeWindow.Title = title;

            this.m_TradeWindow.DataContext = this;
            this.m_TradeWindow.IsShowCloseButton = System.Windows.Visibility.Visible;
            this.m_TradeWindow.CloseEvent += delegate
            {
                if (this.m_TradeWindow != null)
                {
                    this.m_TradeWindow.ContentPresenter.Content = null;
                    this.m_TradeWindow.DataContext = null;
                }
            };
            // PassFlag "0" means the server has already finished the trade, and the outcome is in
            // the result response. Any other PassFlag means a confirmation step is needed, and the
            // outcome is in the stay-trade response.
            if (returnObj.PassFlag == "0")
            {
                //交易成功
                if (futuresGoldStayTradeResultResponse.TradeFlag == "0")
                {
                    this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔代理实物贵金属递延交易。交易类型：" + title + "交易。交易成功。");

                    // The success flag and tip text are set before the result view is inserted so
                    // that the view binds to the current values. ShowDialog then blocks until the
                    // window closes.
                    Trade_IsSuccess = true;
                    Trade_ResultTipMsg = futuresGoldStayTradeResultResponse.TipsMsg;
                    //处理委托、快速交易、快速平仓交易成功。
                    this.m_TradeWindow.ContentPresenter.Content = this.m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_TradeResult);
                    this.m_TradeWindow.ShowDialog();
                }
                else if (futuresGoldStayTradeResultResponse.TradeFlag == "5")
                {
                    // TradeFlag "5" closes the window and shows the insufficient-funds prompt.
                    // Choosing OK opens the margin transfer through Account_GuaraBalanceTransfer,
                    // and either choice ends the method.
                    if (this.m_TradeWindow != null)
                    {
                        this.m_TradeWindow.ContentPresenter.Content = null;
                        this.m_TradeWindow.DataContext = null;
                        this.m_TradeWindow.Close();
                    }
                    CTSMessageBoxResult mbr = CTSMessageBox.Show("可用资金不足，请转入保证金。", "确定", "返回");
                    if (mbr == CTSMessageBoxResult.OK)
                    {
                        this.Account_GuaraBalanceTransfer();
                        return;
                    }
                    else if (mbr == CTSMessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
                else
                {
                    this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔代理实物贵金属递延交易。交易类型：" + title + "交易。交易失败。" +
                        "\n[交易成功标志：" + futuresGoldStayTradeResultResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(futuresGoldStayTradeResultResponse.ErrorCode) ? "" : futuresGoldStayTradeResultResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(futuresGoldStayTradeResultResponse.ErrorMsg) ? "" : futuresGoldStayTradeResultResponse.ErrorMsg) + "]");
                    // For TradeFlag "1" or "3", the failure is only logged and the window is
                    // cleared. No window or message is shown to the user.
                    if (futuresGoldStayTradeResultResponse.TradeFlag == "1" || futuresGoldStayTradeResultResponse.TradeFlag == "3")
                    {
                        if (this.m_TradeWindow != null)
                        {
                            this.m_TradeWindow.ContentPresenter.Content = null;
                            this.m_TradeWindow.DataContext = null;
                        }
                    }
                    else
                    {
                        // Any other failing flag shows the result view with the error code and
                        // message joined by "<br>", which the view renders as HTML.
                        Trade_IsSuccess = false;
                        Trade_ResultTipMsg = "信息代码：" + futuresGoldStayTradeResultResponse.ErrorCode + "<br>提示信息：" + futuresGoldStayTradeResultResponse.ErrorMsg;

                        this.m_TradeWindow.ContentPresenter.Content = this.m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_TradeResult);
                        WriteRuntimeLog("调用方法[TradeResult]异常。futuresGoldStayTradeResultResponse返回TradeFlag不为0。");
                        this.m_TradeWindow.ShowDialog();
                    }
                }
            }
            else
            {
                // On the confirmation path, TradeFlag "0" shows ConfirmData, an HTML table, for
                // the user to approve. Any other flag is only logged.
                if (futuresGoldStayTradeResponse.TradeFlag == "0")
                {
                    this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔代理实物贵金属递延递延交易。交易类型：" + title + "交易。" +
                        "[产品ID：" + prodcode + "]，交易成功。");
                    //暂存交易提交成功，显示是否确认窗口
                    Trade_Confirm = futuresGoldStayTradeResponse.ConfirmData;
                    // The test compares the window title, so it depends on the caller passing
                    // exactly "快捷平仓" as title. The warning row is inserted before each closing
                    // table tag.
                    if (this.m_TradeWindow.Title.Equals("快捷平仓"))
                    {
                        Trade_Confirm = Trade_Confirm.Replace("</table>", "<tr><td align='center' colspan=7><b>请注意，您的委托价与当前市价存在较大差价，是否确认？</b></td></tr></table>");
                    }
                    // PassFlag "1" from the server reveals the password-verification area on the
                    // confirmation view. Any other value hides it.
                    if (futuresGoldStayTradeResponse.PassFlag == "1")
                    {
                        PassVerifyVisiblity = Visibility.Visible;
                    }
                    else
                    {
                        PassVerifyVisiblity = Visibility.Collapsed;
                    }
                    this.m_TradeWindow.ContentPresenter.Content = this.m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_TradeConfirm);
                    // The confirm flag must be set before ShowDialog, because ShowDialog blocks
                    // until the window closes.
                    StayTrade_IsConfirmClick = true;
                    this.m_TradeWindow.ShowDialog();
                }
                else
                {
                    // A failed confirmation request is logged and the window cleared, with no
                    // message box shown.
                    if (this.m_TradeWindow != null)
                    {
                        this.m_TradeWindow.ContentPresenter.Content = null;
                        this.m_TradeWindow.DataContext = null;
                    }
                    this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔代理实物贵金属递延递延交易。交易类型：" + title + "交易。" +
                        "[产品ID：" + prodcode + "]，交易失败。\n[交易成功标志：" + futuresGoldStayTradeResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(futuresGoldStayTradeResponse.ErrorCode) ? "" : futuresGoldStayTradeResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(futuresGoldStayTradeResponse.ErrorMsg) ? "" : futuresGoldStayTradeResponse.ErrorMsg) + "]");
                }
            }
            #endregion
        }

        /// <summary>
        /// 持仓平仓委托交易。
        /// </summary>
        public void BackHandTrade()
        {
            // Position orientation 11 sends operationFlag "1" and every other value sends "2".
            // This is the same field Trade fills from TradeWay_Flag.
            string operationFlag = string.Empty;
            if (this.PositionOrientation_OnClickSection == 11)//买入
            {
                operationFlag = "1";
            }
            else
            {
                operationFlag = "2";
            }
            int sswr;//小数位数
            // If the position product's sswr does not parse, the method returns at once with no
            // message, before any input is checked.
            if (!int.TryParse(this.SelectedTradeProduct_InPosition.sswr, out sswr)) return;
            string transPrice = string.Empty;//提交送往后台的价格
            //判断委托价格
            double stayTransPrice;//委托价格
            // An empty price box fails TryParse, so it gets the parse-error message rather than
            // the empty-price one used in Trade.
            if (!double.TryParse(this.TradePrice_FS, out stayTransPrice))
            {
                this.TradePrice_FS = "";
                this.StayPrice_FS_Focus = true;
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError11);
                return;
            }
            //委托价格为非法字符或null
            else if (stayTransPrice == 0)
            {
                this.TradePrice_FS = "";
                this.StayPrice_FS_Focus = true;
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError10);
                return;
            }
            //委托价格不能为负数
            else if (stayTransPrice < 0)
            {
                this.TradePrice_FS = "";
                this.StayPrice_FS_Focus = true;
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError10);
                return;
            }
            //判断委托价格是否在上下限之内。
            else
            {
                // The limits come from the _FS fields for the position panel. A limit is enforced
                // only when its text parses, and values equal to a limit pass.
                double higlimit;
                if (double.TryParse(this.Trade_Higlimit_FS, out higlimit) && stayTransPrice > higlimit)
                {
                    this.TradePrice_FS = "";
                    this.StayTrade_StayTransPriceFocus_FS = true;
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError14);
                    return;
                }
                double lowlimit;
                if (double.TryParse(this.Trade_Lowlimit_FS, out lowlimit) && stayTransPrice < lowlimit)
                {
                    this.TradePrice_FS = "";
                    this.StayTrade_StayTransPriceFocus_FS = true;
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError14);
                    return;
                }
            }
            // The price is scaled by sswr the same way as in Trade: 350.25 with sswr 2 is sent as
            // "35025".
            double transPrice_FF = stayTransPrice * System.Math.Pow(10, sswr);
            transPrice = transPrice_FF.ToString();

            string sendMessage = string.Empty, mobileNum = string.Empty;
            if (this.StayTrade_SMSConfirm_FS)
            {
                sendMessage = "1";
                if (this.RealStayTrade_MobileNo != string.Empty)
                {
                    mobileNum = this.RealStayTrade_MobileNo;
                }
                else
                {
                    mobileNum = this.StayTrade_MobileNo;
                }
            }
            else
            {
                sendMessage = "0";
                mobileNum = "";
            }

            // The quantity text TradeAmt_FS is sent as typed, with no quantity rules applied. The
            // remaining arguments are fixed literals. A null response is treated as a timeout or
            // network failure.
            FuturesGoldStayTradeResponse futuresGoldStayTradeResponse = FuturesGoldRequest.FuturesGoldStayTradeRequest(this.SelectedTradeProduct_InPosition.prodcode, operationFlag, "1", transPrice, this.TradeAmt_FS, sendMessage, mobileNum, "", "3", "1", "");
            if (futuresGoldStayTradeResponse == null)
            {
                //写入日志
                WriteRuntimeLog("调用方法[BackHandTrade]异常。futuresGoldStayTradeResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // Success opens a new "委托" window with the _FS confirmation view. It sets
            // BackHandTrade_IsConfirmClick before the blocking ShowDialog. The password area
            // follows PassFlag, as in FastTrade.
            if (futuresGoldStayTradeResponse.TradeFlag == "0")
            {
                this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔代理实物贵金属递延递延交易。交易类型：委托交易。" +
                    "[产品ID：" + this.SelectedTradeProduct_InPosition.prodcode + "]，交易成功。");

                Trade_Confirm = futuresGoldStayTradeResponse.ConfirmData;
                if (futuresGoldStayTradeResponse.PassFlag == "1")
                {
                    PassVerifyVisiblity = Visibility.Visible;
                }
                else
                {
                    PassVerifyVisiblity = Visibility.Collapsed;
                }
                this.m_TradeWindow = new CTSEjectWindow();
                this.m_TradeWindow.Title = "委托";
                this.m_TradeWindow.DataContext = this;
                this.m_TradeWindow.IsShowCloseButton = System.Windows.Visibility.Visible;
                this.m_TradeWindow.CloseEvent += delegate
                {
                    if (this.m_TradeWindow != null)
                    {
                        this.m_TradeWindow.ContentPresenter.Content = null;
                        this.m_TradeWindow.DataContext = null;
                    }
                };
                this.m_TradeWindow.ContentPresenter.Content = this.m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_TradeConfirm_FS);
                BackHandTrade_IsConfirmClick = true;
                this.m_TradeWindow.ShowDialog();
            }
            else
            {
                // A failed request is only written to the trade log. The user sees no message.
                this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔代理实物贵金属递延递延交易。交易类型：委托交易。" +
                    "[产品ID：" + this.SelectedTradeProduct_InPosition.prodcode + "]，交易失败。\n[交易成功标志：" + futuresGoldStayTradeResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(futuresGoldStayTradeResponse.ErrorCode) ? "" : futuresGoldStayTradeResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(futuresGoldStayTradeResponse.ErrorMsg) ? "" : futuresGoldStayTradeResponse.ErrorMsg) + "]");
                return;
            }
        }

        /// <summary>
        /// 确认提交委托交易，并显示交易结果。
        /// </summary>
        private void TradeResult()
        {
            // info stays null unless both the password and verification-code controls exist. The
            // order matters: both controls are seeded with m_RandomId, then the verification
            // control takes the password control's key part, and only after that is the info read.
            string info = null;
            if (this.ctrPWD != null && this.ctrVCode != null)
            {
                this.ctrPWD.updateSeed(this.m_RandomId);
                this.ctrVCode.updateSeed(this.m_RandomId);
                this.ctrVCode.commitKeyPart(this.ctrPWD.GetOcx());
                info = this.ctrPWD.getInfo();
            }
            // The same m_RandomId used to seed the controls is sent with the info, so the request
            // is tied to that seed.
            FuturesGoldStayTradeResultResponse futuresGoldStayTradeResultResponse = FuturesGoldRequest.FuturesGoldStayTradeResultRequest(info, this.m_RandomId);
            if (futuresGoldStayTradeResultResponse == null)
            {
                //写入日志
                WriteRuntimeLog("调用方法[TradeResult]异常。futuresGoldStayTradeResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                // After a network failure, the open confirmation window is cleared and closed, so
                // the user returns to the trade panel.
                if (this.m_TradeWindow != null)
                {
                    this.m_TradeWindow.ContentPresenter.Content = null;
                    this.m_TradeWindow.DataContext = null;
                    this.m_TradeWindow.Close();
                }
                return;
            }
            // This method reuses m_TradeWindow and swaps its content instead of opening a new
            // window. It expects FastTrade or BackHandTrade to have set and shown that window
            // already.
            if (futuresGoldStayTradeResultResponse.TradeFlag == "0")
            {
                //交易成功
                this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔代理实物贵金属递延交易。交易类型：委托交易。交易成功。");
                Trade_IsSuccess = true;
                Trade_ResultTipMsg = futuresGoldStayTradeResultResponse.TipsMsg;
                this.m_TradeWindow.ContentPresenter.Content = this.m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_TradeResult);
            }
            else if (futuresGoldStayTradeResultResponse.TradeFlag == "5")
            {
                // TradeFlag "5" handles insufficient funds as in FastTrade: it closes the window,
                // then offers the margin transfer, which runs only on OK.
                if (this.m_TradeWindow != null)
                {
                    this.m_TradeWindow.ContentPresenter.Content = null;
                    this.m_TradeWindow.DataContext = null;
                    this.m_TradeWindow.Close();
                }
                CTSMessageBoxResult mbr = CTSMessageBox.Show("可用资金不足，请转入保证金。", "确定", "返回");
                if (mbr == CTSMessageBoxResult.OK)
                {
                    this.Account_GuaraBalanceTransfer();
                }
            }
            else
            {
                //交易失败
                this.WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔代理实物贵金属递延交易。交易类型：委托交易。交易失败。" +
                    "\n[交易成功标志：" + futuresGoldStayTradeResultResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(futuresGoldStayTradeResultResponse.ErrorCode) ? "" : futuresGoldStayTradeResultResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(futuresGoldStayTradeResultResponse.ErrorMsg) ? "" : futuresGoldStayTradeResultResponse.ErrorMsg) + "]");
                // Other flags replace the confirmation view with the result view, showing the
                // error code and message joined by "<br>". A runtime log entry is also written.
                Trade_IsSuccess = false;
                Trade_ResultTipMsg = "信息代码：" + futuresGoldStayTradeResultResponse.ErrorCode + "<br>提示信息：" + futuresGoldStayTradeResultResponse.ErrorMsg;

                this.m_TradeWindow.ContentPresenter.Content = this.m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_TradeResult);
                WriteRuntimeLog("调用方法[TradeResult]异常。futuresGoldStayTradeResultResponse返回TradeFlag不为0。");
            }
        }

        #endregion
        #endregion
        #endregion

        #region =================================方法======================================

        #region 私有

        #endregion
        #region 公共
        #endregion

        #endregion
    }
}
