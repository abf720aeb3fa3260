/*
 * Holds the bindable state and commands of a WPF view model for futures gold trading, with a trade
 * area and a position area whose members end in _FS. Most setters write a private backing field
 * and then raise OnPropertyChanged with the property name as a literal string, which is how
 * bindings refresh. Price setters turn the "--" placeholder into an empty string and trigger total
 * and frozen amount calculations, amount setters reformat numbers to Trade_SettleCurrPre decimals
 * and derive capital amount text, and selecting a held product copies its fields into the _FS
 * properties. Commands are built on first read, cached, and forward to On... handler methods.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;

using System.Xml.XPath;


using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.FuturesGold.Models;

namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    public partial class FuturesGoldViewModel : ViewModelBase
    {


        #region 当前交易

        #region 属性

        #region 交易区属性

        /// <summary>
        /// 交易量是否获取焦点
        /// </summary>
        public bool Trade_TransAmtFocus
        {
            get
            {
                return this.m_Trade_TransAmtFocus;
            }
            set
            {

                // The setter has no equality check, so assigning the same value again still raises
                // PropertyChanged; every plain setter in this class behaves the same way, so each
                // assignment to a focus flag reaches the view.
                this.m_Trade_TransAmtFocus = value;
                // The literal passed to OnPropertyChanged must match the property name exactly; if
                // the property is renamed and this string is not, bindings on the new name will
                // never refresh. The same rule applies to every OnPropertyChanged call below.
                this.OnPropertyChanged("Trade_TransAmtFocus");
            }
        }

        /// <summary>
        /// 双击数字右移焦点开关
        /// </summary>
        public bool DoubleClick_Focus
        {
            get
            {
                return this.m_DoubleClick_Focus;
            }
            set
            {

                // Like the other focus flags, this is storage plus notification only; any
                // behaviour tied to the flag happens in code that observes the property, not in
                // this setter.
                this.m_DoubleClick_Focus = value;
                this.OnPropertyChanged("DoubleClick_Focus");
            }
        }




        /// <summary>
        /// 交易重置，当交易区HiLow变化后，实现重置功能
        /// </summary>
        public bool Trade_Reset
        {
            get
            {
                return this.m_Trade_Reset;
            }
            set
            {

                // The setter does no resetting itself; it stores the flag and raises the
                // notification, so any reset logic has to react to this property change.
                this.m_Trade_Reset = value;
                this.OnPropertyChanged("Trade_Reset");
            }
        }

        /// <summary>
        /// 触发价，就是挂单价输入框的值
        /// </summary>
        public string Trade_TriggerPrice
        {
            get
            {
                return this.m_Trade_TriggerPrice;
            }
            set
            {
                // The "--" placeholder is stored as an empty string, so this setter never stores
                // "--"; any other input, including null or non-numeric text, is stored unchanged.
                if (value == "--")
                {
                    this.m_Trade_TriggerPrice = "";
                }
                else
                {
                    this.m_Trade_TriggerPrice = value;
                }

                // The notification is raised in both branches, so observers read the cleaned value
                // even when "--" was replaced.
                this.OnPropertyChanged("Trade_TriggerPrice");
            }
        }

        /// <summary>
        /// 挂单价，即限价
        /// </summary>
        public string Trade_StayTransPrice
        {
            get
            {
                return this.m_Trade_StayTransPrice;
            }
            set
            {
                // isMoved starts true, so the max trade amount area is re-shown unless the one
                // case below proves the price did not actually change.
                bool isMoved = true;
                double old, newValue;
                // All three conditions must hold to treat the price as unmoved: the max amount
                // area is currently collapsed and both the incoming value and the previously
                // stored price parse as doubles. m_Trade_StayTransPrice still holds the old price
                // here because the new one is stored further down. Example: stored "1000.50",
                // incoming "1000.5", area collapsed gives equal doubles, so isMoved becomes false
                // and the area stays collapsed.
                if (Trade_MaxTradeAmtVisibility == System.Windows.Visibility.Collapsed && double.TryParse(value, out newValue) && double.TryParse(m_Trade_StayTransPrice, out old))
                {
                    // The comparison is numeric, not textual, so rewriting the same price with
                    // trailing or leading zeros does not count as a move.
                    if (old == newValue)
                    {
                        isMoved = false;
                    }
                }
                if (isMoved)
                {
                    // A real change, either price being unparseable (such as "--" or an empty
                    // stored price), or an area that is already visible all lead here.
                    Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Visible;
                }
                // Both calculations receive the raw incoming value, including "--", before it is
                // normalised below, together with the current Trade_TransAmt; they run while the
                // backing field still holds the previous price, so they must take the price from
                // their argument rather than from the property.
                this.StayTrade_CalculateTotalPrice(Trade_TransAmt, value);
                StayTrade_CalculateFrozenPrice(Trade_TransAmt, value);
                // Normalisation happens after the calculations, so only the stored value and the
                // getter see the empty string in place of "--".
                if (value == "--")
                {
                    this.m_Trade_StayTransPrice = "";
                }
                else
                {
                    this.m_Trade_StayTransPrice = value;
                }

                // Raised last, after the visibility change and both calculation calls have
                // returned.
                this.OnPropertyChanged("Trade_StayTransPrice");
            }
        }

        /// <summary>
        /// 是否发送短信
        /// </summary>
        public bool StayTrade_SMSConfirm
        {
            get
            {
                return this.m_StayTrade_SMSConfirm;
            }
            set
            {

                this.m_StayTrade_SMSConfirm = value;
                this.OnPropertyChanged("StayTrade_SMSConfirm");
            }
        }

        /// <summary>
        /// 接收短信的手机号码掩码
        /// </summary>
        public string StayTrade_MobileNo
        {
            get
            {
                return this.m_StayTrade_MobileNo;
            }
            set
            {
                // Holds the masked number for display; the full number is kept in
                // RealStayTrade_MobileNo, and this setter does not derive one from the other.
                this.m_StayTrade_MobileNo = value;
                this.OnPropertyChanged("StayTrade_MobileNo");
            }
        }

        /// <summary>
        /// 接收短信的手机号码
        /// </summary>
        public string RealStayTrade_MobileNo
        {
            get
            {
                return this.m_RealStayTrade_MobileNo;
            }
            set
            {
                // Unlike StayTrade_MobileNo, this setter raises no PropertyChanged, so no binding
                // is told when the full number changes.
                this.m_RealStayTrade_MobileNo = value;
            }
        }

        /// <summary>
        /// 短信收费
        /// </summary>
        public string StayTrade_SMSFee
        {
            get
            {
                return this.m_StayTrade_SMSFee;
            }
            set
            {

                this.m_StayTrade_SMSFee = value;
                this.OnPropertyChanged("StayTrade_SMSFee");
            }
        }

        /// <summary>
        /// 短信收费标准
        /// </summary>
        public string StayTrade_SMSFeeName
        {
            get
            {
                return this.m_StayTrade_SMSFeeName;
            }
            set
            {

                this.m_StayTrade_SMSFeeName = value;
                this.OnPropertyChanged("StayTrade_SMSFeeName");
            }
        }

        /// <summary>
        /// 冻结资金
        /// </summary>
        public string Frozen_Price
        {
            get
            {
                return this.m_Frozen_Price;
            }
            set
            {
                double dTotalPrice;
                // A value that parses as a double is rewritten with the "n" format using
                // Trade_SettleCurrPre decimal places; anything else, such as "--" or an empty
                // string, is stored verbatim. The precision is read at assignment time, so
                // changing Trade_SettleCurrPre later does not reformat an amount already stored.
                if (double.TryParse(value, out dTotalPrice))
                {
                    // The format string is built as "{0:n" + precision + "}", so a precision of 2
                    // yields "{0:n2}"; under a culture with comma grouping and a point decimal,
                    // 12345.5 becomes "12,345.50".
                    this.m_Frozen_Price = string.Format("{0:n" + Trade_SettleCurrPre + "}", dTotalPrice);
                }
                else
                {
                    this.m_Frozen_Price = value;
                }

                // The notification follows the store in both branches, so listeners read the final
                // formatted or verbatim text.
                this.OnPropertyChanged("Frozen_Price");
            }
        }

        /// <summary>
        /// 挂单-成交总价 
        /// </summary>
        public string StayTrade_TotalPrice
        {
            get
            {
                return this.m_StayTrade_TotalPrice;
            }
            set
            {
                double dTotalPrice;
                // Numeric input is formatted like Frozen_Price and also drives Trade_CapPrice;
                // non-numeric input is copied to both unchanged.
                if (double.TryParse(value, out dTotalPrice))
                {
                    this.m_StayTrade_TotalPrice = string.Format("{0:n" + Trade_SettleCurrPre + "}", dTotalPrice);

                    double Temp;
                    // The formatted string is parsed back rather than reusing dTotalPrice, so the
                    // value handed on is already rounded to the display precision; default double
                    // parsing accepts the group separators the "n" format added under the same
                    // current culture.
                    if (double.TryParse(m_StayTrade_TotalPrice, out Temp))
                    {
                        // The rounded amount is multiplied by 10 to the power of
                        // Trade_SettleCurrPre and passed as a string to TradeHelper.CmycurD, whose
                        // result becomes Trade_CapPrice. Example with precision 2: "12345.5" is
                        // stored as "12,345.50", parsed back to 12345.5, multiplied by 100 to
                        // 1234550, and "1234550" goes to CmycurD.
                        Trade_CapPrice = CustomerTradingSystem.Common.ViewModels.TradeHelper.CmycurD((Temp * (Math.Pow(10, Trade_SettleCurrPre))).ToString());
                    }
                }
                else
                {
                    // Non-numeric text such as "--" skips formatting and is mirrored into
                    // Trade_CapPrice as is, so both displays show the same placeholder.
                    this.m_StayTrade_TotalPrice = value;
                    Trade_CapPrice = value;
                }

                this.OnPropertyChanged("StayTrade_TotalPrice");
            }
        }

        /// <summary>
        /// 货币名称可见性
        /// </summary>
        public System.Windows.Visibility StayTrade_CurrNameVisibility
        {
            get
            {
                return this.m_StayTrade_CurrNameVisibility;
            }
            set
            {
                // Visibility values are passed straight through; setting Collapsed here does not
                // clear any related text.
                this.m_StayTrade_CurrNameVisibility = value;
                this.OnPropertyChanged("StayTrade_CurrNameVisibility");
            }
        }

        /// <summary>
        /// 限价输入框焦点
        /// </summary>
        public bool StayTrade_StayTransPriceFocus
        {
            get
            {
                return this.m_StayTrade_StayTransPriceFocus;
            }
            set
            {
                this.m_StayTrade_StayTransPriceFocus = value;
                this.OnPropertyChanged("StayTrade_StayTransPriceFocus");
            }
        }

        /// <summary>
        /// 触发价输入框焦点
        /// </summary>
        public bool TriggerPriceFocus
        {
            get
            {
                return this.m_TriggerPriceFocus;
            }
            set
            {
                this.m_TriggerPriceFocus = value;
                this.OnPropertyChanged("TriggerPriceFocus");
            }
        }

        /// <summary>
        /// 手机号输入框
        /// </summary>
        public bool StayTrade_MobileNoFocus
        {
            get
            {
                return this.m_StayTrade_MobileNoFocus;
            }
            set
            {
                this.m_StayTrade_MobileNoFocus = value;
                this.OnPropertyChanged("StayTrade_MobileNoFocus");
            }
        }

        /// <summary>
        /// 挂单确认按钮
        /// </summary>
        public bool StayTrade_IsConfirmClick
        {
            get
            {
                return this.m_StayTrade_IsConfirmClick;
            }
            set
            {

                this.m_StayTrade_IsConfirmClick = value;
                this.OnPropertyChanged("StayTrade_IsConfirmClick");
            }
        }

        /// <summary>
        /// 即时报价确认按钮
        /// </summary>
        public bool BackHandTrade_IsConfirmClick
        {
            get
            {
                return this.m_BackHandTrade_IsConfirmClick;
            }
            set
            {

                this.m_BackHandTrade_IsConfirmClick = value;
                this.OnPropertyChanged("BackHandTrade_IsConfirmClick");
            }
        }

        /// <summary>
        /// 即时报价和挂单的切换，添加此属性给前台按钮绑定样式用
        /// </summary>
        public bool IsQuickTrade
        {
            get
            {
                return this.m_IsQuickTrade;
            }
            set
            {

                this.m_IsQuickTrade = value;
                this.OnPropertyChanged("IsQuickTrade");
            }
        }

        /// <summary>
        /// 交易上限
        /// </summary>
        public string Trade_Higlimit
        {
            get
            {
                return this.m_Trade_Higlimit;
            }
            set
            {

                // Limits are kept as the raw strings received; this setter does not parse them or
                // compare them with Trade_Lowlimit.
                this.m_Trade_Higlimit = value;
                this.OnPropertyChanged("Trade_Higlimit");
            }
        }

        /// <summary>
        /// 交易下限
        /// </summary>
        public string Trade_Lowlimit
        {
            get
            {
                return this.m_Trade_Lowlimit;
            }
            set
            {

                this.m_Trade_Lowlimit = value;
                this.OnPropertyChanged("Trade_Lowlimit");
            }
        }

        /// <summary>
        /// 二代品种单位显示(中文)
        /// </summary>
        public string Trade_PRICUNITCN
        {
            get
            {
                return this.m_Trade_PRICUNITCN;
            }
            set
            {

                // Stored exactly as received; the Chinese unit text is not derived from
                // Trade_PRICUNIT here.
                this.m_Trade_PRICUNITCN = value;
                this.OnPropertyChanged("Trade_PRICUNITCN");
            }
        }

        /// <summary>
        /// 品种单位
        /// </summary>
        public string Trade_PRICUNIT
        {
            get
            {
                return this.m_Trade_PRICUNIT;
            }
            set
            {

                this.m_Trade_PRICUNIT = value;
                this.OnPropertyChanged("Trade_PRICUNIT");
            }
        }

        /// <summary>
        /// 首亏保证金比例
        /// </summary>
        public string Trade_Kongtoubaobl
        {
            get
            {
                return this.m_Trade_Kongtoubaobl;
            }
            set
            {

                // Ratios and fees in this area are stored as text exactly as received; none of
                // these setters parses or validates them.
                this.m_Trade_Kongtoubaobl = value;
                this.OnPropertyChanged("Trade_Kongtoubaobl");
            }
        }

        /// <summary>
        /// 单笔浮动止损
        /// </summary>
        public string Trade_ChangeLimit
        {
            get
            {
                return this.m_Trade_ChangeLimit;
            }
            set
            {

                this.m_Trade_ChangeLimit = value;
                this.OnPropertyChanged("Trade_ChangeLimit");
            }
        }

        /// <summary>
        /// 首赚保证金比例
        /// </summary>
        public string Trade_Duotoubaobl
        {
            get
            {
                return this.m_Trade_Duotoubaobl;
            }
            set
            {

                this.m_Trade_Duotoubaobl = value;
                this.OnPropertyChanged("Trade_Duotoubaobl");
            }
        }

        /// <summary>
        /// 银行手续费率
        /// </summary>
        public string BankFee
        {
            get
            {
                return this.m_bankfee;
            }
            set
            {

                this.m_bankfee = value;
                this.OnPropertyChanged("BankFee");
            }
        }

        /// <summary>
        /// 金商手续费率/首赚金商点差首亏金商点差
        /// </summary>
        public string GoldFee
        {
            get
            {
                return this.m_goldfee;
            }
            set
            {

                this.m_goldfee = value;
                this.OnPropertyChanged("GoldFee");
            }
        }

        #endregion

        #region 资金区属性


        /// <summary>
        /// 均价
        /// </summary>
        public string Trade_AvgPrice
        {
            get
            {
                return this.m_Trade_AvgPrice;
            }
            set
            {

                this.m_Trade_AvgPrice = value;
                this.OnPropertyChanged("Trade_AvgPrice");
            }
        }

        /// <summary>
        /// 多头均价
        /// </summary>
        public string Trade_dtAvgPrice
        {
            get
            {
                return this.m_Trade_dtAvgPrice;
            }
            set
            {

                this.m_Trade_dtAvgPrice = value;
                this.OnPropertyChanged("Trade_dtAvgPrice");
            }
        }

        /// <summary>
        /// 空头均价
        /// </summary>
        public string Trade_ktAvgPrice
        {
            get
            {
                return this.m_Trade_ktAvgPrice;
            }
            set
            {

                this.m_Trade_ktAvgPrice = value;
                this.OnPropertyChanged("Trade_ktAvgPrice");
            }
        }

        /// <summary>
        /// 均价可见性
        /// </summary>
        public System.Windows.Visibility Trade_AvgPriceVisibility
        {
            get
            {
                return this.m_Trade_AvgPriceVisibility;
            }
            set
            {
                // The three average price visibilities are independent; setting one does not
                // change the others.
                this.m_Trade_AvgPriceVisibility = value;
                this.OnPropertyChanged("Trade_AvgPriceVisibility");
            }
        }
        /// <summary>
        /// 多头均价可见性
        /// </summary>
        public System.Windows.Visibility Trade_dtAvgPriceVisibility
        {
            get
            {
                return this.m_Trade_dtAvgPriceVisibility;
            }
            set
            {
                this.m_Trade_dtAvgPriceVisibility = value;
                this.OnPropertyChanged("Trade_dtAvgPriceVisibility");
            }
        }
        /// <summary>
        /// 空头均价可见性
        /// </summary>
        public System.Windows.Visibility Trade_ktAvgPriceVisibility
        {
            get
            {
                return this.m_Trade_ktAvgPriceVisibility;
            }
            set
            {
                this.m_Trade_ktAvgPriceVisibility = value;
                this.OnPropertyChanged("Trade_ktAvgPriceVisibility");
            }
        }

        #endregion
        #endregion

        #region 集合

        /// <summary>
        /// 默认品种
        /// </summary>
        public bool IsDefaultProduct
        {
            get
            {
                return this.m_IsDefaultProduct;
            }
            set
            {

                this.m_IsDefaultProduct = value;
                this.OnPropertyChanged("IsDefaultProduct");
            }
        }

        /// <summary>
        /// 默认品种位置
        /// </summary>
        public int DefaultProductPosition
        {
            get
            {
                return this.m_DefaultProductPosition;
            }
            set
            {

                // No range check is made, so any int, including negatives, is stored and
                // announced.
                this.m_DefaultProductPosition = value;
                this.OnPropertyChanged("DefaultProductPosition");
            }
        }
        #endregion

        #region 全局
        /// <summary>
        /// 交易默认品种品种单位(中文)
        /// </summary>
        public string FuturesGoldUnit
        {
            get
            {
                return this.m_FuturesGoldUnit;
            }
            set
            {

                this.m_FuturesGoldUnit = value;
                this.OnPropertyChanged("FuturesGoldUnit");
            }
        }

        #endregion

        #endregion

        #region 我的交易

        #region 属性

        /// <summary>
        /// 交易密码验证码
        /// </summary>
        public Stream ValidationCodeImage
        {

            get
            {
                return this.m_ValidationCodeImageStream;
            }
            set
            {
                // The setter only swaps the reference: the previous stream is not disposed or
                // rewound here, so whoever assigns a new stream decides the lifetime of the old
                // one.
                this.m_ValidationCodeImageStream = value;
                this.OnPropertyChanged("ValidationCodeImage");
            }
        }

        /// <summary>
        /// 交易密码验证码是否显示
        /// </summary>
        public System.Windows.Visibility ValidationCodeImageVisiblity
        {
            get
            {
                return this.m_ValidationCodeImageVisiblity;
            }
            set
            {
                this.m_ValidationCodeImageVisiblity = value;
                this.OnPropertyChanged("ValidationCodeImageVisiblity");
            }
        }

        /// <summary>
        /// 交易密码是否显示
        /// </summary>
        public System.Windows.Visibility PassVerifyVisiblity
        {

            get
            {
                return this.m_PassVerifyVisiblity;
            }
            set
            {
                // Independent of ValidationCodeImageVisiblity; each visibility has to be set on
                // its own.
                this.m_PassVerifyVisiblity = value;
                this.OnPropertyChanged("PassVerifyVisiblity");
            }
        }

        /// <summary>
        /// 交易确认内容
        /// </summary>
        public string Trade_Confirm
        {
            get
            {
                return this.m_Trade_Confirm;
            }
            set
            {

                this.m_Trade_Confirm = value;
                this.OnPropertyChanged("Trade_Confirm");
            }
        }

        /// <summary>
        /// 交易状态
        /// </summary>
        public bool Trade_IsSuccess
        {
            get
            {
                return this.m_Trade_IsSuccess;
            }
            set
            {

                // Plain flag; this setter does not touch Trade_ResultTipMsg, so the outcome and
                // its message are set separately.
                this.m_Trade_IsSuccess = value;
                this.OnPropertyChanged("Trade_IsSuccess");
            }
        }

        /// <summary>
        /// 交易结果提示，其中的&lt;br&gt;替换为换行
        /// </summary>
        public string Trade_ResultTipMsg
        {
            get
            {
                return this.m_Trade_ResultTipMsg;
            }
            set
            {
                // Null is passed through unchanged, since calling Replace on it would throw; any
                // other text has every "<br>" turned into Environment.NewLine. Example: "Order
                // accepted<br>Please check" is stored as two lines.
                if (value != null)
                {
                    // Replace matches the exact text, so variants such as "<BR>" or "<br/>" stay
                    // in the message.
                    this.m_Trade_ResultTipMsg = value.Replace("<br>", System.Environment.NewLine);
                }
                else
                {
                    this.m_Trade_ResultTipMsg = value;
                }

                this.OnPropertyChanged("Trade_ResultTipMsg");
            }
        }

        /// <summary>
        /// 锁仓或解锁操作是否成功
        /// </summary>
        public Boolean Pro_UpLimit_IsSuccess
        {
            get
            {
                return this.m_Pro_UpLimit_IsSuccess;
            }
            set
            {

                this.m_Pro_UpLimit_IsSuccess = value;
                this.OnPropertyChanged("Pro_UpLimit_IsSuccess");
            }
        }

        /// <summary>
        /// 锁仓或解锁返回的提示
        /// </summary>
        public string Pro_UpLimit_ResultMsg
        {
            get
            {
                return this.m_Pro_UpLimit_ResultMsg;
            }
            set
            {
                if (value != null)
                {
                    // Same conversion as Trade_ResultTipMsg: null is kept, every "<br>" becomes a
                    // line break.
                    this.m_Pro_UpLimit_ResultMsg = value.Replace("<br>", System.Environment.NewLine);
                }
                else
                {
                    this.m_Pro_UpLimit_ResultMsg = value;
                }

                this.OnPropertyChanged("Pro_UpLimit_ResultMsg");
            }
        }

        /// <summary>
        /// 在持品种
        /// </summary>
        public List<Object> Account_Pro
        {
            get
            {
                return this.m_Account_Pro;
            }
            set
            {
                // This setter raises no PropertyChanged, and List<Object> reports no item changes
                // either, so the view learns of a new list or changed contents only if something
                // else raises a notification.
                this.m_Account_Pro = value;
            }
        }

        /// <summary>
        /// 暂时无在持品种提示语
        /// </summary>
        public string Account_Pro_NoDataTips
        {
            get
            {
                return this.m_Account_Pro_NoDataTips;
            }
            set
            {
                this.m_Account_Pro_NoDataTips = value;
                // Unlike Account_Pro, this tip text notifies the view, so replacing it refreshes
                // its binding.
                this.OnPropertyChanged("Account_Pro_NoDataTips");
            }
        }

        public bool Account_Pro_IsPC
        {
            get
            {
                return this.m_Account_Pro_IsPC;
            }
            set
            {
                this.m_Account_Pro_IsPC = value;
                this.OnPropertyChanged("Account_Pro_IsPC");
            }
        }

        /// <summary>
        /// 交易品种名称
        /// </summary>
        public string TradeProductName_FS
        {
            get
            {
                return this.m_TradeProductName_FS;
            }
            set
            {
                this.m_TradeProductName_FS = value;
                this.OnPropertyChanged("TradeProductName_FS");
            }
        }
        /// <summary>
        /// 平仓按钮（多平 ... 空平 ...）
        /// </summary>
        public string TradeType_FS_ClosePosition
        {
            get
            {
                return this.m_TradeType_FS_ClosePosition;
            }
            set
            {
                this.m_TradeType_FS_ClosePosition = value;
                this.OnPropertyChanged("TradeType_FS_ClosePosition");
            }
        }
        /// <summary>
        /// 开仓按钮（空开 ... 多开 ...
        /// </summary>
        public string TradeType_FS_OpenPosition
        {
            get
            {
                return this.m_TradeType_FS_OpenPosition;
            }
            set
            {
                this.m_TradeType_FS_OpenPosition = value;
                this.OnPropertyChanged("TradeType_FS_OpenPosition");
            }
        }
        /// <summary>
        /// 交易-交易量
        /// </summary>
        public string TradeAmt_FS
        {   
            get
            {
                return this.m_TradeAmt_FS;
            }
            set
            {
                // Unlike TradePrice_FS, this setter does not call the _FS total or frozen
                // calculations; TradePrice_FS reads the amount stored here when it runs them.
                this.m_TradeAmt_FS = value;

                this.OnPropertyChanged("TradeAmt_FS");
            }
        }

        /// <summary>
        /// 交易-限价可见性
        /// </summary>
        public System.Windows.Visibility TradePriceVisibility_FS
        {
            get
            {
                return this.m_TradePriceVisibility_FS;
            }
            set
            {
                // TradePrice_FS also assigns this on every price change, so a value written here
                // directly is replaced on the next price assignment.
                this.m_TradePriceVisibility_FS = value;

                this.OnPropertyChanged("TradePriceVisibility_FS");
            }
        }

        /// <summary>
        /// 交易-限价
        /// </summary>
        public string TradePrice_FS
        {
            get
            {
                return this.m_TradePrice_FS;
            }
            set
            {
                // The total and frozen amounts are computed first, from the current TradeAmt_FS
                // and the raw incoming price, including "--" or an empty string, while
                // m_TradePrice_FS still holds the previous price.
                this.StayTrade_CalculateTotalPrice_FS(TradeAmt_FS, value);
                this.StayTrade_CalculateFrozenPrice_FS(TradeAmt_FS, value);

                // An absent price, written as "--" or as empty text, is stored as "" and hides the
                // price; null matches neither test, so it goes to the else branch, is stored as
                // null and makes the price visible.
                if (value == "--" || value == string.Empty)
                {
                    this.m_TradePrice_FS = "";
                    // TradePriceVisibility_FS raises its own notification here, before
                    // TradePrice_FS does at the end, so the view receives the visibility change
                    // first.
                    TradePriceVisibility_FS = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    this.m_TradePrice_FS = value;
                    // Any other text, even non-numeric, is stored as given and makes the price
                    // visible.
                    TradePriceVisibility_FS = System.Windows.Visibility.Visible;
                }
                this.OnPropertyChanged("TradePrice_FS");
            }
        }

        /// <summary>
        /// 挂单后交易限价是否获取焦点
        /// </summary>
        public bool StayPrice_FS_Focus
        {
            get
            {
                return this.m_StayPrice_FS_Focus;
            }
            set
            {

                this.m_StayPrice_FS_Focus = value;
                this.OnPropertyChanged("StayPrice_FS_Focus");
            }
        }


        #region 平仓部分


        /// <summary>
        /// 平仓选择的产品
        /// </summary>
        public FuturesGoldTradeProduct SelectedTradeProduct_InPosition
        {
            get
            {
                return m_SelectedTradeProduct_InPosition;
            }
            set
            {
                // TryParse overwrites currpre (with 0 on failure) and the assignment happens only
                // on success, so Trade_CurrPre_FS changes only when value.sswr parses and
                // otherwise keeps the previous product's value. Example: sswr "3" sets it to 3,
                // sswr "abc" leaves it as it was.
                int currpre = 2;
                if (int.TryParse(value.sswr, out currpre))
                {
                    Trade_CurrPre_FS = currpre;
                }
                // Each assignment goes through its property setter, so one notification is raised
                // per copied field, in this order, before the selected product itself is stored.
                this.Trade_PRICUNITCN_FS = value.PRICUNITCN;
                this.Trade_SingleNum_FS = value.singleNum;
                this.Trade_PRICUNIT_FS = value.PRICUNIT;
                //最大交易量需要和交易面板的一样，根据报价的hilow来确定品种明细里面的hilow字段是否显示在页面
                this.Trade_ChangeLimit_FS = value.changeLimit;
                // Margin ratios and fee rates are copied as strings without parsing, so whatever
                // text the product carries reaches the view unchanged.
                this.Trade_Duotoubaobl_FS = value.duotoubaobl;
                this.Trade_Kongtoubaobl_FS = value.kongtoubaobl;
                this.BankFee_FS = value.bankfee;
                this.GoldFee_FS = value.goldfee;
                // When GlobalValues.TransQuoteDataGetType is true, limits come from the quote
                // returned by GetFuturesGoldQuoteByID for the product's prodcode if it qualifies;
                // otherwise they come from the product record.
                if (GlobalValues.TransQuoteDataGetType)
                {
                    Quote quote = GetFuturesGoldQuoteByID(value.prodcode);
                    // The quote is used only if it exists and both higlimit and lowlimit are
                    // non-null, so the two limits always come from the same source; midprice is
                    // copied from the quote without its own null check.
                    if (quote != null && quote.higlimit != null && quote.lowlimit != null)
                    {
                        Trade_Higlimit_FS = quote.higlimit;
                        Trade_Lowlimit_FS = quote.lowlimit;
                        Trade_MidPrice_FS = quote.midprice;
                    }
                    else
                    {
                        // Fallback to the product's limits; Trade_MidPrice_FS is not touched on
                        // this path or in the outer else branch below, so it keeps the mid price
                        // from an earlier selection.
                        Trade_Higlimit_FS = value.higlimit;
                        Trade_Lowlimit_FS = value.lowlimit;
                    }
                    
                }
                else
                {
                    // With GlobalValues.TransQuoteDataGetType false, no quote lookup is made and
                    // the product record is the only source of limits.
                    Trade_Higlimit_FS = value.higlimit;
                    Trade_Lowlimit_FS = value.lowlimit;
                }

                // The backing field is written last, so while the assignments above run, the
                // getter still returns the previously selected product; no PropertyChanged is
                // raised for this property itself.
                m_SelectedTradeProduct_InPosition = value;
            }
        }

        /// <summary>
        /// 交量单位
        /// </summary>
        public string Trade_PRICUNIT_FS
        {
            get
            {
                return m_Trade_PRICUNIT_FS;
            }
            set
            {
                m_Trade_PRICUNIT_FS = value;

                this.OnPropertyChanged("Trade_PRICUNIT_FS");
            }
        }

        /// <summary>
        /// 单数价格
        /// </summary>
        public string Trade_SingleNum_FS
        {
            get
            {
                return this.m_Trade_SingleNum_FS;

            }
            set
            {
                m_Trade_SingleNum_FS = value;

                this.OnPropertyChanged("Trade_SingleNum_FS");
            }
        }

        /// <summary>
        /// 冻结资金
        /// </summary>
        public string Frozen_Price_FS
        {
            get
            {
                return this.m_Frozen_Price_FS;
            }
            set
            {
                double dTotalPrice;
                // Mirrors Frozen_Price and formats with the shared Trade_SettleCurrPre, not with
                // Trade_CurrPre_FS taken from the selected product; non-numeric text is stored
                // unchanged.
                if (double.TryParse(value, out dTotalPrice))
                {
                    this.m_Frozen_Price_FS = string.Format("{0:n" + Trade_SettleCurrPre + "}", dTotalPrice);
                }
                else
                {
                    this.m_Frozen_Price_FS = value;
                }

                this.OnPropertyChanged("Frozen_Price_FS");
            }
        }

        /// <summary>
        /// 挂单-成交总价 
        /// </summary>
        public string StayTrade_TotalPrice_FS
        {
            get
            {
                return this.m_StayTrade_TotalPrice_FS;
            }
            set
            {
                double dTotalPrice;
                // Same derivation as StayTrade_TotalPrice, writing the formatted text here and the
                // CmycurD result to Trade_CapPrice_FS; non-numeric input is copied to both.
                if (double.TryParse(value, out dTotalPrice))
                {
                    this.m_StayTrade_TotalPrice_FS = string.Format("{0:n" + Trade_SettleCurrPre + "}", dTotalPrice);

                    double Temp;
                    if (double.TryParse(m_StayTrade_TotalPrice_FS, out Temp))
                    {
                        // Example with Trade_SettleCurrPre 0 under comma grouping: "2500.4" is
                        // formatted as "2,500", parsed back to 2500, multiplied by 1, and "2500"
                        // is passed to CmycurD.
                        Trade_CapPrice_FS = CustomerTradingSystem.Common.ViewModels.TradeHelper.CmycurD((Temp * (Math.Pow(10, Trade_SettleCurrPre))).ToString());
                    }
                }
                else
                {
                    // Non-numeric text such as "--" is mirrored into Trade_CapPrice_FS unchanged,
                    // matching the trade area.
                    this.m_StayTrade_TotalPrice_FS = value;
                    Trade_CapPrice_FS = value;
                }

                this.OnPropertyChanged("StayTrade_TotalPrice_FS");
            }
        }


        /// <summary>
        /// 限价输入框焦点
        /// </summary>
        public bool StayTrade_StayTransPriceFocus_FS
        {
            get
            {
                return this.m_StayTrade_StayTransPriceFocus_FS;
            }
            set
            {
                this.m_StayTrade_StayTransPriceFocus_FS = value;
                this.OnPropertyChanged("StayTrade_StayTransPriceFocus_FS");
            }
        }


        /// <summary>
        /// 是否发送短信
        /// </summary>
        public bool StayTrade_SMSConfirm_FS
        {
            get
            {
                return this.m_StayTrade_SMSConfirm_FS;
            }
            set
            {

                this.m_StayTrade_SMSConfirm_FS = value;
                this.OnPropertyChanged("StayTrade_SMSConfirm_FS");
            }
        }

        /// <summary>
        /// 交易金额大写
        /// </summary>
        public string Trade_CapPrice_FS
        {
            get
            {
                return m_Trade_CapPrice_FS;
            }
            set
            {
                // Receives either the CmycurD result for a numeric total or the raw non-numeric
                // text from StayTrade_TotalPrice_FS.
                m_Trade_CapPrice_FS = value;
                this.OnPropertyChanged("Trade_CapPrice_FS");
            }
        }
        /// <summary>
        /// 二代小数位数
        /// </summary>
        public int Trade_CurrPre_FS
        {
            get
            {
                return m_Trade_CurrPre_FS;
            }
            set
            {
                // No range check is applied; the selected-product setter assigns it from the
                // product's sswr field when that parses as an int.
                m_Trade_CurrPre_FS = value;

                this.OnPropertyChanged("Trade_CurrPre_FS");
            }
        }


        /// <summary>
        /// 首亏保证金比例
        /// </summary>
        public string Trade_Kongtoubaobl_FS
        {
            get
            {
                return this.m_Trade_Kongtoubaobl_FS;
            }
            set
            {

                this.m_Trade_Kongtoubaobl_FS = value;
                this.OnPropertyChanged("Trade_Kongtoubaobl_FS");
            }
        }

        /// <summary>
        /// 单笔浮动止损
        /// </summary>
        public string Trade_ChangeLimit_FS
        {
            get
            {
                return this.m_Trade_ChangeLimit_FS;
            }
            set
            {

                this.m_Trade_ChangeLimit_FS = value;


                this.OnPropertyChanged("Trade_ChangeLimit_FS");
            }
        }

        /// <summary>
        /// 首赚保证金比例
        /// </summary>
        public string Trade_Duotoubaobl_FS
        {
            get
            {
                return this.m_Trade_Duotoubaobl_FS;
            }
            set
            {

                this.m_Trade_Duotoubaobl_FS = value;
                this.OnPropertyChanged("Trade_Duotoubaobl_FS");
            }
        }

        /// <summary>
        /// 交易上限
        /// </summary>
        public string Trade_Higlimit_FS
        {
            get
            {
                return this.m_Trade_Higlimit_FS;
            }
            set
            {

                // As in the trade area, limits are strings; SelectedTradeProduct_InPosition fills
                // this from the quote or from the product record.
                this.m_Trade_Higlimit_FS = value;
                this.OnPropertyChanged("Trade_Higlimit_FS");
            }
        }

        /// <summary>
        /// 中间价
        /// </summary>
        public string Trade_MidPrice_FS
        {
            get
            {
                return this.m_Trade_MidPrice_FS;
            }
            set
            {

                // This setter raises no PropertyChanged, so a binding on Trade_MidPrice_FS is not
                // refreshed when SelectedTradeProduct_InPosition copies in a quote's mid price.
                this.m_Trade_MidPrice_FS = value;
            }
        }

        /// <summary>
        /// 交易下限
        /// </summary>
        public string Trade_Lowlimit_FS
        {
            get
            {
                return this.m_Trade_Lowlimit_FS;
            }
            set
            {

                this.m_Trade_Lowlimit_FS = value;
                this.OnPropertyChanged("Trade_Lowlimit_FS");
            }
        }

        /// <summary>
        /// 银行手续费率
        /// </summary>
        public string BankFee_FS
        {
            get
            {
                return this.m_bankfee_FS;
            }
            set
            {

                this.m_bankfee_FS = value;
                this.OnPropertyChanged("BankFee_FS");
            }
        }



        /// <summary>
        /// 点击持仓时保存的持仓方向，平仓前用它判断方向
        /// </summary>
        public int PositionOrientation_OnClickSection
        {
            get
            {
                return m_PositionOrientation_OnClickSection;
            }
            set
            {
                // Plain storage without notification; the value stays until assigned again, so a
                // later reader sees the direction from the most recent assignment.
                m_PositionOrientation_OnClickSection = value;
            }
        }

        /// <summary>
        /// 金商手续费率/首赚金商点差首亏金商点差
        /// </summary>
        public string GoldFee_FS
        {
            get
            {
                return this.m_goldfee_FS;
            }
            set
            {

                this.m_goldfee_FS = value;
                this.OnPropertyChanged("GoldFee_FS");
            }
        }

        /// <summary>
        /// 平仓-开仓方向（多/空）
        /// </summary>
        public int Trade_Orientation_CP_FS
        {
            get
            {
                return m_Trade_Orientation_CP_FS;
            }
            set
            {
                // Directions are held as ints with no range check; this setter does not compare
                // them with Trade_Orientation_OP_FS or PositionOrientation_OnClickSection.
                m_Trade_Orientation_CP_FS = value;
                this.OnPropertyChanged("Trade_Orientation_CP_FS");
            }
        }

        /// <summary>
        /// 开仓-开仓方向（多/空）
        /// </summary>
        public int Trade_Orientation_OP_FS
        {
            get
            {
                return m_Trade_Orientation_OP_FS;
            }
            set
            {
                m_Trade_Orientation_OP_FS = value;
                this.OnPropertyChanged("Trade_Orientation_OP_FS");
            }
        }

        /// <summary>
        /// 二代品种单位显示(中文)
        /// </summary>
        public string Trade_PRICUNITCN_FS
        {
            get
            {
                return this.m_Trade_PRICUNITCN_FS;
            }
            set
            {

                this.m_Trade_PRICUNITCN_FS = value;
                this.OnPropertyChanged("Trade_PRICUNITCN_FS");
            }
        }


        /// <summary>
        /// 货币名称可见性
        /// </summary>
        public System.Windows.Visibility StayTrade_CurrNameVisibility_FS
        {
            get
            {
                return this.m_StayTrade_CurrNameVisibility_FS;
            }
            set
            {
                this.m_StayTrade_CurrNameVisibility_FS = value;
                this.OnPropertyChanged("StayTrade_CurrNameVisibility_FS");
            }
        }



        #endregion

        /// <summary>
        /// 显示交易方式
        /// </summary>
        public System.Windows.Visibility ShowTradeWay
        {
            get
            {
                return this.m_ShowTradeWay;
            }
            set
            {
                this.m_ShowTradeWay = value;
                this.OnPropertyChanged("ShowTradeWay");
            }
        }


        /// <summary>
        /// 撤销返回的结果
        /// </summary>
        public string Pro_Repeal_Confirm
        {
            get
            {
                return this.m_Pro_Repeal_Confirm;
            }
            set
            {

                this.m_Pro_Repeal_Confirm = value;
                this.OnPropertyChanged("Pro_Repeal_Confirm");
            }
        }

        /// <summary>
        /// 解锁剩余时间
        /// </summary>
        public int Pro_Repeal_LockTime
        {
            get
            {
                return this.m_Pro_Repeal_LockTime;
            }
            set
            {

                // Any int is accepted, including zero and negatives; this setter does not update
                // Pro_Repeal_LockTimeRemain or Pro_Repeal_LockTimeTips, which are set separately.
                this.m_Pro_Repeal_LockTime = value;
                this.OnPropertyChanged("Pro_Repeal_LockTime");
            }
        }

        /// <summary>
        /// 解锁剩余秒数
        /// </summary>
        public string Pro_Repeal_LockTimeRemain
        {
            get
            {
                return this.m_Pro_Repeal_LockTimeRemain;
            }
            set
            {

                this.m_Pro_Repeal_LockTimeRemain = value;
                this.OnPropertyChanged("Pro_Repeal_LockTimeRemain");
            }
        }

        /// <summary>
        /// 解锁剩余秒数提示
        /// </summary>
        public string Pro_Repeal_LockTimeTips
        {
            get
            {
                return this.m_Pro_Repeal_LockTimeTips;
            }
            set
            {

                this.m_Pro_Repeal_LockTimeTips = value;
                this.OnPropertyChanged("Pro_Repeal_LockTimeTips");
            }
        }

        /// <summary>
        /// 撤单是否成功
        /// </summary>
        public Boolean Pro_Repeal_IsSuccess
        {
            get
            {
                return this.m_Pro_Repeal_IsSuccess;
            }
            set
            {

                // Stores the outcome flag only; Pro_Repeal_ResultTipMsg carries the text and is
                // set separately.
                this.m_Pro_Repeal_IsSuccess = value;
                this.OnPropertyChanged("Pro_Repeal_IsSuccess");
            }
        }

        /// <summary>
        /// 撤单返回的提示
        /// </summary>
        public string Pro_Repeal_ResultTipMsg
        {
            get
            {
                return this.m_Pro_Repeal_ResultTipMsg;
            }
            set
            {
                // Same conversion as Trade_ResultTipMsg: null is kept, every "<br>" becomes
                // Environment.NewLine.
                if (value != null)
                {
                    this.m_Pro_Repeal_ResultTipMsg = value.Replace("<br>", System.Environment.NewLine);
                }
                else
                {
                    this.m_Pro_Repeal_ResultTipMsg = value;
                }

                this.OnPropertyChanged("Pro_Repeal_ResultTipMsg");
            }
        }


        /// <summary>
        /// 暂时无挂单品种提示语
        /// </summary>
        public string ResPro_NoDataTips
        {
            get
            {
                return this.m_ResPro_NoDataTips;
            }
            set
            {
                this.m_ResPro_NoDataTips = value;
                this.OnPropertyChanged("ResPro_NoDataTips");
            }
        }

        /// <summary>
        /// 点击更多显示MoreFlag
        /// </summary>
        public System.Windows.Visibility ResPro_MoreFlag
        {
            get
            {
                return this.m_ResPro_MoreFlag;
            }
            set
            {
                // Set independently of ResPro_MorePage; this setter does not compute it from the
                // page value.
                this.m_ResPro_MoreFlag = value;
                this.OnPropertyChanged("ResPro_MoreFlag");
            }
        }


        /// <summary>
        /// 需要调到的页码
        /// </summary>
        public string ResPro_MorePage
        {
            get
            {
                return this.m_ResPro_MorePage;
            }
            set
            {

                // Stored as a string, so no parse or bounds check against a page count happens
                // here.
                this.m_ResPro_MorePage = value;
                this.OnPropertyChanged("ResPro_MorePage");
            }
        }

        /// <summary>
        /// 当前查看的类型：全部、已排挂、未排挂
        /// </summary>
        public string DelegateManage_SelectedDelegateType
        {
            get
            {
                return this.m_DelegateManage_SelectedDelegateType;
            }
            set
            {

                this.m_DelegateManage_SelectedDelegateType = value;
                this.OnPropertyChanged("DelegateManage_SelectedDelegateType");
            }
        }

        #endregion

        #endregion

        #region 命令

        #region 当前交易
        /// <summary>
        /// 最大交易量
        /// </summary>
        public ICommand TradeMaxAmtCommand
        {
            get
            {
                // The command is created on the first read and cached in its field, so every
                // binding gets the same instance; the parameter passed by the view is ignored and
                // OnTradeMaxAmt runs. All commands below use this lazy pattern.
                if (this.m_TradeMaxAmtCommand == null)
                {
                    this.m_TradeMaxAmtCommand = new RelayCommand((param) =>
                    {
                        this.OnTradeMaxAmt();
                    });
                }

                return m_TradeMaxAmtCommand;
            }
        }

        /// <summary>
        /// Runs OnTrade for the trade area and ignores the command parameter.
        /// </summary>
        public ICommand TradeCommand
        {
            get
            {
                if (this.m_TradeCommand == null)
                {
                    this.m_TradeCommand = new RelayCommand((param) =>
                    {
                        this.OnTrade();
                    });
                }

                return m_TradeCommand;
            }
        }

        /// <summary>
        /// The _FS counterpart of TradeCommand, running OnTrade_FS for the position area; the
        /// parameter is ignored.
        /// </summary>
        public ICommand TradeCommand_FS
        {
            get
            {
                if (this.m_TradeCommand_FS == null)
                {
                    this.m_TradeCommand_FS = new RelayCommand((param) =>
                    {
                        this.OnTrade_FS();
                    });
                }

                return m_TradeCommand_FS;
            }
        }

        /// <summary>
        /// Runs OnTradeMaxAmtText, separately from TradeMaxAmtCommand; both ignore the parameter.
        /// </summary>
        public ICommand TradeMaxAmtTextCommand
        {
            get
            {
                if (this.m_TradeMaxAmtTextCommand == null)
                {
                    this.m_TradeMaxAmtTextCommand = new RelayCommand((param) =>
                    {
                        this.OnTradeMaxAmtText();
                    });
                }

                return m_TradeMaxAmtTextCommand;
            }
        }

        /// <summary>
        /// 交易成交后确认页面确认按钮
        /// </summary>
        public ICommand TradeConfirm_OKCommand
        {
            get
            {
                if (this.m_TradeConfirm_OKCommand == null)
                {
                    this.m_TradeConfirm_OKCommand = new RelayCommand((param) =>
                    {
                        // Unlike most commands here, the parameter is forwarded, so whatever the
                        // view binds as CommandParameter reaches OnTradeConfirm_OK.
                        this.OnTradeConfirm_OK(param);
                    });
                }

                return m_TradeConfirm_OKCommand;
            }
        }

        /// <summary>
        /// 交易成交后确认页面取消按钮
        /// </summary>
        public ICommand TradeConfirm_CancelCommand
        {
            get
            {
                if (this.m_TradeConfirm_CancelCommand == null)
                {
                    this.m_TradeConfirm_CancelCommand = new RelayCommand((param) =>
                    {
                        this.OnTradeConfirm_Cancel();
                    });
                }

                return m_TradeConfirm_CancelCommand;
            }
        }

        /// <summary>
        /// 交易成交后结果页面完成按钮
        /// </summary>
        public ICommand TradeResult_DoneCommand
        {
            get
            {
                if (this.m_TradeResult_DoneCommand == null)
                {
                    this.m_TradeResult_DoneCommand = new RelayCommand((param) =>
                    {
                        // Each confirm, cancel and result step has its own cached command, so the
                        // view binds a distinct ICommand per button.
                        this.OnTradeResult_Done();
                    });
                }

                return m_TradeResult_DoneCommand;
            }
        }
        #endregion

        #region 挂单管理
        /// <summary>
        /// 撤销确认页面确认按钮
        /// </summary>
        public ICommand RepealConfirm_OKCommand
        {
            get
            {
                if (this.m_RepealConfirm_OKCommand == null)
                {
                    this.m_RepealConfirm_OKCommand = new RelayCommand((param) =>
                    {
                        // The parameter is forwarded, as with TradeConfirm_OKCommand, so the
                        // view's CommandParameter reaches OnRepealConfirm_OK.
                        this.OnRepealConfirm_OK(param);
                    });
                }

                return m_RepealConfirm_OKCommand;
            }
        }

        /// <summary>
        /// 撤销确认页面取消按钮
        /// </summary>
        public ICommand RepealConfirm_CancelCommand
        {
            get
            {
                if (this.m_RepealConfirm_CancelCommand == null)
                {
                    this.m_RepealConfirm_CancelCommand = new RelayCommand((param) =>
                    {
                        this.OnRepealConfirm_Cancel();
                    });
                }

                return m_RepealConfirm_CancelCommand;
            }
        }


        /// <summary>
        /// 撤销结果页面完成按钮
        /// </summary>
        public ICommand RepealResult_DoneCommand
        {
            get
            {
                if (this.m_RepealResult_DoneCommand == null)
                {
                    this.m_RepealResult_DoneCommand = new RelayCommand((param) =>
                    {
                        this.OnRepealResult_Done();
                    });
                }

                return m_RepealResult_DoneCommand;
            }
        }

        /// <summary>
        /// 点击验证码刷新
        /// </summary>
        public ICommand RefreshValidationCodeCommand
        {
            get
            {
                if (this.m_RefreshValidationCodeCommand == null)
                {
                    this.m_RefreshValidationCodeCommand = new RelayCommand((param) =>
                    {
                        // Ignores the parameter and runs OnRefreshValidationCode.
                        this.OnRefreshValidationCode();
                    });
                }

                return m_RefreshValidationCodeCommand;
            }
        }

        /// <summary>
        /// 点击锁仓和解除按钮的下一步
        /// </summary>
        public ICommand UpLimitConfirm_NextStepCommand
        {
            get
            {
                if (this.m_UpLimitConfirm_NextStepCommand == null)
                {
                    this.m_UpLimitConfirm_NextStepCommand = new RelayCommand((param) =>
                    {
                        // Ignores the parameter; the next-step, cancel and result steps for
                        // locking and unlocking each have their own command and handler.
                        this.OnUpLimitConfirm_NextStep();
                    });
                }

                return m_UpLimitConfirm_NextStepCommand;
            }
        }

        /// <summary>
        /// 点击锁仓和解除按钮的取消按钮
        /// </summary>
        public ICommand UpLimitConfirm_CancelCommand
        {
            get
            {
                if (this.m_UpLimitConfirm_CancelCommand == null)
                {
                    this.m_UpLimitConfirm_CancelCommand = new RelayCommand((param) =>
                    {
                        this.OnUpLimitConfirm_Cancel();
                    });
                }

                return m_UpLimitConfirm_CancelCommand;
            }
        }

        /// <summary>
        /// 点击锁仓和解除按钮结果页的确认按钮
        /// </summary>
        public ICommand UpLimitResult_OkCommand
        {
            get
            {
                if (this.m_UpLimitResult_OkCommand == null)
                {
                    this.m_UpLimitResult_OkCommand = new RelayCommand((param) =>
                    {
                        // Last of the lock and unlock commands; like the others it ignores the
                        // parameter and runs its handler.
                        this.OnUpLimitResult_Ok();
                    });
                }

                return m_UpLimitResult_OkCommand;
            }
        }
        #endregion

        #endregion
    }
}
