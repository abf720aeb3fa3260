/*
 * Shows one quote as a trading tile and links it to the active metal accrual view model, which is
 * looked up through ModuleManager rather than injected. The tile works in one of two modes: a tile
 * built with a Quote is a small tile with a product combo box, and a tile built without one reads
 * its Quote from the DataContext when it loads. Loaded wires the view-model and UI handlers and
 * Unloaded unwires part of them. Clicking, focusing or pressing a tile's buttons writes this
 * tile's product, trade type and amount into the view model. View-model PropertyChanged
 * notifications then flow back to clear, fill or focus the tile's amount box.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.MetalAccrual.Models;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;
using CustomerTradingSystem.MetalAccrual.Views.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// PicQuoteControl_Item为自定义组件
    /// contentControl的context为组件的Quote
    /// </summary>
    public partial class PicQuoteControl_Item : UserControl
    {
        /// <summary>
        /// 是否是赎回交易
        /// </summary>
        bool m_IsReddemTrading = false;

        /// <summary>
        /// 是否是实时交易
        /// </summary>
        bool m_IsRealTimeTrading=false;
        /// <summary>
        /// The quote this tile trades. ViewModel, the click handlers and Reset all use it, so it
        /// must be set before any of them run. It is replaced when the small tile's combo box
        /// changes product.
        /// </summary>
        Quote m_Quote;
        /// <summary>
        /// Taken from ModuleManager in the Loaded handler, so hlRegularTrade_Click only works after
        /// the tile has loaded.
        /// </summary>
        IModuleService m_ShellModuleService;

        /// <summary>
        /// 大块交易图块
        /// </summary>
        bool m_IsSmallCall = false;


        /// <summary>
        /// The tile is placed without a quote, so m_IsSmallCall stays false and m_Quote is read
        /// from the DataContext in the Loaded handler.
        /// </summary>
        public PicQuoteControl_Item()
        {
            InitializeComponent();
            this.Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
        }

        /// <summary>
        /// 释放事件
        /// </summary>
        void PicQuoteControl_Item_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // Only the PropertyChanged and gdFull handlers are removed here. Every load adds
                // them again, so without this a reloaded tile would react twice to each view-model
                // change.
                this.ViewModel.PropertyChanged -= this.MetalAccrualViewModel_PropertyChanged;
                this.ViewModel.TradeRegionAccrualType = ViewModel.AccrualType;
            }
            gdFull.MouseLeftButtonUp -= gdFull_Click;
            // Clearing the DataContext drops the quote binding. m_Quote itself is kept.
            this.DataContext = null;
        }

        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="quote">                以Quote为组件绑定</param>
        public PicQuoteControl_Item(Quote quote)
        {
            // This is the small tile. It has its own quote and lets the user switch products
            // through cbTradeProduct.
            InitializeComponent();
            this.Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
            m_Quote = quote;
            this.DataContext = quote;
            m_IsSmallCall = true;
        }

        /// <summary>
        /// 加载处理
        /// </summary>
        void PicQuoteControl_Item_Loaded(object sender, RoutedEventArgs e)
        {
            // The small tile hides the product name and regular-trade link and shows a product
            // picker instead. The large tile does the opposite.
            if (m_IsSmallCall)
            {
                this.btnRegularTrade.Visibility = Visibility.Collapsed;
                this.tbProductName.Visibility = Visibility.Collapsed;
                this.cbTradeProduct.Visibility = Visibility.Visible;
                if (this.ViewModel != null)
                {
                    this.cbTradeProduct.ItemsSource = this.ViewModel.TradeProducts;
                    this.cbTradeProduct.SelectedValuePath = "productID";
                    this.cbTradeProduct.DisplayMemberPath = "productName";
                    this.cbTradeProduct.SelectedItem = this.ViewModel.Trade_SelectedProduct;
                    // The cast assumes Trade_SelectedProduct is one of TradeProducts. A null or
                    // foreign item leaves SelectedItem null, and this line then fails.
                    cbTradeProduct.ToolTip = ((MetalAccrualTradeProduct)this.cbTradeProduct.SelectedItem).productName;
                }
                // This is attached after SelectedItem is set, so the initial selection does not
                // run the handler and Reset the quote.
                this.cbTradeProduct.SelectionChanged += cbTradeProduct_SelectionChanged;
            }
            else
            {
                // The large tile has no quote until here, because its quote comes from the binding
                // set by its container.
                m_Quote = this.DataContext as Quote;

                this.tbProductName.ToolTip = "点击可拖动改变图块顺序";
                this.tbProductName.Visibility = Visibility.Visible;
                this.cbTradeProduct.Visibility = Visibility.Collapsed;
                this.btnRegularTrade.Visibility = Visibility.Visible;
            }
            if (this.ViewModel != null)
            {
                //属性更新时把填写的交易金额清除了，防止把与当前交易无关的值填入交易额度框里
                this.ViewModel.PropertyChanged += this.MetalAccrualViewModel_PropertyChanged;
            }
            gdFull.MouseLeftButtonUp += gdFull_Click;
            // The shell module is taken from the shared dictionary by name and later opens the
            // regular trade page.
            m_ShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            //重新添加
            rbAccrualTypeByAmount.Checked += rbAccrualTypeByAmount_Checked;
            rbAccrualTypeByMoney.Checked += rbAccrualTypeByMoney_Checked;
            // Restores the mode saved at unload. This runs after the PropertyChanged subscription,
            // so an AccrualType notification raised here reaches OnChangeAccrualType when
            // PriceMode is "1". ViewModel is dereferenced without a null check.
            ViewModel.AccrualType = ViewModel.TradeRegionAccrualType;
        }

        /// <summary>
        /// 点击图块与选择该产品
        /// </summary>
        void gdFull_Click(object sender, RoutedEventArgs e)
        {
            // The tile's own product ID is mapped back to a tradable product. IDs with no match
            // leave the selection unchanged.
            MetalAccrualTradeProduct product = this.ViewModel.GetMetalAccrualProductFromID(this.m_Quote.productID);
            if (product != null)
            {
                // isSeachPro is lowered only while Trade_SelectedProduct is assigned and raised
                // straight after. The same bracket appears in Trade, UserControl_GotFocus and
                // btnMaxReddem_Click.
                this.ViewModel.isSeachPro = false;
                this.ViewModel.Trade_SelectedProduct = product;
                this.ViewModel.isSeachPro = true;
            }
        }

        /// <summary>
        /// Marks this tile as the one whose product was selected while Account_Pro_IsSH was on.
        /// Only then does the panel's Trade_TransShare get copied into the tile. It is cleared only
        /// when Account_Pro_IsSH turns false.
        /// </summary>
        private bool m_IsSH;

        /// <summary>
        /// 交易面板属性改变响应
        /// </summary>
        void MetalAccrualViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every loaded tile receives every view-model change, so each branch below compares
            // against this tile's own productID or flags before acting.
            if (this.ViewModel != null)
            {
                // The reset is handled in any price mode. The tile is cleared only when the panel
                // field for the current trade type is exactly "" (amount for accrual, share for
                // redeem). A null field leaves the tile as is.
                if (e.PropertyName == "Trade_Reset")
                {
                    if (this.ViewModel.TradeType)
                    {
                        //图块上的交易金额清空
                        if (this.ViewModel.Trade_TransAmt == "")
                        {
                            this.m_Quote.TransAmt = "";
                            this.txtTransAmt.Text = "";
                        }
                    }
                    else
                    {
                        if (this.ViewModel.Trade_TransShare == "")
                        {
                            this.m_Quote.TransAmt = "";
                            this.txtTransAmt.Text = "";
                        }
                    }
                }
                // Every branch after the reset check runs only when PriceMode is "1".
                if (this.ViewModel.PriceMode == "1")
                {
                    if (e.PropertyName == "Account_Pro_IsSH")
                    {
                        if (!this.ViewModel.Account_Pro_IsSH)
                        {
                            this.m_IsSH = false;
                        }
                    }
                    if (e.PropertyName == "Trade_SelectedProduct")
                    {
                        if (this.ViewModel.Account_Pro_IsSH)
                        {
                            // Trade_SelectedProduct is dereferenced without a null check. Only the
                            // tile showing the selected product takes focus and sets m_IsSH.
                            if (this.ViewModel.Trade_SelectedProduct.productID == this.m_Quote.productID)
                            {
                                this.Focus();
                                m_IsSH = true;
                            }
                        }
                        //快捷交易则光标停留在所选定的产品图块内
                        if (this.ViewModel.IsQuickTrade)
                        {
                            if (this.ViewModel.Trade_SelectedProduct.productID == this.m_Quote.productID)
                            {
                                this.Focus();
                            }
                        }
                    }
                    if (e.PropertyName == "Trade_TransShare")
                    {
                        if (ViewModel.Account_Pro_IsSH)
                        {
                            // For example, if product A was selected with Account_Pro_IsSH on,
                            // then a later Trade_TransShare of "10" is written into A's quote and
                            // box, and the box is focused.
                            if (m_IsSH)
                            {
                                this.m_Quote.TransAmt = this.ViewModel.Trade_TransShare;
                                this.txtTransAmt.Text = this.ViewModel.Trade_TransShare;
                                txtTransAmt.Focus();
                            }
                        }
                    }
                    // m_IsRealTimeTrading and m_IsReddemTrading are true only while Trade calls
                    // OnTrade. So these two branches only see notifications the view model raises
                    // synchronously inside that call.
                    if (m_IsRealTimeTrading)//30F主题不需要判断实时报价时间和交易确认窗口的顺序
                    {
                        //交易成功或错误时
                        if (e.PropertyName == "Trade_TransAmt")
                        {
                            //交易面板交易金额为空时
                            if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmt))
                            {
                                //将图块中的文本框清空
                                this.txtTransAmt.Text = "";
                            }
                        }
                        if (e.PropertyName == "Trade_TransAmtFocus")
                        {
                            if (this.ViewModel.Trade_TransAmtFocus == true)
                            {
                                this.txtTransAmt.Focus();
                            }
                        }
                        if (e.PropertyName == "Trade_IsSuccess")
                        {
                            //提交成功重置
                            if (this.ViewModel.Trade_IsSuccess)
                            {
                                // Reset clears the quote's amount and lock once the view model
                                // reports success.
                                this.Reset();
                            }
                        }
                    }
                    else if (m_IsReddemTrading)
                    {
                        //交易面板交易金额为空时
                        if (e.PropertyName == "Trade_TransShare")
                        {
                            //交易面板交易金额为空时
                            if (string.IsNullOrEmpty(this.ViewModel.Trade_TransShare))
                            {
                                //将图块中的文本框清空
                                this.txtTransAmt.Text = "";
                            }
                        }
                        if (e.PropertyName == "Trade_TransShareFocus")
                        {
                            if (this.ViewModel.Trade_TransShareFocus == true)
                            {
                                this.txtTransAmt.Focus();
                            }
                        }
                        if (e.PropertyName == "Trade_IsSuccess")
                        {
                            if (this.ViewModel.Trade_IsSuccess)
                            {
                                this.Reset();
                            }
                        }
                    }
                    // An AccrualType change syncs this tile's radio buttons, caption and hint,
                    // whichever tile raised it.
                    if (e.PropertyName == "AccrualType")
                    {
                        this.OnChangeAccrualType();
                    }
                }
            }
        }

        /// <summary>
        /// 金属积存视图模型
        /// </summary>
        MetalAccrualViewModel ViewModel
        {
            // This returns the view model only for a metal accrual quote. A missing quote or
            // another product gives null, which most handlers check but several click and load
            // paths do not.
            get
            {
                if (this.m_Quote != null)
                {
                    if (this.m_Quote.CurrentProduct == Common.Models.Products.MetalAccrual)
                    {
                        // The module is looked up by name in ModuleManager.ModuleDic and cast to
                        // MetalAccrualModuleService on every access, so the active view model can
                        // change between calls.
                        return ((MetalAccrualModuleService)ModuleManager.ModuleDic[ModuleName.MetalAccrual.ToString()]).ActiveAccrualViewModel;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// 显示/隐藏图块是否锁定
        /// </summary>
        private void cbLock_Checked(object sender, RoutedEventArgs e)
        {
            // The overlay is shown while the lock box is checked and collapsed when it is
            // unchecked.
            this.grdOverlay.Visibility = Visibility.Visible;
        }

        private void cbLock_Unchecked(object sender, RoutedEventArgs e)
        {
            this.grdOverlay.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 重置输入框
        /// </summary>
        private void Reset()
        {
            // Reset works on the quote object, not directly on the text box. It also unlocks the
            // tile.
            this.m_Quote.TransAmt = string.Empty;
            this.m_Quote.IsLock = false;
        }

        #region 交易输入框事件

        /// <summary>
        /// 积存按钮
        /// </summary>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            //交易按积存处理
            this.Trade(true);
        }

        /// <summary>
        /// 赎回按钮
        /// </summary>
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            //20130820 当前交易字段模式为按金额时，不允许赎回操作
            if (this.ViewModel.AccrualType != E_AccrualType.ByQty)
            {
                // Redeeming is refused unless the mode is ByQty. No trade fields are changed.
                CTSMessageBox.Show("不能按金额赎回");
            }
            else
            {
                //交易按赎回处理
                this.Trade(false);
            }
        }

        /// <summary>
        /// 交易处理
        /// </summary>
        /// <param name="isAccrual"></param>
        private void Trade(bool isAccrual)
        {
            //先判断面板的产品是否是当前积存产品
            if (this.ViewModel != null)
            {
                // The tile's product must be a known accrual product. If not, the user gets
                // Trade_Error1 and nothing is sent.
                var product = this.ViewModel.GetMetalAccrualProductFromID(this.m_Quote.productID);
                if (product != null)
                {
                    this.ViewModel.isSeachPro = false;
                    // TradeType is set before the product, so the view model sees the accrual or
                    // redeem side when the selection changes.
                    this.ViewModel.TradeType = isAccrual;
                    this.ViewModel.Trade_SelectedProduct = product;
                    this.ViewModel.isSeachPro = true;

                    //20110831 处理积存或赎回交易
                    double v;
                    if (isAccrual)
                    {
                        // An amount that does not parse is not reformatted or copied into
                        // Trade_TransAmt. OnTrade still runs with whatever the panel already
                        // holds.
                        if (double.TryParse(this.txtTransAmt.Text.Trim(), out v))
                        {
                            //点击交易按钮后颗粒度保留小数位数取至第二位
                            this.txtTransAmt.Text = string.Format("{0:n" + this.ViewModel.Trade_SettleCurrPre + "}", v);
                            this.ViewModel.Trade_TransAmt = this.txtTransAmt.Text;
                        }
                        // The flag is set only around OnTrade so the PropertyChanged branch above
                        // can tell that this tile started the trade.
                        m_IsRealTimeTrading = true;
                        this.ViewModel.OnTrade();
                        m_IsRealTimeTrading = false;
                    }
                    else
                    {
                        if (double.TryParse(this.txtTransAmt.Text.Trim(), out v))
                        {
                            //点击交易按钮后颗粒度保留小数位数取至第二位
                            this.txtTransAmt.Text = string.Format("{0:n" + this.ViewModel.Trade_ProPre + "}", v);
                            this.ViewModel.Trade_TransShare = this.txtTransAmt.Text;
                        }
                        // This is the redeem counterpart of m_IsRealTimeTrading and is also
                        // cleared as soon as OnTrade returns.
                        m_IsReddemTrading = true;
                        this.ViewModel.OnTrade();
                        m_IsReddemTrading = false;
                    }
                }
                else
                {
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_Error1);
                }
            }
        }

        /// <summary>
        /// 常规交易按钮
        /// </summary>
        private void hlRegularTrade_Click(object sender, RoutedEventArgs e)
        {
            m_ShellModuleService.OpenPoductMenuPage("menuRegularAccrual", true);
        }

        #endregion

        /// <summary>
        /// 当改图块的输入框激活，加入集合输入字段
        /// </summary>
        private void txtTransAmt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.m_Quote != null)
            {
                string productID = this.m_Quote.productID;
                // PicInputField works as a set of product IDs whose tiles currently hold input.
                // The Contains checks keep each ID in it at most once.
                if (this.ViewModel != null)
                {
                    // The ID is dropped when either the box or the quote's TransAmt is empty, even
                    // if the other one still has text.
                    if (string.IsNullOrEmpty(this.txtTransAmt.Text) || string.IsNullOrEmpty(this.m_Quote.TransAmt))
                    {
                        if (this.ViewModel.PicInputField.Contains(productID))
                        {
                            this.ViewModel.PicInputField.Remove(productID);
                        }
                    }
                    else
                    {
                        if (!this.ViewModel.PicInputField.Contains(productID))
                        {
                            this.ViewModel.PicInputField.Add(productID);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 点击最大积存量带入委托单
        /// </summary>
        private void btnMaxAccrual_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // The product may be null here and is assigned to Trade_SelectedProduct without a
                // check. Unlike Trade, this path has no isSeachPro bracket.
                MetalAccrualTradeProduct product = this.ViewModel.GetMetalAccrualProductFromID(this.m_Quote.productID);
                this.ViewModel.Trade_SelectedProduct = product;
                this.ViewModel.TradeType = true;

                // A null result from GetAccount_Balance means no balance was available, and the
                // box is cleared. A non-parsable Account_Balance leaves the box unchanged.
                if (this.ViewModel.GetAccount_Balance(false, false, false, true) != null)
                {
                    double temp;
                    if (double.TryParse(this.ViewModel.Account_Balance, out temp))
                    {
                        //判断当前积存下的交易类型是按金额还是按积存量
                        if (this.ViewModel.AccrualType == E_AccrualType.ByAmount)
                        {
                            //需先处理成交易步长的整数倍
                            if (ViewModel.Trade_Step != null)
                            {
                                // This rounds down to a whole number of steps. For example,
                                // balance 1050.75 with step "100" gives floor(10.5075)=10, then
                                // 1000, shown as "1000.00" at precision 2.
                                temp = Math.Floor(temp / double.Parse(ViewModel.Trade_Step));
                                temp = temp * double.Parse(ViewModel.Trade_Step);
                            }
                            this.txtTransAmt.Focus();
                            // The "F" format has no group separators, unlike the "n" format used
                            // in Trade.
                            this.txtTransAmt.Text = string.Format("{0:F" + this.ViewModel.Trade_SettleCurrPre + "}", temp);
                        }
                        else
                        {
                            double tradePrice = 0;
                            double.TryParse(this.ViewModel.AccrualTrade_TradePrice, out tradePrice);
                            // In ByQty mode the balance is turned into a quantity at the current
                            // price. A zero or unparsable price leaves the box untouched.
                            if (tradePrice != 0)
                            {
                                temp = temp / tradePrice;
                                //需先处理成交易步长的整数倍
                                if (ViewModel.ReddemTrade_Step != null)
                                {
                                    // For example, balance 1000 at price 280 gives 3.5714. With
                                    // step "0.1", floor(35.714)=35, then 3.5, shown as "3.50" with
                                    // Trade_SettleCurrPre "2".
                                    temp = Math.Floor(temp / double.Parse(ViewModel.ReddemTrade_Step));
                                    temp = temp * double.Parse(ViewModel.ReddemTrade_Step);
                                }
                                this.txtTransAmt.Focus();
                                this.txtTransAmt.Text = string.Format("{0:F" + this.ViewModel.Trade_SettleCurrPre + "}", temp);
                            }
                        }
                    }
                }
                else
                {
                    this.txtTransAmt.Focus();
                    this.txtTransAmt.Text = "";
                }

            }
        }

        /// <summary>
        /// 点击最大赎回量带入委托单
        /// </summary>
        private void btnMaxReddem_Click(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                //20130820 最大积存量按钮可用，最大赎回量按钮不可用，表明当前交易类型为按金额积存，但赎回按钮点击没有禁用，
                //禁止当交易类型为按金额积存时，按钮“赎回”之点击是无效的，将交易类型强制为按积存量交易类型
                if (this.ViewModel.AccrualType != E_AccrualType.ByQty)
                {
                    // Redeeming is only allowed by weight, so the mode is forced to ByQty
                    // before the maximum is filled in. Setting it raises AccrualType, which clears
                    // this box through OnChangeAccrualType.
                    this.ViewModel.AccrualType = E_AccrualType.ByQty;
                }

                // The product is assigned before TradeType here, the reverse of the order in
                // Trade.
                MetalAccrualTradeProduct product = this.ViewModel.GetMetalAccrualProductFromID(this.m_Quote.productID);
                this.ViewModel.Trade_SelectedProduct = product;
                this.ViewModel.isSeachPro = false;
                this.ViewModel.TradeType = false;
                this.ViewModel.isSeachPro = true;

                double temp = 0;
                // The holding for this product is fetched. A null result is reported as a data
                // error and the box is left alone.
                MyPro pro = this.ViewModel.GetProAmt(true, this.m_Quote.productID);
                if (pro == null)
                {
                    CTSMessageBox.Show(MetalAccrualTipMessages.GetProDataError);
                }
                else if (pro.productID == "0")
                {
                    this.txtTransAmt.Focus();
                    this.txtTransAmt.Text = string.Format("{0:F" + this.ViewModel.Trade_ProPre + "}", temp);
                }
                else
                {
                    if (double.TryParse(pro.activeBalance, out temp))
                    {
                        // The active balance is shown as the maximum redeemable amount. A value
                        // that does not parse clears the box.
                        this.txtTransAmt.Focus();
                        this.txtTransAmt.Text = string.Format("{0:F" + this.ViewModel.Trade_ProPre + "}", temp);
                    }
                    else
                    {
                        this.txtTransAmt.Focus();
                        this.txtTransAmt.Text = "";
                    }
                }

            }
        }

        /// <summary>
        /// 激活图块的事件，将当前图块设置为交易委托的产品
        /// </summary>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing anywhere in the tile makes its product the panel's selection. ViewModel is
            // not null-checked here.
            MetalAccrualTradeProduct product = this.ViewModel.GetMetalAccrualProductFromID(this.m_Quote.productID);
            if (product != null)
            {
                this.ViewModel.isSeachPro = false;
                this.ViewModel.Trade_SelectedProduct = product;
                this.ViewModel.isSeachPro = true;
            }
        }

        /// <summary>
        /// 小图块改变品种后，产品、报价绑定及显示的改变
        /// </summary>
        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reset runs before m_Quote is replaced, so the amount and lock cleared belong to the
            // product being left.
            this.Reset();
            if (this.ViewModel != null)
            {
                this.ViewModel.Trade_SelectedProduct = this.cbTradeProduct.SelectedItem as MetalAccrualTradeProduct;
                // The quote is looked up by the newly selected product's ID and becomes the
                // DataContext, which rebinds the whole tile.
                this.m_Quote = this.ViewModel.GetMetalAccrualQuoteByID(this.ViewModel.Trade_SelectedProduct.productID);
                this.DataContext = this.m_Quote;
                
            }
            // The cast assumes a product is still selected after the change.
            cbTradeProduct.ToolTip = ((MetalAccrualTradeProduct)this.cbTradeProduct.SelectedItem).productName;
        }

        /// <summary>
        /// 交易类型改变，获得quotes可以交易与不可交易，quote改变的时候图块重绘
        /// </summary>
        private void rbAccrualTypeByMoney_Checked(object sender, RoutedEventArgs e)
        {
            //判断将交易类型改为按积存金额时，货币对，交易当前图块的交易类型需要改变
            if (this.ViewModel.AccrualType != E_AccrualType.ByAmount)
            {
                this.ViewModel.AccrualType = E_AccrualType.ByAmount;
            }
        }

        /// <summary>
        /// Despite its name, this button selects ByQty. It guards against a repeated change in the
        /// same way as the handler above.
        /// </summary>
        private void rbAccrualTypeByAmount_Checked(object sender, RoutedEventArgs e)
        {
            //判断将交易类型改为积存量时，交易当前图块的交易类型需要改变
            if (this.ViewModel.AccrualType != E_AccrualType.ByQty)
            {
                this.ViewModel.AccrualType = E_AccrualType.ByQty;
            }
        }

        /// <summary>
        /// 交易类型改变时的响应
        /// <remarks>增加图块下按积存量或按金额积存</remarks>
        /// </summary>
        private void OnChangeAccrualType()
        {
            // ByAmount shows the trade currency name and the amount hint. ByQty shows the metal
            // unit and the quantity hint.
            if (this.ViewModel.AccrualType == E_AccrualType.ByAmount)
            {
                bool? temp = this.rbAccrualTypeByMoney.IsChecked;
                // The button is checked only if it is not already checked. Its Checked handler
                // then sees an equal AccrualType and does nothing.
                if (temp == null || temp == false) this.rbAccrualTypeByMoney.IsChecked = true;
                this.txtAmtCaptionTell.Text = this.ViewModel.Trade_CurrName;
                this.m_Quote.InputAmtOrQtyTipMsg = this.m_Quote.InputAmtTipMsg;
            }
            else
            {
                bool? temp = this.rbAccrualTypeByAmount.IsChecked;
                if (temp == null || temp == false) this.rbAccrualTypeByAmount.IsChecked = true;
                this.txtAmtCaptionTell.Text = this.ViewModel.PreciousGoldUnit;
                this.m_Quote.InputAmtOrQtyTipMsg = this.m_Quote.InputQtyTipMsg;
            }
            //切换交易的时候，将图块上的交易金额清空
            this.txtTransAmt.Text = "";
        }
    }
}
