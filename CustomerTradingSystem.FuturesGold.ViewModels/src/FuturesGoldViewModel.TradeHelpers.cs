/*
 * Adds trade helpers to the futures-gold view model. They turn quantity and price text into a
 * frozen-fund figure or an order total, in normal and FS variants, and write the result to bound
 * properties; they also hide the currency label whenever input cannot be used. Other helpers fetch
 * a random id and then a captcha image keyed by it, and a timer hides the image after a timeout. A
 * raise-limit dialog passes its state to its confirm, cancel and ok callbacks through
 * m_UpLimitWindow and m_UpLimit_typeID. The remaining helpers test and clear trade input and
 * release timers, the quote subscription and shared lists.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.FuturesGold.Models;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.ViewModels.Services;

namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    public partial class FuturesGoldViewModel : ViewModelBase
    {
        #region 公共属性

        #region FS 辅助交易页面使用

        /// <summary>
        /// FS模式的货币名称
        /// </summary>
        public string Trade_CurrName_FS
        {
            get { return m_Trade_CurrName_FS; }
            set
            {
                m_Trade_CurrName_FS = value;
                // Notification is raised on every assignment, even when the value has not changed,
                // so bound views always refresh.
                OnPropertyChanged("Trade_CurrName_FS");
            }
        } 
        #endregion

        #endregion

        #region 公共方法

        /// <summary>
        /// 计算冻结资金
        /// </summary>
        /// <param name="amt">数量</param>
        /// <param name="price">价格</param>
        protected void StayTrade_CalculateFrozenPrice(string amt, string price)
        {
            // The label is shown first, and each rejection path below collapses it again.
            StayTrade_CurrNameVisibility = Visibility.Visible;

            //撒委托报价数据来源不同 
            if (OrderNum == 3 || OrderNum == 4 || OrderNum == 5)//即时委托
            {
                // For OrderNum 3, 4 or 5 the price argument is ignored and replaced by the
                // selected product's quote higlimit; if no quote is found, price becomes null and
                // the empty check below clears the result.
                Quote futuresGoldQuote = GetFuturesGoldQuoteByID(Trade_SelectedProduct.prodcode);
                price = futuresGoldQuote != null ? futuresGoldQuote.higlimit : null;
            }

            //未按规则传入参数。清空委托数据，不计算
            if (String.IsNullOrEmpty(amt) || String.IsNullOrEmpty(price))
            {
                Frozen_Price = "";
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                return;
            }

            // Double.TryParse uses the current culture, so the decimal and group separators follow
            // the user's locale.
            double amtDouble;
            if (!Double.TryParse(amt, out amtDouble))
            {
                //数量为非数字
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                Frozen_Price = "";
                return;
            }

            double priceDouble;
            if (!Double.TryParse(price, out priceDouble))
            {
                //价格为非数字
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                Frozen_Price = "";
                return;
            }

            //数量小于0、价格小于0
            if (amtDouble < 0)
            {
                // Only negative values are rejected; a zero quantity or price passes and gives a
                // frozen amount of 0.
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                Frozen_Price = "";
                return;
            }
            if (priceDouble < 0)
            {
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                Frozen_Price = "";
                return;
            }

            // Casting a parsed double beyond decimal's range throws OverflowException here instead
            // of clearing the result.
            decimal price1 = Decimal.Multiply((decimal)priceDouble, (decimal)amtDouble);//价格*数量
            decimal price2 = price1;//价格*数量
            decimal price3 = price1;//价格*手续费
            double singleNumDouble;
            // If Trade_SingleNum does not parse, both the unit scaling and the margin ratio are
            // skipped, so the fees are charged on the plain price×quantity.
            if (Double.TryParse(Trade_SingleNum, out singleNumDouble))//委托数量1手
            {
                // Example: price 400, quantity 2, lot 1000 with unit "0" gives 400×2×1000 =
                // 800000; with unit "1" the same numbers give 800000/1000 = 800.
                if (Trade_PRICUNIT == "0")//单位 每克
                {
                    price1 = Decimal.Multiply(price1, (decimal)singleNumDouble);
                }
                if (Trade_PRICUNIT == "1")//单位 每kg
                {
                    price1 = Decimal.Multiply(price1, (decimal)singleNumDouble);
                    price1 = Decimal.Divide(price1, 1000);
                }
                // Direction 10 applies Trade_Duotoubaobl and direction 20 applies
                // Trade_Kongtoubaobl to the scaled amount; if the ratio does not parse, price2
                // stays the unscaled price×quantity.
                if (Trade_Orientation == 10)//多头
                {
                    double trade_DuotoubaoblDouble;
                    if (Double.TryParse(Trade_Duotoubaobl, out trade_DuotoubaoblDouble))
                    {
                        price2 = Decimal.Multiply(price1, (decimal)trade_DuotoubaoblDouble);
                    }

                }
                else if (Trade_Orientation == 20)//空头
                {
                    double trade_Kongtoubaoblouble;
                    if (Double.TryParse(Trade_Kongtoubaobl, out trade_Kongtoubaoblouble))
                    {
                        price2 = Decimal.Multiply(price1, (decimal)trade_Kongtoubaoblouble);
                    }

                }
                else
                {
                    StayTrade_CurrNameVisibility = Visibility.Collapsed;
                    Frozen_Price = "";
                }
            }
            double bankFeeDouble;
            if (Double.TryParse(BankFee, out bankFeeDouble))//银行手续费
            {
                double goldFeeDouble;
                if (Double.TryParse(GoldFee, out goldFeeDouble))//贵金属手续费
                {
                    // The fee rate is applied to the full scaled amount, not to the margin part.
                    // Example: price1 800000, ratio 0.1 gives price2 80000; fees 0.0003+0.0002
                    // give price3 400, so the frozen amount is 80400.
                    double goldFee_BankFee = bankFeeDouble + goldFeeDouble;//手续费 = 银行手续费+贵金属手续费
                    price3 = Decimal.Multiply(price1, (decimal)goldFee_BankFee);
                    price1 = Decimal.Add(price2, price3);

                    // decimal.ToString keeps the scale produced by the multiplications and uses
                    // the current culture, so the text may carry trailing zeros.
                    Frozen_Price = price1.ToString();//委托价格

                }
                else
                {
                    //贵金属手续费有问题
                    StayTrade_CurrNameVisibility = Visibility.Collapsed;
                    Frozen_Price = "";
                }
            }
            else
            {
                //银行手续费有问题
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                Frozen_Price = "";
            }



        }

        /// <summary>
        /// FS模式，委托交易，计算冻结资金
        /// </summary>
        /// <param name="amt"></param>
        /// <param name="price"></param>
        protected void StayTrade_CalculateFrozenPrice_FS(string amt, string price)
        {
            // Mirrors StayTrade_CalculateFrozenPrice using the _FS inputs and outputs, but with no
            // OrderNum quote override, so the price always comes from the argument.
            StayTrade_CurrNameVisibility_FS = Visibility.Visible;

            //未按规则传入参数。清空委托数据，不计算
            if (String.IsNullOrEmpty(amt) || String.IsNullOrEmpty(price))
            {
                Frozen_Price_FS = "";
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                return;
            }

            double amtDouble;
            if (!Double.TryParse(amt, out amtDouble))
            {
                //数量为非数字
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                Frozen_Price_FS = "";
                return;
            }

            double priceDouble;
            if (!Double.TryParse(price, out priceDouble))
            {
                //价格为非数字
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                Frozen_Price_FS = "";
                return;
            }

            //数量小于0、价格小于0
            if (amtDouble < 0)
            {
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                Frozen_Price_FS = "";
                return;
            }
            if (priceDouble < 0)
            {
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                Frozen_Price_FS = "";
                return;
            }

            decimal price1 = Decimal.Multiply((decimal)priceDouble, (decimal)amtDouble);//价格*数量
            decimal price2 = price1;//价格*数量
            decimal price3 = price1;//价格*手续费
            double singleNumDouble;
            if (Double.TryParse(Trade_SingleNum_FS, out singleNumDouble))//委托数量1手
            {
                if (Trade_PRICUNIT_FS == "0")//单位 每克
                {
                    price1 = Decimal.Multiply(price1, (decimal)singleNumDouble);
                }
                if (Trade_PRICUNIT_FS == "1")//单位 每kg
                {
                    price1 = Decimal.Multiply(price1, (decimal)singleNumDouble);
                    price1 = Decimal.Divide(price1, 1000);
                }
                // Direction is read from the shared Trade_Orientation, not from an _FS property,
                // so both modes follow the same long/short selection.
                if (Trade_Orientation == 10)//多头
                {
                    double trade_DuotoubaoblDouble;
                    if (Double.TryParse(Trade_Duotoubaobl_FS, out trade_DuotoubaoblDouble))
                    {
                        price2 = Decimal.Multiply(price1, (decimal)trade_DuotoubaoblDouble);
                    }

                }
                else if (Trade_Orientation == 20)//空头
                {
                    double trade_Kongtoubaoblouble;
                    if (Double.TryParse(Trade_Kongtoubaobl_FS, out trade_Kongtoubaoblouble))
                    {
                        price2 = Decimal.Multiply(price1, (decimal)trade_Kongtoubaoblouble);
                    }

                }
                else
                {
                    StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                    Frozen_Price_FS = "";
                }
            }
            // The same fee formula as the normal mode, with BankFee_FS and GoldFee_FS as the
            // rates.
            double bankFeeDouble;
            if (Double.TryParse(BankFee_FS, out bankFeeDouble))//银行手续费
            {
                double goldFeeDouble;
                if (Double.TryParse(GoldFee_FS, out goldFeeDouble))//贵金属手续费
                {
                    double goldFee_BankFee = bankFeeDouble + goldFeeDouble;//手续费 = 银行手续费+贵金属手续费
                    price3 = Decimal.Multiply(price1, (decimal)goldFee_BankFee);
                    price1 = Decimal.Add(price2, price3);

                    Frozen_Price_FS = price1.ToString();//委托价格

                }
                else
                {
                    //贵金属手续费有问题
                    StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                    Frozen_Price_FS = "";
                }
            }
            else
            {
                //银行手续费有问题
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                Frozen_Price_FS = "";
            }
        }

        /// <summary>
        /// 计算委托金额
        /// </summary>
        /// <param name="amt">数量</param>
        /// <param name="price">价格</param>
        protected void StayTrade_CalculateTotalPrice(string amt, string price)
        {
            // Gives the order value only (price×quantity scaled by lot and unit), with no margin
            // ratio or fees, and writes it to StayTrade_TotalPrice.
            StayTrade_CurrNameVisibility = Visibility.Visible;

            //未按规则传入参数。清空委托数据，不计算
            if (String.IsNullOrEmpty(amt) || String.IsNullOrEmpty(price))
            {
                StayTrade_TotalPrice = "";
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                return;
            }

            double amtDouble;
            if (!Double.TryParse(amt, out amtDouble))
            {
                //数量为非数字
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                StayTrade_TotalPrice = "";
                return;
            }

            double priceDouble;
            if (!Double.TryParse(price, out priceDouble))
            {
                //价格为非数字
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                StayTrade_TotalPrice = "";
                return;
            }

            //数量小于0、价格小于0
            if (amtDouble < 0)
            {
                StayTrade_CurrNameVisibility = Visibility.Collapsed;
                StayTrade_TotalPrice = "";
                return;
            }

            // Example: price 300000, quantity 2, lot 1000, unit "1" gives 300000×2×1000/1000 =
            // 600000.
            decimal price1 = Decimal.Multiply((decimal)priceDouble, (decimal)amtDouble);//价格*数量

            double singleNumDouble;
            // If the lot size does not parse, the total is left as plain price×quantity and is
            // still published.
            if (Double.TryParse(Trade_SingleNum, out singleNumDouble))//委托数量1手
            {
                if (Trade_PRICUNIT == "0")//单位 每克
                {
                    price1 = Decimal.Multiply(price1, (decimal)singleNumDouble);
                }
                if (Trade_PRICUNIT == "1")//单位 每kg
                {
                    price1 = Decimal.Multiply(price1, (decimal)singleNumDouble);
                    price1 = Decimal.Divide(price1, 1000);
                }
            }

            StayTrade_TotalPrice = price1.ToString();
        }

        /// <summary>
        /// 计算委托金额,FS模式，委托交易
        /// </summary>
        /// <param name="amt"></param>
        /// <param name="price"></param>
        protected void StayTrade_CalculateTotalPrice_FS(string amt, string price)
        {
            // The FS counterpart of StayTrade_CalculateTotalPrice, reading Trade_SingleNum_FS and
            // Trade_PRICUNIT_FS.
            StayTrade_CurrNameVisibility_FS = Visibility.Visible;

            //未按规则传入参数。清空委托数据，不计算
            if (String.IsNullOrEmpty(amt) || String.IsNullOrEmpty(price))
            {
                StayTrade_TotalPrice_FS = "";
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                return;
            }

            double amtDouble;
            if (!Double.TryParse(amt, out amtDouble))
            {
                //数量为非数字
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                StayTrade_TotalPrice_FS = "";
                return;
            }

            double priceDouble;
            if (!Double.TryParse(price, out priceDouble))
            {
                //价格为非数字
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                StayTrade_TotalPrice_FS = "";
                return;
            }

            //数量小于0、价格小于0
            if (amtDouble < 0)
            {
                StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;
                StayTrade_TotalPrice_FS = "";
                return;
            }

            decimal price1 = Decimal.Multiply((decimal)priceDouble, (decimal)amtDouble);//价格*数量

            double singleNumDouble;
            if (Double.TryParse(Trade_SingleNum_FS, out singleNumDouble))//委托数量1手
            {
                if (Trade_PRICUNIT_FS == "0")//单位 每克
                {
                    price1 = Decimal.Multiply(price1, (decimal)singleNumDouble);
                }
                if (Trade_PRICUNIT_FS == "1")//单位 每kg
                {
                    price1 = Decimal.Multiply(price1, (decimal)singleNumDouble);
                    price1 = Decimal.Divide(price1, 1000);
                }
            }

            // Written even when no unit branch matched, so an unknown unit code yields
            // price×quantity×1.
            StayTrade_TotalPrice_FS = price1.ToString();
        }

        /// <summary>
        /// Returns the midprice of the first quote in Quotes whose prodcode matches the product, or
        /// "-" when none does.
        /// </summary>
        public string RealtimeTrade_GetTradePrice(FuturesGoldTradeProduct product)
        {
            Quote q = null;
            // A linear scan that stops at the first match, so with duplicate prodcodes the earlier
            // quote wins.
            foreach (Quote item in Quotes)
            {
                if (item.prodcode == product.prodcode)
                {
                    q = item;
                    break;
                }
            }
            if (q == null)
            {
                return "-";
            }
            return q.midprice;
        }

        /// <summary>
        /// 刷新验证码图片
        /// </summary>
        /// <param name="isShowTipMsg">是否显示错误信息提示框 true:显示 false:不显示</param>
        public void CreateNewValidationCode(bool isShowTipMsg)
        {
            MemoryStream imageStream = new MemoryStream();
            // The image is requested for m_RandomId, which GetRandomId sets; if that call failed,
            // whatever id was stored before is used.
            imageStream = CommonRequest.GetValidateCodeStream(m_RandomId);

            // On failure the previously shown image and the timer are left untouched.
            if (imageStream == null)
            {
                WriteRuntimeLog("调用方法[CreateNewValidationCode]异常，获取验证码失败");

                //网络异常！请稍后重试
                if (isShowTipMsg)
                    CTSMessageBox.Show(TipMessages.NetError);
                return;
            }

            // The stream is handed to the bound property, which keeps it from now on.
            ValidationCodeImage = imageStream;

            //验证码显示限时
            m_RefreshValidateCodeTimer.Stop();
            // Stopping before starting restarts the countdown from the full interval for each new
            // image; the timer must already exist through InitRefreshValidateCodeTimer, or this
            // throws NullReferenceException.
            m_RefreshValidateCodeTimer.Start();
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="isShowTipMsg"></param>
        public void GetRandomId(bool isShowTipMsg)
        {
            // A null or empty reply counts as failure.
            string randomId = CommonRequest.GetRandomId();

            if (String.IsNullOrEmpty(randomId))
            {
                WriteRuntimeLog("调用方法[GetRandomId]异常，获取RandomId失败");

                //网络异常！请稍后重试
                if (isShowTipMsg)
                    CTSMessageBox.Show(TipMessages.NetError);
                return;
            }

            // m_RandomId changes only on success, so a failed call keeps the earlier id for
            // CreateNewValidationCode.
            m_RandomId = randomId;
        }

        /// <summary>
        /// 设置 实时买入/实时卖出交易界面的标的不打开用户资金分析界面
        /// </summary>
        /// <param name="prodcode">标的字符串prodcode</param>
        /// <param name="orientation">true：做多 false：做空</param>
        /// <param name="priceShow">委托价</param>
        public void QuickTradeInfo(string prodcode, bool orientation, string priceShow)
        {
            // IsQuickTrade is true only while the properties below are assigned, and it is set
            // back to false at the end.
            IsQuickTrade = true;

            FuturesGoldTradeProduct trade_SelectedProduct = null;
            // The first product with a matching prodcode is used; if none matches, no trade
            // property changes.
            foreach (FuturesGoldTradeProduct item in TradeProducts)
            {
                if (item.prodcode == prodcode)
                {
                    trade_SelectedProduct = item;
                    break;
                }
            }
            if (trade_SelectedProduct != null)
            {
                Trade_SelectedProduct = trade_SelectedProduct;
                // true maps to 10 and false to 20, the two direction codes the frozen-fund
                // calculations test.
                if (orientation)
                {
                    Trade_Orientation = 10;
                }
                else
                {
                    Trade_Orientation = 20;
                }
                double priceDouble;
                // A numeric price is reformatted to Trade_CurrPre decimals, so with 2, "1234.5"
                // becomes "1234.50"; non-numeric text is passed through unchanged.
                if (Double.TryParse(priceShow, out priceDouble))
                {
                    priceShow = String.Format("{0:F" + Trade_CurrPre + "}", priceDouble);
                }
                Trade_StayTransPrice = priceShow;
            }

            IsQuickTrade = false;
        }

        #region 调高限额

        public void UpLimit(MyPro myPro)
        {
            // Stored so that OnUpLimitConfirm_NextStep can send it once the user confirms.
            m_UpLimit_typeID = myPro.typeID;

            m_UpLimitWindow = new CTSEjectWindow();
            m_UpLimitWindow.Title = String.Empty;
            // The dialog is bound to this view model, so its views reach the confirm and result
            // properties and callbacks here.
            m_UpLimitWindow.DataContext = this;
            // With the close button hidden, the dialog closes only through the views' buttons,
            // which lead to the callbacks below.
            m_UpLimitWindow.IsShowCloseButton = System.Windows.Visibility.Collapsed;
            // Runs on every close path, detaching the hosted view and the view model from the
            // window.
            m_UpLimitWindow.CloseEvent += delegate()
            {
                if (m_UpLimitWindow != null)
                {
                    m_UpLimitWindow.ContentPresenter.Content = null;
                    m_UpLimitWindow.DataContext = null;
                }
            };
            m_UpLimitWindow.ContentPresenter.Content = m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_UpLimitConfirm);
            // ShowDialog blocks until the window closes; the confirm and result steps replace the
            // content inside this same window.
            m_UpLimitWindow.ShowDialog();
        }

        /// <summary>
        /// 调高限额确认页面下一步按钮回调
        /// </summary>
        private void OnUpLimitConfirm_NextStep()
        {
            //调用递延实物贵金属调高临时限额交易结果请求
            FuturesGoldUpLimitResultResponse futuresGoldUpLimitResultResponse = FuturesGoldRequest.FuturesGoldUpLimitResultRequest(m_UpLimit_typeID);
            // A null response means a timeout or network failure: the error is shown and the
            // dialog is closed.
            if (futuresGoldUpLimitResultResponse == null)
            {
                //记录业务日志--交易
                WriteRuntimeLog("调用方法[TradeResult]异常。futuresGoldUpLimitResultResponse为null，超时或网络异常。");

                //超时或网络异常
                CTSMessageBox.Show(TipMessages.NetError);

                if (m_UpLimitWindow != null)
                {
                    m_UpLimitWindow.ContentPresenter.Content = null;
                    m_UpLimitWindow.DataContext = null;
                    m_UpLimitWindow.Close();
                }
            }
            //TradeFlag 交易成功标志 "0"
            else if (futuresGoldUpLimitResultResponse.TradeFlag == "0")
            {
                //记录交易日志-成功
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认申请了实物贵金属递延调高临时限额。交易类型：调高临时限额。交易成功。");

                // Success keeps the dialog open and swaps in the result view, which reads
                // Pro_UpLimit_IsSuccess and Pro_UpLimit_ResultMsg.
                Pro_UpLimit_IsSuccess = true;
                Pro_UpLimit_ResultMsg = futuresGoldUpLimitResultResponse.Msg;
                m_UpLimitWindow.ContentPresenter.Content = m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_UpLimitResult);
            }
            //交易失败
            else
            {

                //记录交易日志-失败
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔代理实物贵金属递延交易。交易类型：调高临时限额。交易失败。\n" +
                    "[交易成功标志：" + futuresGoldUpLimitResultResponse.TradeFlag + "]" +
                    "[错误码:" + (String.IsNullOrEmpty(futuresGoldUpLimitResultResponse.ErrorCode) ? "" : futuresGoldUpLimitResultResponse.ErrorCode) + "]" +
                    "[错误信息：" + (String.IsNullOrEmpty(futuresGoldUpLimitResultResponse.ErrorMsg) ? "" : futuresGoldUpLimitResultResponse.ErrorMsg) + "]");


                Pro_UpLimit_IsSuccess = false;
                // The error code and error text are joined with a "<br>" separator for the result
                // view.
                Pro_UpLimit_ResultMsg = "信息代码：" + futuresGoldUpLimitResultResponse.ErrorCode + "<br>提示信息：" + futuresGoldUpLimitResultResponse.ErrorMsg;
                m_UpLimitWindow.ContentPresenter.Content = m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_UpLimitResult);
                //记录业务日志--交易
                WriteRuntimeLog("调用方法[TradeResult]异常。futuresGoldUpLimitResultResponse返回TradeFlag不为0。");
            }

            

        }

        /// <summary>
        /// 调高限额确认页面取消按钮回调
        /// </summary>
        private void OnUpLimitConfirm_Cancel()
        {
            // Closing also fires the CloseEvent handler from UpLimit, which clears the content and
            // DataContext.
            if (m_UpLimitWindow != null)
            {
                m_UpLimitWindow.Close();
            }
        }

        /// <summary>
        /// 调高限额结果页面确定按钮回调
        /// </summary>
        private void OnUpLimitResult_Ok()
        {
            // No null check: this assumes the window opened by UpLimit is still assigned.
            m_UpLimitWindow.Close();
        }

        #endregion

        /// <summary>
        /// 交易输入界面是否为空
        /// </summary>
        public bool isTradeInputAllEmpty()
        {
            // Returns true when the user has entered nothing. In small-window mode only the active
            // input style is checked; otherwise both the text fields and the graphic input are
            // checked.
            if (isSmallWindowMode)
            {
                // PriceMode "0" checks only the text fields; any other value checks only
                // PicInputField.
                if (PriceMode == "0")//启用价格模式
                {
                    // The mobile number counts as input only while SMS confirmation is on.
                    bool flag2 = !String.IsNullOrEmpty(Trade_TransAmt) ||//数量
                                 !String.IsNullOrEmpty(Trade_StayTransPrice) ||//委托价
                                 (StayTrade_SMSConfirm && !String.IsNullOrEmpty(StayTrade_MobileNo));//短信校验
                    if (flag2)
                    {
                        return false;
                    }
                    return true;
                }
                else//图形化
                {
                    if (PicInputField != null && PicInputField.Count != 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
            else
            {
                bool flag = !String.IsNullOrEmpty(Trade_TransAmt) ||//数量
                            !String.IsNullOrEmpty(Trade_StayTransPrice) ||//委托价
                            (StayTrade_SMSConfirm && !String.IsNullOrEmpty(StayTrade_MobileNo)) ||//短信校验

                            (PicInputField != null && PicInputField.Count != 0);//图形化输入
                if (flag)
                {
                    return false;
                }
                return true;
            }

        }

        /// <summary>
        /// 清空交易输入数据
        /// </summary>
        public void ClearTradeInput()
        {
            Trade_TransAmt = "";
            Trade_StayTransPrice = "";
            // The mobile number is cleared only when SMS confirmation is on, matching the rule in
            // isTradeInputAllEmpty.
            if (StayTrade_SMSConfirm)
            {
                StayTrade_MobileNo = "";
            }        
            // No null check: calling this after DisposeViewModel, which sets PicInputField to
            // null, throws NullReferenceException.
            PicInputField.Clear();

            //复位交易窗体
            Trade_Reset = false;
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        public void DisposeViewModel()
        {
            //贵金属下单界面获取行情数据计时
            if (m_QuoteTimer != null)
            {
                // Each timer is stopped and set to null, so a second DisposeViewModel call skips
                // it.
                m_QuoteTimer.Stop();
                m_QuoteTimer = null;
            }

            //历史持仓明细界面 浮动盈亏计时器
            if (m_PositionProfitTimer != null)
            {
                m_PositionProfitTimer.Stop();
                m_PositionProfitTimer = null;
            }

            //金属下单界面销毁时，取消订阅行情数据
            if (m_IsRegQuote)
            {
                // Calls Quote_Register with the first two arguments empty to cancel the
                // subscription for m_RegProductList; an empty MarketType falls back to "G4", and a
                // return value of 1 is logged as a failure.
                int regRet = NativeMethods.Quote_Register("", "", GlobalValues.MarketType == "" ? "G4" : GlobalValues.MarketType, m_RegProductList);
                // The flag is cleared whatever the result, so a failed cancellation is not
                // retried.
                m_IsRegQuote = false;
                if (regRet == 1)
                {
                    WriteRuntimeLog("调用方法[DisposeViewModel]异常。NativeMethods.Quote_Register返回值为1，取消订阅行情数据失败。");
                }
            }

            if (FuturesGoldValues.FuturesGoldTradeProducts != null)
            {
                // The product list on FuturesGoldValues is emptied and then set to null, so other
                // readers of that property see null from here on.
                FuturesGoldValues.FuturesGoldTradeProducts.Clear();
                FuturesGoldValues.FuturesGoldTradeProducts = null;
            }

            // The captcha timer is not touched here; StopRefreshValidateCodeTimer handles it
            // separately.
            if (PicInputField != null)
            {
                PicInputField.Clear();
                PicInputField = null;
            }
        }
        #endregion
        #region 私有方法

        /// <summary>
        /// 写运行日志
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            // Every entry carries the class tag, so messages from this view model can be picked
            // out in a shared log.
            LogHelper.WriteRuntimeLog("[FuturesGoldViewModel] " + msg);
        }

        /// <summary>
        /// 写交易日志
        /// </summary>
        private void WriteTradeLog(string msg)
        {
            LogHelper.WriteTradeLog("[FuturesGoldViewModel] " + msg);
        }

        #endregion

        #region 测试数据

        /// <summary>
        /// 初始化测试数据
        /// </summary>
        private void InitTestData()
        {
        
        }

        #endregion
        /// <summary>
        /// 启动计时器 刷新验证码失效时间
        /// </summary>
        public void InitRefreshValidateCodeTimer()
        {
            // Created only once; later calls keep the existing timer and its handler, so the
            // handler is never attached twice.
            if (m_RefreshValidateCodeTimer == null)
            {
                m_RefreshValidateCodeTimer = new System.Timers.Timer();
                // The setting is in seconds, so a value of 60 gives a 60000 ms interval.
                m_RefreshValidateCodeTimer.Interval = DefaultValues.ValidationCodeOverTime * 1000;
                // Elapsed fires on a thread-pool thread and, because AutoReset defaults to true,
                // repeats until stopped; the timer is only started by CreateNewValidationCode.
                m_RefreshValidateCodeTimer.Elapsed += delegate(object sender, System.Timers.ElapsedEventArgs e)
                {
                    //验证码显示过时，
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Marshalled to the UI dispatcher because the bound visibility has to be
                        // changed on the UI thread.
                        ValidationCodeImageVisiblity = Visibility.Collapsed;
                    }));
                };
            }
        }

        /// <summary>
        /// 停止计时器 刷新验证码失效时间
        /// </summary>
        public void StopRefreshValidateCodeTimer()
        {
            if (m_RefreshValidateCodeTimer != null)
            {
                // The timer is only stopped and is kept, so a later CreateNewValidationCode can
                // start it again.
                m_RefreshValidateCodeTimer.Stop();
            }
        }
    }
}
