/*
 * Holds the bindable state of a partial view model for account precious-metal trading. Every
 * property stores into its m_ backing field and then raises OnPropertyChanged with its own name as
 * a string literal. There is no equality check, so each assignment notifies even when the value
 * has not changed. The first region's setters also cascade: a new product, buy/sell flag, trade
 * mode or quantity reruns the product rule methods, refetches the price or recomputes totals. They
 * branch on TradeType and on the selected stay type's StayTypeID string. The second region only
 * stores and notifies.
 */
using System.Collections.Generic;
using System.Windows;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    /// <summary>
    /// 账户贵金属视图模型：绑定属性
    /// </summary>
    public partial class AcctMetalViewModel : ViewModelBase
    {
        #region 交易品种、方向、类型（改变时刷新数量规则和价格）

        /// <summary>
        /// 已经选中的商品：刷新数量规则、实时价格和挂单有效期
        /// </summary>
        public AcctMetalTradeProduct Trade_SelectedProduct
        {
            get { return m_Trade_SelectedProduct; }
            // For a non-null product the steps run in a fixed order: Trade_SetProductRule, then
            // the price lookup, then the optional InitStayTime call. The notification comes last,
            // so the view hears of the new product only after the dependent values have been
            // rewritten.
            set
            {
                // The field is written before any call below, so a call that reads
                // Trade_SelectedProduct back already sees the new product.
                m_Trade_SelectedProduct = value;
                // A null selection still stores null and notifies, but it skips every refresh.
                // RealTimeTrade_TradePrice keeps whatever the previous product left in it.
                if (value != null)
                {
                    Trade_SetProductRule();
                    // The price is looked up from value directly. The Trade_Orientation setter
                    // repeats this lookup through Trade_SelectedProduct, so the price also follows
                    // a buy/sell switch.
                    RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(value);
                    // InitStayTime runs only when a stay type is already selected and its ID is
                    // not "6", the same ID the Trade_TransAmtYDD setters test for. With no stay
                    // type chosen, or with ID "6", InitStayTime is not called on a product change.
                    if (StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID != "6")
                    {
                        InitStayTime();
                    }
                }
                // Raised on both the null and the non-null path.
                OnPropertyChanged("Trade_SelectedProduct");
            }
        }

        /// <summary>
        /// 一对多挂单第一品种（productID为"-1"表示未选择）
        /// </summary>
        public AcctMetalTradeProduct Trade_SelectedProductYDD1
        {
            get { return m_Trade_SelectedProductYDD1; }
            // Unlike Trade_SelectedProduct, this setter has no null check and refreshes neither
            // the price nor the stay time. It calls Trade_SetProductRuleYDD even when value is
            // null. All four YDD slots call that same method, so a change in any one slot triggers
            // the same single refresh.
            set { m_Trade_SelectedProductYDD1 = value; Trade_SetProductRuleYDD(); OnPropertyChanged("Trade_SelectedProductYDD1"); }
        }

        /// <summary>
        /// 一对多挂单第二品种
        /// </summary>
        public AcctMetalTradeProduct Trade_SelectedProductYDD2
        {
            get { return m_Trade_SelectedProductYDD2; }
            // Same order as the first slot: store, rerun Trade_SetProductRuleYDD, notify.
            set { m_Trade_SelectedProductYDD2 = value; Trade_SetProductRuleYDD(); OnPropertyChanged("Trade_SelectedProductYDD2"); }
        }

        /// <summary>
        /// 一对多挂单第三品种
        /// </summary>
        public AcctMetalTradeProduct Trade_SelectedProductYDD3
        {
            get { return m_Trade_SelectedProductYDD3; }
            // Same order as the first slot: store, rerun Trade_SetProductRuleYDD, notify.
            set { m_Trade_SelectedProductYDD3 = value; Trade_SetProductRuleYDD(); OnPropertyChanged("Trade_SelectedProductYDD3"); }
        }

        /// <summary>
        /// 一对多挂单第四品种
        /// </summary>
        public AcctMetalTradeProduct Trade_SelectedProductYDD4
        {
            get { return m_Trade_SelectedProductYDD4; }
            // None of the four product setters calls StayTrade_CalculateTotalPriceYDD. After a YDD
            // product changes, the "6" total is recomputed only when one of the Trade_TransAmtYDD
            // quantities is assigned again.
            set { m_Trade_SelectedProductYDD4 = value; Trade_SetProductRuleYDD(); OnPropertyChanged("Trade_SelectedProductYDD4"); }
        }

        /// <summary>
        /// 买入/卖出（买入：true/卖出：false）：买卖的最低数量、递增单位和实时价格不同
        /// </summary>
        public bool Trade_Orientation
        {
            get { return m_Trade_Orientation; }
            set
            {
                // Stored first so that the rule methods and the price lookup below run against the
                // new direction.
                m_Trade_Orientation = value;
                // Both rule methods run even when no product is selected: the single rule and the
                // YDD rule are both refreshed on every direction change.
                Trade_SetProductRule();
                Trade_SetProductRuleYDD();
                // The price refresh and the total recompute are skipped while no main product is
                // selected. They still run if only YDD products are chosen.
                if (Trade_SelectedProduct != null)
                {
                    RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);
                    // Example: in real-time mode with Trade_TransAmt "10", switching from buy to
                    // sell refetches the price and recomputes the total for the same "10". In stay
                    // mode nothing here recomputes the HL, ZS, XH or CF totals. The Trade_TransAmt
                    // setter does that when the quantity is assigned again.
                    if (TradeType)
                    {
                        RealtimeTrade_CalculateTotalPrice(Trade_TransAmt);
                    }
                }
                // Raised after the price and total so the view sees the direction together with
                // its recomputed figures.
                OnPropertyChanged("Trade_Orientation");
            }
        }

        /// <summary>
        /// 实时交易：true / 挂单交易：false
        /// </summary>
        public bool TradeType
        {
            get { return m_TradeType; }
            // Switching mode reruns only Trade_SetProductRule. It does not call
            // Trade_SetProductRuleYDD, refetch the price or recompute a total. Totals computed
            // under the previous mode keep their values until the quantity or the direction is set
            // again.
            set { m_TradeType = value; Trade_SetProductRule(); OnPropertyChanged("TradeType"); }
        }

        /// <summary>
        /// 交易数量：实时交易计算成交总额，挂单交易按挂单类型计算签约总额
        /// </summary>
        public string Trade_TransAmt
        {
            get { return m_Trade_TransAmt; }
            // The quantity is kept as the raw string and forwarded unparsed to the calculators.
            // Which calculators run depends on TradeType and, in stay mode, on StayTypeID.
            set
            {
                m_Trade_TransAmt = value;
                // Real-time mode computes only the trade total and ignores any selected stay type.
                if (TradeType)
                {
                    RealtimeTrade_CalculateTotalPrice(value);
                }
                else if (StayTrade_SelectedStayType != null)
                {
                    // In stay mode with no stay type selected, nothing is computed and only the
                    // notification fires.
                    string stayTypeID = StayTrade_SelectedStayType.StayTypeID;
                    // These are independent if statements, not an else-if chain, so one ID can
                    // trigger two calculators. Example: ID "3" passes both this test and the next,
                    // so the same quantity feeds StayTrade_CalculateTotalPriceHL with
                    // Trade_StayTransPrice_HL and StayTrade_CalculateTotalPriceZS with
                    // Trade_StayTransPrice_ZS. ID "1" runs only HL and "2" only ZS.
                    if (stayTypeID == "1" || stayTypeID == "3")
                    {
                        StayTrade_CalculateTotalPriceHL(value, Trade_StayTransPrice_HL);
                    }
                    if (stayTypeID == "2" || stayTypeID == "3")
                    {
                        StayTrade_CalculateTotalPriceZS(value, Trade_StayTransPrice_ZS);
                    }
                    // ID "4" pairs the quantity with Trade_StayTransPrice_XH1, and "7" pairs it
                    // with Trade_StayTransPrice_CF2. Any other ID, "6" included, computes nothing
                    // in this setter; "6" totals are driven by the YDD quantity setters.
                    if (stayTypeID == "4")
                    {
                        StayTrade_CalculateTotalPriceXH(value, Trade_StayTransPrice_XH1);
                    }
                    if (stayTypeID == "7")
                    {
                        StayTrade_CalculateTotalPriceCF(value, Trade_StayTransPrice_CF2);
                    }
                }
                // Raised on every path, including those that computed nothing, and only after the
                // calculators have run.
                OnPropertyChanged("Trade_TransAmt");
            }
        }

        /// <summary>
        /// 一对多挂单第一品种数量
        /// </summary>
        public string Trade_TransAmtYDD1
        {
            get { return m_Trade_TransAmtYDD1; }
            set
            {
                // The YDD quantity setters store and notify before recomputing, the reverse of
                // Trade_TransAmt. The new quantity has already reached bindings if the calculation
                // that follows throws.
                m_Trade_TransAmtYDD1 = value;
                this.OnPropertyChanged("Trade_TransAmtYDD1");
                // Recomputes only in stay mode with stay type "6" selected; in any other state the
                // quantity is just stored. StayTrade_CalculateTotalPriceYDD takes no arguments, so
                // anything it needs comes from the view model's state rather than from value. The
                // field is written first so that state already holds the new quantity.
                if (!TradeType && StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    StayTrade_CalculateTotalPriceYDD();
                }
            }
        }

        /// <summary>
        /// 一对多挂单第二品种数量
        /// </summary>
        public string Trade_TransAmtYDD2
        {
            get { return m_Trade_TransAmtYDD2; }
            set
            {
                m_Trade_TransAmtYDD2 = value;
                this.OnPropertyChanged("Trade_TransAmtYDD2");
                // Same gate as the first quantity: stay mode, a stay type selected, and ID "6".
                if (!TradeType && StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    StayTrade_CalculateTotalPriceYDD();
                }
            }
        }

        /// <summary>
        /// 一对多挂单第三品种数量
        /// </summary>
        public string Trade_TransAmtYDD3
        {
            get { return m_Trade_TransAmtYDD3; }
            set
            {
                m_Trade_TransAmtYDD3 = value;
                this.OnPropertyChanged("Trade_TransAmtYDD3");
                // Same gate as the first quantity, sharing the single recompute call, so changing
                // any of the three quantities recomputes the whole "6" total.
                if (!TradeType && StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    StayTrade_CalculateTotalPriceYDD();
                }
            }
        }

        #endregion

        #region 其他绑定属性

        /// <summary>
        /// From here on, setters have no effect beyond storing and notifying. The string passed to
        /// OnPropertyChanged must match the property name exactly; renaming a property without
        /// editing its string leaves bindings to it unrefreshed.
        /// </summary>
        public string Account_AcctNo
        {
            get { return m_Account_AcctNo; }
            set { m_Account_AcctNo = value; OnPropertyChanged("Account_AcctNo"); }
        }

        public string Account_MarginAcctNum
        {
            get { return m_Account_MarginAcctNum; }
            set { m_Account_MarginAcctNum = value; OnPropertyChanged("Account_MarginAcctNum"); }
        }

        /// <summary>
        /// Assigning the list notifies, but adding to or removing from the existing
        /// List&lt;object&gt; raises nothing, because List&lt;T&gt; does not report collection
        /// changes. Bound views see new content only through an assignment of the property.
        /// </summary>
        public List<object> Account_Pro
        {
            get { return m_Account_Pro; }
            set { m_Account_Pro = value; OnPropertyChanged("Account_Pro"); }
        }

        /// <summary>
        /// Plain flag; none of the setters in this class reads it.
        /// </summary>
        public bool Account_Pro_IsPC
        {
            get { return m_Account_Pro_IsPC; }
            set { m_Account_Pro_IsPC = value; OnPropertyChanged("Account_Pro_IsPC"); }
        }

        public string Account_Pro_NoDataTips
        {
            get { return m_Account_Pro_NoDataTips; }
            set { m_Account_Pro_NoDataTips = value; OnPropertyChanged("Account_Pro_NoDataTips"); }
        }

        public string Account_RMBproportion
        {
            get { return m_Account_RMBproportion; }
            set { m_Account_RMBproportion = value; OnPropertyChanged("Account_RMBproportion"); }
        }

        public string Account_USDproportion
        {
            get { return m_Account_USDproportion; }
            set { m_Account_USDproportion = value; OnPropertyChanged("Account_USDproportion"); }
        }

        /// <summary>
        /// An int that reads 0 until assigned. Setting it does not change Trade_SelectedProduct or
        /// any other selection here.
        /// </summary>
        public int DefaultProductPosition
        {
            get { return m_DefaultProductPosition; }
            set { m_DefaultProductPosition = value; OnPropertyChanged("DefaultProductPosition"); }
        }

        public bool IsDefaultProduct
        {
            get { return m_IsDefaultProduct; }
            set { m_IsDefaultProduct = value; OnPropertyChanged("IsDefaultProduct"); }
        }

        /// <summary>
        /// Plain flag; the cascading setters above do not consult it.
        /// </summary>
        public bool IsQuickTrade
        {
            get { return m_IsQuickTrade; }
            set { m_IsQuickTrade = value; OnPropertyChanged("IsQuickTrade"); }
        }

        public string OpenDate
        {
            get { return m_OpenDate; }
            set { m_OpenDate = value; OnPropertyChanged("OpenDate"); }
        }

        public string Pro_Repeal_Confirm
        {
            get { return m_Pro_Repeal_Confirm; }
            set { m_Pro_Repeal_Confirm = value; OnPropertyChanged("Pro_Repeal_Confirm"); }
        }

        public bool Pro_Repeal_IsSuccess
        {
            get { return m_Pro_Repeal_IsSuccess; }
            set { m_Pro_Repeal_IsSuccess = value; OnPropertyChanged("Pro_Repeal_IsSuccess"); }
        }

        /// <summary>
        /// The lock time is an int, while the remaining time and the tip below are separate
        /// strings. Setting one does not update the others.
        /// </summary>
        public int Pro_Repeal_LockTime
        {
            get { return m_Pro_Repeal_LockTime; }
            set { m_Pro_Repeal_LockTime = value; OnPropertyChanged("Pro_Repeal_LockTime"); }
        }

        public string Pro_Repeal_LockTimeRemain
        {
            get { return m_Pro_Repeal_LockTimeRemain; }
            set { m_Pro_Repeal_LockTimeRemain = value; OnPropertyChanged("Pro_Repeal_LockTimeRemain"); }
        }

        public string Pro_Repeal_LockTimeTips
        {
            get { return m_Pro_Repeal_LockTimeTips; }
            set { m_Pro_Repeal_LockTimeTips = value; OnPropertyChanged("Pro_Repeal_LockTimeTips"); }
        }

        public string Pro_Repeal_ResultTipMsg
        {
            get { return m_Pro_Repeal_ResultTipMsg; }
            set { m_Pro_Repeal_ResultTipMsg = value; OnPropertyChanged("Pro_Repeal_ResultTipMsg"); }
        }

        public string RealStayTrade_MobileNo
        {
            get { return m_RealStayTrade_MobileNo; }
            set { m_RealStayTrade_MobileNo = value; OnPropertyChanged("RealStayTrade_MobileNo"); }
        }

        /// <summary>
        /// A Visibility field reads as Visibility.Visible until assigned, because that is the
        /// enum's zero value.
        /// </summary>
        public Visibility ResPro_MoreFlag
        {
            get { return m_ResPro_MoreFlag; }
            set { m_ResPro_MoreFlag = value; OnPropertyChanged("ResPro_MoreFlag"); }
        }

        public string ResPro_MorePage
        {
            get { return m_ResPro_MorePage; }
            set { m_ResPro_MorePage = value; OnPropertyChanged("ResPro_MorePage"); }
        }

        public string ResPro_NoDataTips
        {
            get { return m_ResPro_NoDataTips; }
            set { m_ResPro_NoDataTips = value; OnPropertyChanged("ResPro_NoDataTips"); }
        }

        /// <summary>
        /// Amount and currency type are stored as separate strings with no parsing or
        /// cross-checking between them.
        /// </summary>
        public string SearchAccountApplyView_Amount
        {
            get { return m_SearchAccountApplyView_Amount; }
            set { m_SearchAccountApplyView_Amount = value; OnPropertyChanged("SearchAccountApplyView_Amount"); }
        }

        public string SearchAccountApplyView_CurrencyType
        {
            get { return m_SearchAccountApplyView_CurrencyType; }
            set { m_SearchAccountApplyView_CurrencyType = value; OnPropertyChanged("SearchAccountApplyView_CurrencyType"); }
        }

        public string StayTrade_AddDirection
        {
            get { return m_StayTrade_AddDirection; }
            set { m_StayTrade_AddDirection = value; OnPropertyChanged("StayTrade_AddDirection"); }
        }

        /// <summary>
        /// The six CurrName visibility flags (CF, HL, XH, YDD, ZJ, ZS) are independent. No setter
        /// here switches one when another changes or when the stay type changes.
        /// </summary>
        public Visibility StayTrade_CurrNameVisibilityCF
        {
            get { return m_StayTrade_CurrNameVisibilityCF; }
            set { m_StayTrade_CurrNameVisibilityCF = value; OnPropertyChanged("StayTrade_CurrNameVisibilityCF"); }
        }

        public Visibility StayTrade_CurrNameVisibilityHL
        {
            get { return m_StayTrade_CurrNameVisibilityHL; }
            set { m_StayTrade_CurrNameVisibilityHL = value; OnPropertyChanged("StayTrade_CurrNameVisibilityHL"); }
        }

        public Visibility StayTrade_CurrNameVisibilityXH
        {
            get { return m_StayTrade_CurrNameVisibilityXH; }
            set { m_StayTrade_CurrNameVisibilityXH = value; OnPropertyChanged("StayTrade_CurrNameVisibilityXH"); }
        }

        public Visibility StayTrade_CurrNameVisibilityYDD
        {
            get { return m_StayTrade_CurrNameVisibilityYDD; }
            set { m_StayTrade_CurrNameVisibilityYDD = value; OnPropertyChanged("StayTrade_CurrNameVisibilityYDD"); }
        }

        public Visibility StayTrade_CurrNameVisibilityZJ
        {
            get { return m_StayTrade_CurrNameVisibilityZJ; }
            set { m_StayTrade_CurrNameVisibilityZJ = value; OnPropertyChanged("StayTrade_CurrNameVisibilityZJ"); }
        }

        public Visibility StayTrade_CurrNameVisibilityZS
        {
            get { return m_StayTrade_CurrNameVisibilityZS; }
            set { m_StayTrade_CurrNameVisibilityZS = value; OnPropertyChanged("StayTrade_CurrNameVisibilityZS"); }
        }

        /// <summary>
        /// Plain flag; assigning it starts no action in this class.
        /// </summary>
        public bool StayTrade_IsConfirmClick
        {
            get { return m_StayTrade_IsConfirmClick; }
            set { m_StayTrade_IsConfirmClick = value; OnPropertyChanged("StayTrade_IsConfirmClick"); }
        }

        public string StayTrade_MobileNo
        {
            get { return m_StayTrade_MobileNo; }
            set { m_StayTrade_MobileNo = value; OnPropertyChanged("StayTrade_MobileNo"); }
        }

        /// <summary>
        /// Because there is no equality check, assigning true while the flag is already true still
        /// raises a notification, so a binding can be re-triggered with the same value.
        /// </summary>
        public bool StayTrade_MobileNoFocus
        {
            get { return m_StayTrade_MobileNoFocus; }
            set { m_StayTrade_MobileNoFocus = value; OnPropertyChanged("StayTrade_MobileNoFocus"); }
        }

        /// <summary>
        /// The SMS confirmation flag, fee and fee name are stored independently; none updates the
        /// others.
        /// </summary>
        public bool StayTrade_SMSConfirm
        {
            get { return m_StayTrade_SMSConfirm; }
            set { m_StayTrade_SMSConfirm = value; OnPropertyChanged("StayTrade_SMSConfirm"); }
        }

        public string StayTrade_SMSFee
        {
            get { return m_StayTrade_SMSFee; }
            set { m_StayTrade_SMSFee = value; OnPropertyChanged("StayTrade_SMSFee"); }
        }

        public string StayTrade_SMSFeeName
        {
            get { return m_StayTrade_SMSFeeName; }
            set { m_StayTrade_SMSFeeName = value; OnPropertyChanged("StayTrade_SMSFeeName"); }
        }

        /// <summary>
        /// Selecting a stay time only stores and notifies. Unlike the product setters above, it
        /// triggers no recomputation.
        /// </summary>
        public AcctMetalStayTime StayTrade_SelectedStayTime
        {
            get { return m_StayTrade_SelectedStayTime; }
            set { m_StayTrade_SelectedStayTime = value; OnPropertyChanged("StayTrade_SelectedStayTime"); }
        }

        /// <summary>
        /// Replacing the list notifies, but changing the items of the current
        /// List&lt;AcctMetalStayTime&gt; in place does not. The selected time is not cleared or
        /// revalidated when the list is replaced.
        /// </summary>
        public List<AcctMetalStayTime> StayTrade_StayTime
        {
            get { return m_StayTrade_StayTime; }
            set { m_StayTrade_StayTime = value; OnPropertyChanged("StayTrade_StayTime"); }
        }

        /// <summary>
        /// Like the other focus flags below, each assignment notifies even when the value is
        /// unchanged. Nothing here resets the other focus flags when one becomes true.
        /// </summary>
        public bool StayTrade_StayTransPriceCFFocus
        {
            get { return m_StayTrade_StayTransPriceCFFocus; }
            set { m_StayTrade_StayTransPriceCFFocus = value; OnPropertyChanged("StayTrade_StayTransPriceCFFocus"); }
        }

        public bool StayTrade_StayTransPriceCFSFocus
        {
            get { return m_StayTrade_StayTransPriceCFSFocus; }
            set { m_StayTrade_StayTransPriceCFSFocus = value; OnPropertyChanged("StayTrade_StayTransPriceCFSFocus"); }
        }

        public bool StayTrade_StayTransPriceHLAddFocus
        {
            get { return m_StayTrade_StayTransPriceHLAddFocus; }
            set { m_StayTrade_StayTransPriceHLAddFocus = value; OnPropertyChanged("StayTrade_StayTransPriceHLAddFocus"); }
        }

        public bool StayTrade_StayTransPriceHLFocus
        {
            get { return m_StayTrade_StayTransPriceHLFocus; }
            set { m_StayTrade_StayTransPriceHLFocus = value; OnPropertyChanged("StayTrade_StayTransPriceHLFocus"); }
        }

        public bool StayTrade_StayTransPriceXHFocus
        {
            get { return m_StayTrade_StayTransPriceXHFocus; }
            set { m_StayTrade_StayTransPriceXHFocus = value; OnPropertyChanged("StayTrade_StayTransPriceXHFocus"); }
        }

        public bool StayTrade_StayTransPriceXHSFocus
        {
            get { return m_StayTrade_StayTransPriceXHSFocus; }
            set { m_StayTrade_StayTransPriceXHSFocus = value; OnPropertyChanged("StayTrade_StayTransPriceXHSFocus"); }
        }

        /// <summary>
        /// The four YDD focus flags are numbered like the four YDD product slots and are set
        /// independently of each other.
        /// </summary>
        public bool StayTrade_StayTransPriceYDDFocus1
        {
            get { return m_StayTrade_StayTransPriceYDDFocus1; }
            set { m_StayTrade_StayTransPriceYDDFocus1 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus1"); }
        }

        public bool StayTrade_StayTransPriceYDDFocus2
        {
            get { return m_StayTrade_StayTransPriceYDDFocus2; }
            set { m_StayTrade_StayTransPriceYDDFocus2 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus2"); }
        }

        public bool StayTrade_StayTransPriceYDDFocus3
        {
            get { return m_StayTrade_StayTransPriceYDDFocus3; }
            set { m_StayTrade_StayTransPriceYDDFocus3 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus3"); }
        }

        public bool StayTrade_StayTransPriceYDDFocus4
        {
            get { return m_StayTrade_StayTransPriceYDDFocus4; }
            set { m_StayTrade_StayTransPriceYDDFocus4 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus4"); }
        }

        public bool StayTrade_StayTransPriceZSAddFocus
        {
            get { return m_StayTrade_StayTransPriceZSAddFocus; }
            set { m_StayTrade_StayTransPriceZSAddFocus = value; OnPropertyChanged("StayTrade_StayTransPriceZSAddFocus"); }
        }

        public bool StayTrade_StayTransPriceZSFocus
        {
            get { return m_StayTrade_StayTransPriceZSFocus; }
            set { m_StayTrade_StayTransPriceZSFocus = value; OnPropertyChanged("StayTrade_StayTransPriceZSFocus"); }
        }

        /// <summary>
        /// Each stay total is held as a string, so its formatting is decided by the code that
        /// assigns it, not by these setters.
        /// </summary>
        public string StayTrade_TotalPriceCF
        {
            get { return m_StayTrade_TotalPriceCF; }
            set { m_StayTrade_TotalPriceCF = value; OnPropertyChanged("StayTrade_TotalPriceCF"); }
        }

        public string StayTrade_TotalPriceHL
        {
            get { return m_StayTrade_TotalPriceHL; }
            set { m_StayTrade_TotalPriceHL = value; OnPropertyChanged("StayTrade_TotalPriceHL"); }
        }

        public string StayTrade_TotalPriceXH
        {
            get { return m_StayTrade_TotalPriceXH; }
            set { m_StayTrade_TotalPriceXH = value; OnPropertyChanged("StayTrade_TotalPriceXH"); }
        }

        /// <summary>
        /// The YDD stay total has its own property, separate from Trade_TotalPriceYDD further down;
        /// setting one leaves the other as it was.
        /// </summary>
        public string StayTrade_TotalPriceYDD
        {
            get { return m_StayTrade_TotalPriceYDD; }
            set { m_StayTrade_TotalPriceYDD = value; OnPropertyChanged("StayTrade_TotalPriceYDD"); }
        }

        public string StayTrade_TotalPriceZS
        {
            get { return m_StayTrade_TotalPriceZS; }
            set { m_StayTrade_TotalPriceZS = value; OnPropertyChanged("StayTrade_TotalPriceZS"); }
        }

        /// <summary>
        /// The main product list and the four YDD lists are separate properties. Assigning one does
        /// not touch the others or the selected products, so a selection can remain set after its
        /// list is replaced.
        /// </summary>
        public List<AcctMetalTradeProduct> TradeProducts
        {
            get { return m_TradeProducts; }
            set { m_TradeProducts = value; OnPropertyChanged("TradeProducts"); }
        }

        public List<AcctMetalTradeProduct> TradeProducts_YDD1
        {
            get { return m_TradeProducts_YDD1; }
            set { m_TradeProducts_YDD1 = value; OnPropertyChanged("TradeProducts_YDD1"); }
        }

        public List<AcctMetalTradeProduct> TradeProducts_YDD2
        {
            get { return m_TradeProducts_YDD2; }
            set { m_TradeProducts_YDD2 = value; OnPropertyChanged("TradeProducts_YDD2"); }
        }

        public List<AcctMetalTradeProduct> TradeProducts_YDD3
        {
            get { return m_TradeProducts_YDD3; }
            set { m_TradeProducts_YDD3 = value; OnPropertyChanged("TradeProducts_YDD3"); }
        }

        public List<AcctMetalTradeProduct> TradeProducts_YDD4
        {
            get { return m_TradeProducts_YDD4; }
            set { m_TradeProducts_YDD4 = value; OnPropertyChanged("TradeProducts_YDD4"); }
        }

        /// <summary>
        /// Stored as given; the visibility of the sign is a separate property and does not follow
        /// this value.
        /// </summary>
        public string Trade_CashSign
        {
            get { return m_Trade_CashSign; }
            set { m_Trade_CashSign = value; OnPropertyChanged("Trade_CashSign"); }
        }

        public Visibility Trade_CashSignVisibility
        {
            get { return m_Trade_CashSignVisibility; }
            set { m_Trade_CashSignVisibility = value; OnPropertyChanged("Trade_CashSignVisibility"); }
        }

        public string Trade_Confirm
        {
            get { return m_Trade_Confirm; }
            set { m_Trade_Confirm = value; OnPropertyChanged("Trade_Confirm"); }
        }

        /// <summary>
        /// The precision ints are stored as given; nothing here rounds Trade_TransAmt or the totals
        /// with them.
        /// </summary>
        public int Trade_CurrPre
        {
            get { return m_Trade_CurrPre; }
            set { m_Trade_CurrPre = value; OnPropertyChanged("Trade_CurrPre"); }
        }

        public bool Trade_CurrencyType
        {
            get { return m_Trade_CurrencyType; }
            set { m_Trade_CurrencyType = value; OnPropertyChanged("Trade_CurrencyType"); }
        }

        /// <summary>
        /// Plain flag; the price refresh in the product and direction setters does not check it.
        /// </summary>
        public bool Trade_IsLockPrice
        {
            get { return m_Trade_IsLockPrice; }
            set { m_Trade_IsLockPrice = value; OnPropertyChanged("Trade_IsLockPrice"); }
        }

        public bool Trade_IsSuccess
        {
            get { return m_Trade_IsSuccess; }
            set { m_Trade_IsSuccess = value; OnPropertyChanged("Trade_IsSuccess"); }
        }

        public Visibility Trade_IsTradeShow
        {
            get { return m_Trade_IsTradeShow; }
            set { m_Trade_IsTradeShow = value; OnPropertyChanged("Trade_IsTradeShow"); }
        }

        /// <summary>
        /// An int; its display strings Trade_LockTimeTips and Trade_LockTimeRemain are separate and
        /// are not derived from it here.
        /// </summary>
        public int Trade_LockTime
        {
            get { return m_Trade_LockTime; }
            set { m_Trade_LockTime = value; OnPropertyChanged("Trade_LockTime"); }
        }

        public string Trade_LockTimeTips
        {
            get { return m_Trade_LockTimeTips; }
            set { m_Trade_LockTimeTips = value; OnPropertyChanged("Trade_LockTimeTips"); }
        }

        /// <summary>
        /// Minimum and step are strings. Assigning them does not revalidate or recompute the
        /// current Trade_TransAmt.
        /// </summary>
        public string Trade_MinAmt
        {
            get { return m_Trade_MinAmt; }
            set { m_Trade_MinAmt = value; OnPropertyChanged("Trade_MinAmt"); }
        }

        /// <summary>
        /// Per-slot minimums, one for each of the four YDD products. Assigning one does not touch
        /// the YDD quantities.
        /// </summary>
        public string Trade_MinAmtYDD1
        {
            get { return m_Trade_MinAmtYDD1; }
            set { m_Trade_MinAmtYDD1 = value; OnPropertyChanged("Trade_MinAmtYDD1"); }
        }

        public string Trade_MinAmtYDD2
        {
            get { return m_Trade_MinAmtYDD2; }
            set { m_Trade_MinAmtYDD2 = value; OnPropertyChanged("Trade_MinAmtYDD2"); }
        }

        public string Trade_MinAmtYDD3
        {
            get { return m_Trade_MinAmtYDD3; }
            set { m_Trade_MinAmtYDD3 = value; OnPropertyChanged("Trade_MinAmtYDD3"); }
        }

        public string Trade_MinAmtYDD4
        {
            get { return m_Trade_MinAmtYDD4; }
            set { m_Trade_MinAmtYDD4 = value; OnPropertyChanged("Trade_MinAmtYDD4"); }
        }

        /// <summary>
        /// Per-slot precision ints, stored without validation; a negative value is accepted as
        /// given.
        /// </summary>
        public int Trade_ProPre
        {
            get { return m_Trade_ProPre; }
            set { m_Trade_ProPre = value; OnPropertyChanged("Trade_ProPre"); }
        }

        public int Trade_ProPreYDD1
        {
            get { return m_Trade_ProPreYDD1; }
            set { m_Trade_ProPreYDD1 = value; OnPropertyChanged("Trade_ProPreYDD1"); }
        }

        public int Trade_ProPreYDD2
        {
            get { return m_Trade_ProPreYDD2; }
            set { m_Trade_ProPreYDD2 = value; OnPropertyChanged("Trade_ProPreYDD2"); }
        }

        public int Trade_ProPreYDD3
        {
            get { return m_Trade_ProPreYDD3; }
            set { m_Trade_ProPreYDD3 = value; OnPropertyChanged("Trade_ProPreYDD3"); }
        }

        public int Trade_ProPreYDD4
        {
            get { return m_Trade_ProPreYDD4; }
            set { m_Trade_ProPreYDD4 = value; OnPropertyChanged("Trade_ProPreYDD4"); }
        }

        public int Trade_SettleCurrPre
        {
            get { return m_Trade_SettleCurrPre; }
            set { m_Trade_SettleCurrPre = value; OnPropertyChanged("Trade_SettleCurrPre"); }
        }

        /// <summary>
        /// Step strings for the single product and each YDD slot; like the minimums, they are
        /// stored without parsing.
        /// </summary>
        public string Trade_Step
        {
            get { return m_Trade_Step; }
            set { m_Trade_Step = value; OnPropertyChanged("Trade_Step"); }
        }

        public string Trade_StepYDD1
        {
            get { return m_Trade_StepYDD1; }
            set { m_Trade_StepYDD1 = value; OnPropertyChanged("Trade_StepYDD1"); }
        }

        public string Trade_StepYDD2
        {
            get { return m_Trade_StepYDD2; }
            set { m_Trade_StepYDD2 = value; OnPropertyChanged("Trade_StepYDD2"); }
        }

        public string Trade_StepYDD3
        {
            get { return m_Trade_StepYDD3; }
            set { m_Trade_StepYDD3 = value; OnPropertyChanged("Trade_StepYDD3"); }
        }

        public string Trade_StepYDD4
        {
            get { return m_Trade_StepYDD4; }
            set { m_Trade_StepYDD4 = value; OnPropertyChanged("Trade_StepYDD4"); }
        }

        /// <summary>
        /// Real-time total strings, held apart from the StayTrade_TotalPrice family, so a mode
        /// switch does not copy one into the other.
        /// </summary>
        public string Trade_TotalPriceCF
        {
            get { return m_Trade_TotalPriceCF; }
            set { m_Trade_TotalPriceCF = value; OnPropertyChanged("Trade_TotalPriceCF"); }
        }

        public string Trade_TotalPriceXH
        {
            get { return m_Trade_TotalPriceXH; }
            set { m_Trade_TotalPriceXH = value; OnPropertyChanged("Trade_TotalPriceXH"); }
        }

        public string Trade_TotalPriceYDD
        {
            get { return m_Trade_TotalPriceYDD; }
            set { m_Trade_TotalPriceYDD = value; OnPropertyChanged("Trade_TotalPriceYDD"); }
        }

        /// <summary>
        /// The average-price strings for the single product and each YDD slot are stored as given,
        /// with no link to the selected products.
        /// </summary>
        public string Trade_TradeAvgPrice
        {
            get { return m_Trade_TradeAvgPrice; }
            set { m_Trade_TradeAvgPrice = value; OnPropertyChanged("Trade_TradeAvgPrice"); }
        }

        public string Trade_TradeAvgPriceYDD1
        {
            get { return m_Trade_TradeAvgPriceYDD1; }
            set { m_Trade_TradeAvgPriceYDD1 = value; OnPropertyChanged("Trade_TradeAvgPriceYDD1"); }
        }

        public string Trade_TradeAvgPriceYDD2
        {
            get { return m_Trade_TradeAvgPriceYDD2; }
            set { m_Trade_TradeAvgPriceYDD2 = value; OnPropertyChanged("Trade_TradeAvgPriceYDD2"); }
        }

        public string Trade_TradeAvgPriceYDD3
        {
            get { return m_Trade_TradeAvgPriceYDD3; }
            set { m_Trade_TradeAvgPriceYDD3 = value; OnPropertyChanged("Trade_TradeAvgPriceYDD3"); }
        }

        public string Trade_TradeAvgPriceYDD4
        {
            get { return m_Trade_TradeAvgPriceYDD4; }
            set { m_Trade_TradeAvgPriceYDD4 = value; OnPropertyChanged("Trade_TradeAvgPriceYDD4"); }
        }

        /// <summary>
        /// Controls whether the USD guarantee balance is shown; its cash sign is a separate string
        /// and does not change with it.
        /// </summary>
        public Visibility USDAccount_GuaraBalanceVisibility
        {
            get { return m_USDAccount_GuaraBalanceVisibility; }
            set { m_USDAccount_GuaraBalanceVisibility = value; OnPropertyChanged("USDAccount_GuaraBalanceVisibility"); }
        }

        public string USDAccount_GuaraBalance_CashSign
        {
            get { return m_USDAccount_GuaraBalance_CashSign; }
            set { m_USDAccount_GuaraBalance_CashSign = value; OnPropertyChanged("USDAccount_GuaraBalance_CashSign"); }
        }
        /// <summary>
        /// Display string for the remaining lock time, separate from the int Trade_LockTime.
        /// </summary>
        public string Trade_LockTimeRemain
        {
            get { return m_Trade_LockTimeRemain; }
            set { m_Trade_LockTimeRemain = value; OnPropertyChanged("Trade_LockTimeRemain"); }
        }

        /// <summary>
        /// Tip and result strings are stored independently of Trade_IsSuccess; setting the flag
        /// leaves these messages as they were.
        /// </summary>
        public string Trade_ResultTipMsg
        {
            get { return m_Trade_ResultTipMsg; }
            set { m_Trade_ResultTipMsg = value; OnPropertyChanged("Trade_ResultTipMsg"); }
        }

        public string Trade_ResultSuccessDataUp
        {
            get { return m_Trade_ResultSuccessDataUp; }
            set { m_Trade_ResultSuccessDataUp = value; OnPropertyChanged("Trade_ResultSuccessDataUp"); }
        }

        public string Trade_ResultSuccessDataDown
        {
            get { return m_Trade_ResultSuccessDataDown; }
            set { m_Trade_ResultSuccessDataDown = value; OnPropertyChanged("Trade_ResultSuccessDataDown"); }
        }

        /// <summary>
        /// Free-text strings for the account-apply view, stored with no formatting.
        /// </summary>
        public string SearchAccountApplyLimitInfo
        {
            get { return m_SearchAccountApplyLimitInfo; }
            set { m_SearchAccountApplyLimitInfo = value; OnPropertyChanged("SearchAccountApplyLimitInfo"); }
        }

        public string SearchAccountApplyView_Unit
        {
            get { return m_SearchAccountApplyView_Unit; }
            set { m_SearchAccountApplyView_Unit = value; OnPropertyChanged("SearchAccountApplyView_Unit"); }
        }

        public string SearchAccountApplyView_PromptInfo
        {
            get { return m_SearchAccountApplyView_PromptInfo; }
            set { m_SearchAccountApplyView_PromptInfo = value; OnPropertyChanged("SearchAccountApplyView_PromptInfo"); }
        }

        /// <summary>
        /// Stored as any string; no setter here checks it against a fixed set of values.
        /// </summary>
        public string QueryOrderType
        {
            get { return m_QueryOrderType; }
            set { m_QueryOrderType = value; OnPropertyChanged("QueryOrderType"); }
        }

        /// <summary>
        /// Visibility for the empty-product state; assigning TradeProducts does not update it.
        /// </summary>
        public Visibility Trade_IsEmptyProductShow
        {
            get { return m_Trade_IsEmptyProductShow; }
            set { m_Trade_IsEmptyProductShow = value; OnPropertyChanged("Trade_IsEmptyProductShow"); }
        }

        /// <summary>
        /// A flag separate from TradeType. Assigning it runs no rule refresh, and the cascading
        /// setters above branch on TradeType, not on this property.
        /// </summary>
        public bool TradeRegionTradeType
        {
            get { return m_TradeRegionTradeType; }
            set { m_TradeRegionTradeType = value; OnPropertyChanged("TradeRegionTradeType"); }
        }

        #endregion
    }
}
