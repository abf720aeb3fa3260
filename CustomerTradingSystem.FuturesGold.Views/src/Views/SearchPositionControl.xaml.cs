/*
 * A WPF control that lists futures-gold positions in a DataGrid and runs close, reverse,
 * fast-close, limit and delivery actions from a row context menu. When the control loads, it takes
 * its FuturesGoldViewModel from DataContext. When the grid loads, InitData fills it from
 * ViewModel.GetProData, which returns the table, the column headers and
 * futuresGoldPro_ProductIcollEx, an object whose string fields hold column indexes. Opening the
 * context menu records which half of the row was clicked in
 * ViewModel.PositionOrientation_OnClickSection. The reverse and fast-close handlers read that
 * value later, so the menu must open before they run. Each action reads cells through the parsed
 * column indexes and passes the values to the view model, a modal window or the shell browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using CustomerTradingSystem.FuturesGold.ViewModels;
using CustomerTradingSystem.FuturesGold.Models;
using CustomerTradingSystem.Common.Models;
using System.Data;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views;
using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridTextColumn = System.Windows.Controls.DataGridTextColumn;
using DataGridLength = System.Windows.Controls.DataGridLength;
using DataGridLengthUnitType = System.Windows.Controls.DataGridLengthUnitType;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    public partial class SearchPositionControl : UserControl
    {
        /// <summary>
        /// Taken from ModuleManager.ModuleDic when the control loads; used only to open web pages
        /// for the delivery and my-futures-gold actions.
        /// </summary>
        private IModuleService shellModuleService;
        /// <summary>
        /// Set from DataContext on Loaded and cleared on Unloaded; every handler below reads it, so
        /// they work only while the control is loaded.
        /// </summary>
        FuturesGoldViewModel ViewModel = null;
        /// <summary>
        /// Assigned by InitData from item 2 of GetProData's result. Its fields are strings that
        /// parse to DataRow column indexes, for example heyuedaima, firstBuyUseful,
        /// firstSellUseful, tradeFlag and JGFlag. Menu handlers need InitData to have run first.
        /// </summary>
        FuturesGoldPro_ProductIcollEx futuresGoldPro_ProductIcollEx;
        /// <summary>
        /// Index of the first header whose Name contains "空头持仓量". It stays 0 when no header
        /// matches, and PositionTypeOfClickSection takes 0 to mean no split column.
        /// </summary>
        int ktBeginIndexInDataGrid = 0;
        CTSEjectWindow m_TradeWindow; //快速交易窗口
        /// <summary>
        /// The row whose menu was last used by the upper-limit or delivery action.
        /// </summary>
        DataGridRow m_Clickrow;
        public SearchPositionControl()
        {
            InitializeComponent();
            // Loaded binds the view model and Unloaded releases it, so property-change
            // subscriptions last only while the control is in the visual tree.
            this.Loaded += new RoutedEventHandler(SearchPositionControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchPositionControl_Unloaded);
            // InitData is hooked to the grid's own Loaded event so the columns exist before it
            // indexes dgPosition.Columns.
            dgPosition.Loaded += new RoutedEventHandler(dgPosition_Loaded);
        }
        void SearchPositionControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing stops the view model from keeping this control alive through its
            // PropertyChanged handler after the control leaves the tree.
            ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
            ViewModel = null;
            DataContext = null;
        }
        void SearchPositionControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as FuturesGoldViewModel;
            // The shell service is looked up by the TransShellModule enum name; the dictionary
            // indexer throws if that key has no entry.
            this.shellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
        }
        void dgPosition_Loaded(object sender, RoutedEventArgs e)
        {
            // Passing true asks GetProData to request position data again rather than reuse what
            // it holds.
            InitData(true);
            dgPosition.SelectionChanged += new SelectionChangedEventHandler(dgPosition_SelectionChanged);
        }
        void dgPosition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling to parent selectors, so a
            // row selection here does not trigger their SelectionChanged handlers.
            e.Handled = true;
        }
        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsDataUpdated")
            {
                // The refresh is posted to the application dispatcher at Background priority. It
                // therefore runs on the UI thread after rendering and input work, which the
                // container lookups in RefreshProfit need.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        RefreshProfit();
                    }), System.Windows.Threading.DispatcherPriority.Background);//持仓收益刷新
            }
            else if ((e.PropertyName == "BackHandTrade_IsConfirmClick") && (m_TradeWindow != null))
            {
                    // Detaching content and DataContext before Close mirrors the window's
                    // CloseEvent handler, so the back-hand control no longer references the view
                    // model.
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                    m_TradeWindow.Close();
            }
        }
        private void RefreshProfit()
        {
            // ContainerFromIndex returns null for rows whose containers have not been generated,
            // for example rows scrolled out of view under virtualization. Only realized rows get
            // their profit recalculated.
            for (int i = 0; i < dgPosition.Items.Count; i++)
            {
                DependencyObject dependencyObject = dgPosition.ItemContainerGenerator.ContainerFromIndex(i);
                DataGridRow dgr = dependencyObject as DataGridRow;
                if (dgr != null)
                {
                    // Items are DataRowView because InitData binds the grid to a DataTable's
                    // DefaultView; the underlying DataRow is what the view model updates.
                    DataRow dr = (dgr.Item as DataRowView).Row;
                    ViewModel.RefreshPositionProfit(dr);
                }
            }
        }

        /// <summary>
        /// 卖出平仓
        /// </summary>
        private void miSellP_Click(object sender, RoutedEventArgs e)
        {
            MenuItem miT = sender as MenuItem;
            // The menu item's parent is the ContextMenu, and PlacementTarget is the DataGridRow it
            // opened on; this is how every menu handler finds the clicked row.
            ContextMenu cmT = miT.Parent as ContextMenu;
            DataGridRow row = cmT.PlacementTarget as DataGridRow;
            DataRow dr = (row.Item as DataRowView).Row;
            // Selling to close uses the firstBuyUseful column as the quantity inside PCHanlde.
            PCHanlde(dr, (int)Trade_Orientation.SellOut);
        }
        /// <summary>
        /// 反手按钮
        /// </summary>
        private void miSwitch_Click(object sender, RoutedEventArgs e)
        {
            // The reverse action relies on PositionOrientation_OnClickSection, which
            // ContextMenu_Opened set just before this click.
            if (ViewModel != null)
            {
                MenuItem miT = sender as MenuItem;
                ContextMenu cmT = miT.Parent as ContextMenu;
                DataGridRow row = cmT.PlacementTarget as DataGridRow;
                DataRow dr = (row.Item as DataRowView).Row;

                bool ispass = true;
                string code = String.Empty;//合约代码
                int iTemp;
                // heyuedaima is a column index held as text; if it does not parse, no code is read
                // and the action is silently skipped through ispass.
                if (int.TryParse(futuresGoldPro_ProductIcollEx.heyuedaima, out iTemp))
                {
                    code = dr[iTemp].ToString();
                }
                else
                {
                    ispass = false;
                }

                if (ViewModel.PositionOrientation_OnClickSection != (int)Trade_Orientation.None)
                {
                    // A SellOut side click labels the trades "卖出开仓"/"卖出平仓"; any other non-None
                    // side labels them "买入开仓"/"买入平仓".
                    if (ViewModel.PositionOrientation_OnClickSection == (int)Trade_Orientation.SellOut)
                    {
                        ViewModel.TradeType_FS_OpenPosition = "卖出开仓";
                        ViewModel.TradeType_FS_ClosePosition = "卖出平仓";
                    }
                    else
                    {
                        ViewModel.TradeType_FS_OpenPosition = "买入开仓";
                        ViewModel.TradeType_FS_ClosePosition = "买入平仓";
                    }
                }
                else
                {
                    ispass = false;
                }

                string trsPos = string.Empty;//反手数量
                // The reversal quantity comes from the opposite column: SellOut reads
                // firstBuyUseful, and BuyIn reads firstSellUseful.
                if (ViewModel.PositionOrientation_OnClickSection == (int)Trade_Orientation.SellOut)
                {
                    int iTempL;
                    if (int.TryParse(futuresGoldPro_ProductIcollEx.firstBuyUseful, out iTempL))
                    {
                        trsPos = dr[iTempL].ToString();
                    }
                    else
                    {
                        ispass = false;
                    }
                }
                else if (ViewModel.PositionOrientation_OnClickSection == (int)Trade_Orientation.BuyIn)
                {
                    int iTempL;
                    if (int.TryParse(futuresGoldPro_ProductIcollEx.firstSellUseful, out iTempL))
                    {
                        trsPos = dr[iTempL].ToString();
                    }
                    else
                    {
                        ispass = false;
                    }
                }
                else
                {
                    ispass = false;
                }

                if (ispass)
                {
                    double dTrsPos;
                    // A quantity that is not numeric shows Trade_CheckError2. A quantity of zero
                    // or less, such as "0" for a row with nothing to reverse, shows
                    // Trade_CheckError29 and opens no window.
                    if (!double.TryParse(trsPos, out dTrsPos))
                    {
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError2); return;
                    }
                    else if (dTrsPos <= 0)
                    {
                        CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError29); return;
                    }

                    ViewModel.TradeProductName_FS = code;
                    ViewModel.TradeAmt_FS = trsPos;
                    // The price is cleared so the back-hand form starts without a leftover price
                    // from an earlier trade.
                    ViewModel.TradePrice_FS = string.Empty;

                    m_TradeWindow = new CTSEjectWindow();
                    m_TradeWindow.Title = "反手";
                    m_TradeWindow.DataContext = ViewModel;
                    m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                    // Closing through the window's own button detaches the content and
                    // DataContext. The view model's BackHandTrade_IsConfirmClick path does the
                    // same and also calls Close.
                    m_TradeWindow.CloseEvent += new CTSEjectWindow.CloseHandler(delegate()
                    {
                            m_TradeWindow.ContentPresenter.Content = null;
                            m_TradeWindow.DataContext = null;
                    });
                    //弹出页面
                    TradeControl_BackHandControl tgbhControl = new TradeControl_BackHandControl();
                    m_TradeWindow.ContentPresenter.Content = tgbhControl;
                    // ShowDialog blocks until the window closes, either from its close button or
                    // from the BackHandTrade_IsConfirmClick notification.
                    m_TradeWindow.ShowDialog();
                }
            }
        }
        /// <summary>
        /// 快速平仓
        /// </summary>
        private void miFastP_Click(object sender, RoutedEventArgs e)
        {
            MenuItem miT = sender as MenuItem;
            ContextMenu cmT = miT.Parent as ContextMenu;
            DataGridRow row = cmT.PlacementTarget as DataGridRow;
            DataRow dr = (row.Item as DataRowView).Row;
            // With no recorded side the click does nothing; otherwise the side picked in
            // ContextMenu_Opened sets the fast-close direction.
            if (ViewModel.PositionOrientation_OnClickSection != (int)Trade_Orientation.None)
            {
                FastPCHanlde(dr, ViewModel.PositionOrientation_OnClickSection);
            }
        }
        /// <summary>
        /// 判断点击区域
        /// </summary>
        /// <param name="clickPoint"></param>
        private void PositionTypeOfClickSection(System.Windows.Point clickPoint)
        {
            // The comparison uses screen coordinates on both sides. The column's left edge is the
            // same for every row, so the first item's cell serves as the reference.
            if (ktBeginIndexInDataGrid != 0)//有买卖盘行情，其他没开行情都没有买卖盘信息
            {
                FrameworkElement element = dgPosition.Columns[ktBeginIndexInDataGrid].GetCellContent(dgPosition.Items[0]);
                Point point = element.PointToScreen(new Point(0, 0));
                // Example: if the column's left edge is at screen X 600, a click at X 450 gives
                // SellOut and a click at X 720 gives BuyIn.
                if (clickPoint.X < point.X)
                {
                    ViewModel.PositionOrientation_OnClickSection = (int)Trade_Orientation.SellOut;
                }
                else
                {
                    ViewModel.PositionOrientation_OnClickSection = (int)Trade_Orientation.BuyIn;
                }
            }
            else
            {
                // With no split column, every click counts as the SellOut side.
                ViewModel.PositionOrientation_OnClickSection = (int)Trade_Orientation.SellOut;//卖出
            }
        }

        /// <summary>
        /// 买入平仓
        /// </summary>
        private void miBuyP_Click(object sender, RoutedEventArgs e)
        {
            MenuItem miT = sender as MenuItem;
            ContextMenu cmT = miT.Parent as ContextMenu;
            DataGridRow row = cmT.PlacementTarget as DataGridRow;
            DataRow dr = (row.Item as DataRowView).Row;
            // Buying to close uses the firstSellUseful column as the quantity inside PCHanlde.
            PCHanlde(dr, (int)Trade_Orientation.BuyIn);
        }
        /// <summary>
        /// 平仓处理 买入 卖出
        /// </summary>
        private void PCHanlde(DataRow dr, int tradeOrientation)
        {
            bool ispass = true;
            // MyPro carries the contract code and one quantity field, chosen by tradeOrientation,
            // to Pro_SetTradeInfo.
            MyPro myPro = new MyPro();

            int iTemp;
            if (int.TryParse(futuresGoldPro_ProductIcollEx.heyuedaima, out iTemp))
            {
                myPro.typeID = dr[iTemp].ToString();
            }
            else
            {
                ispass = false;
            }

            // Other orientations leave both quantity fields empty but still pass, as long as
            // heyuedaima parsed.
            if (tradeOrientation == (int)Trade_Orientation.SellOut)
            {
                int iTempL;
                if (int.TryParse(futuresGoldPro_ProductIcollEx.firstBuyUseful, out iTempL))
                {
                    myPro.firstBuyUseful = dr[iTempL].ToString();
                }
                else
                {
                    ispass = false;
                }
            }
            else if (tradeOrientation == (int)Trade_Orientation.BuyIn)
            {
                int iTempL;
                if (int.TryParse(futuresGoldPro_ProductIcollEx.firstSellUseful, out iTempL))
                {
                    myPro.firstSellUseful = dr[iTempL].ToString();
                }
                else
                {
                    ispass = false;
                }
            }
            if (ispass)
            {
                ViewModel.Pro_SetTradeInfo(myPro, tradeOrientation);
            }
            else
            {

                // Any column index that fails to parse ends here with the generic Pro_Error1
                // message, and no trade info is set.
                CTSMessageBox.Show(FuturesGoldTipMessages.Pro_Error1);
            }
        }
        /// <summary>
        /// 快速平仓处理
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="tradeOrientation"></param>
        private void FastPCHanlde(DataRow dr, int tradeOrientation)
        {
            bool ispass = true;
            string productName = string.Empty;
            string amount = string.Empty;
            string price = string.Empty;

            int iTemp;
            if (int.TryParse(futuresGoldPro_ProductIcollEx.heyuedaima, out iTemp))
            {
                productName = dr[iTemp].ToString();
            }
            else
            {
                ispass = false;
            }

            if (tradeOrientation == (int)Trade_Orientation.SellOut)
            {
                int iTempL;
                if (int.TryParse(futuresGoldPro_ProductIcollEx.firstBuyUseful, out iTempL))
                {
                    amount = dr[iTempL].ToString();
                    // Selling to close is priced at Trade_Lowlimit_FS, and buying to close at
                    // Trade_Higlimit_FS.
                    price = ViewModel.Trade_Lowlimit_FS;
                }
                else
                {
                    ispass = false;
                }
            }
            else if (tradeOrientation == (int)Trade_Orientation.BuyIn)
            {
                int iTempL;
                if (int.TryParse(futuresGoldPro_ProductIcollEx.firstSellUseful, out iTempL))
                {
                    amount = dr[iTempL].ToString();
                    price = ViewModel.Trade_Higlimit_FS;
                }
                else
                {
                    ispass = false;
                }
            }
            else
            {
                ispass = false;
            }
            if (ispass)
            {
                //根据品种名称拿合约代码
                FuturesGoldTradeProduct tradeModel = null;
                bool B = false;
                string ProductC = string.Empty;
                // The product is matched by prodName against the cell text; the first match
                // supplies prodcode, which is sent to FastTrade.
                foreach (FuturesGoldTradeProduct item in ViewModel.TradeProducts)
                {
                    if (item.prodName == productName)
                    {
                        B = true;
                        tradeModel = item;
                        ProductC = item.prodcode;
                        break;
                    }
                }
                if (!B)
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.Pro_Error1);
                    return;
                }
                double d;
                // The amount must be a number greater than zero. Non-numeric text shows
                // Trade_CheckError2, and zero or less shows Trade_CheckError9.
                if (!double.TryParse(amount, out d))
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError2); return;
                }
                else if (d <= 0)
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError9); return;
                }

                //是否短信确认

                string IsNoteConfirm = string.Empty;
                string tell = string.Empty;

                if (ViewModel.StayTrade_SMSConfirm)
                {
                    IsNoteConfirm = "1";
                    // When SMS confirmation is on, RealStayTrade_MobileNo is used if it is
                    // non-empty; otherwise StayTrade_MobileNo is used.
                    if (ViewModel.RealStayTrade_MobileNo.Length > 0)
                    {
                        tell = ViewModel.RealStayTrade_MobileNo;
                    }
                    else
                    {
                        tell = ViewModel.StayTrade_MobileNo;
                    }
                }
                else
                {
                    IsNoteConfirm = "0";
                    tell = "";
                }

                int pcs;
                // sswr sets the decimal scale. If it does not parse, TryParse leaves pcs at 0, so
                // the factor 10^pcs becomes 1.
                int.TryParse(tradeModel.sswr, out pcs);
                string originalMargin = string.Empty;
                double doubleOriginalMargin = 0;
                // Thousands separators are removed first. Example: Account_Balance "1,234.5" with
                // pcs 2 gives 1234.5 × 100 = "123450". A missing or unparsable balance leaves
                // originalMargin empty.
                if (!string.IsNullOrEmpty(ViewModel.Account_Balance) && double.TryParse(ViewModel.Account_Balance.Replace(",", string.Empty), out doubleOriginalMargin))
                {
                    double doubleOriginalMarginTemp = doubleOriginalMargin * Math.Pow(10, pcs);
                    originalMargin = doubleOriginalMarginTemp.ToString();
                }

                double doubleReserved = 0;
                if (!double.TryParse(price, out doubleReserved))
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_CheckError11); return;
                }
                // The limit price is scaled the same way; for example, 345.6 with pcs 2 becomes
                // "34560".
                price = (doubleReserved * Math.Pow(10, pcs)).ToString();

                string type = string.Empty;
                // The side code sent is "1" for BuyIn and "2" for SellOut.
                if (tradeOrientation == (int)Trade_Orientation.BuyIn)
                {
                    type = "1";
                }
                else
                {
                    type = "2";
                }

                //约定(0:指定 1：定止损 2:定止盈 3：市价);CloseOutFlag(1：快速平仓)

                ViewModel.FastTrade(ProductC, "0", type, "1", price, amount, IsNoteConfirm, tell, originalMargin, "0", "1","", "快捷平仓");
            }
            else
            {

                CTSMessageBox.Show(FuturesGoldTipMessages.Pro_Error1);
            }
        }

        /// <summary>
        /// 上限价格
        /// </summary>
        private void miSQTGLSXE_Click(object sender, RoutedEventArgs e)
        {
            MenuItem miT = sender as MenuItem;
            ContextMenu cmT = miT.Parent as ContextMenu;
            DataGridRow row = cmT.PlacementTarget as DataGridRow;
            m_Clickrow = row;
            DataRow dr = (row.Item as DataRowView).Row;
            bool ispass = true;
            MyPro myPro = new MyPro();
            int iTemp;
            if (int.TryParse(futuresGoldPro_ProductIcollEx.heyuedaima, out iTemp))
            {
                // Unlike the close handlers, this one also checks that the index is within the
                // row's columns before reading the cell.
                if (iTemp < dr.ItemArray.Length)
                {
                    myPro.typeID = dr[iTemp].ToString();
                }
                else
                {
                    ispass = false;
                }
            }
            else
            {
                ispass = false;
            }
            if (ispass)
            {
                // UpLimit receives only the contract code; the other MyPro fields stay at their
                // defaults.
                ViewModel.UpLimit(myPro);
            }
            else
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.UpLimitPro_Error1);
            }
        }
        /// <summary>
        /// 交割按钮 IE打开
        /// </summary>
        private void miJG_Click(object sender, RoutedEventArgs e)
        {
            MenuItem miT = sender as MenuItem;
            ContextMenu cmT = miT.Parent as ContextMenu;
            DataGridRow row = cmT.PlacementTarget as DataGridRow;
            m_Clickrow = row;
            DataRow dr = (row.Item as DataRowView).Row;
            bool ispass = false;
            string goldkind = "";
            int iTemp;

            // ispass starts false here and becomes true only when the index parses and fits the
            // row.
            if (int.TryParse(futuresGoldPro_ProductIcollEx.heyuedaima, out iTemp))
            {
                if (iTemp < dr.ItemArray.Length)
                {
                    goldkind = dr[iTemp].ToString();
                    ispass = true;
                }
            }
            if (ispass)
            {
                string page = FuturesGoldValues.JGPage;
                // goldKind is appended as a new query parameter. Example: "page" becomes
                // "page?goldKind=X", and "page?a=1" becomes "page?a=1&goldKind=X".
                if (page.Contains("?"))
                {
                    page = page + "&goldKind=" + goldkind;
                }
                else
                {
                    page = page + "?goldKind=" + goldkind;
                }

                this.shellModuleService.OpenWebBrowser(page);
            }
            else
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.Pro_Error2);
            }
        }


        private void myFuturesGold_Click(object sender, RoutedEventArgs e)
        {
            this.shellModuleService.OpenWebBrowser(FuturesGoldValues.MyFutureGoldPage);
        }


        /// <summary>
        /// 初始化持仓信息
        /// </summary>
        /// <param name="isRequest">是否需要重新请求持仓信息</param>
        public void InitData(bool isRequest)
        {
            //3、DataGrid设置
            dgPosition.RowHeight = double.NaN;
            // Row height is reset to NaN (automatic) and the empty-data border is hidden, so each
            // call starts from a neutral state before the data is known.
            dgPosition.CanUserResizeColumns = true;
            brdDataEmpty.Visibility = Visibility.Collapsed;

            // The result is a positional list: item 0 is the DataTable, item 1 is the header list,
            // and item 2 is the column-index object. A null or empty result leaves the grid as it
            // was.
            List<object> infoList = ViewModel.GetProData(true, isRequest);
            if (infoList != null && infoList.Count > 0)
            {
                dgPosition.RowHeight = 25;
                DataTable dt = (DataTable)infoList[0];
                List<CustomDataHeader> customDataHeaderList = (List<CustomDataHeader>)infoList[1];
                // The loop stops at the first match, so only the earliest matching header sets the
                // split column.
                for (int i = 0; i < customDataHeaderList.Count; i++)
                {
                    CustomDataHeader c = customDataHeaderList[i];
                    if (c.Name != null && c.Name.Contains("空头持仓量"))
                    {
                        ktBeginIndexInDataGrid = i;
                        break;
                    }
                }
                futuresGoldPro_ProductIcollEx = (FuturesGoldPro_ProductIcollEx)infoList[2];
                bool isShowDataEmpty = false;
                // An empty table gets one row of empty strings so the grid still has a row
                // container. The row is hidden further down rather than removed.
                if (dt.Rows.Count == 0)
                {
                    isShowDataEmpty = true;
                    brdDataEmpty.Visibility = Visibility.Visible;
                    DataRow newRow = dt.NewRow();
                    for (int y = 0; y < dt.Columns.Count; y++)
                    {
                        newRow[y] = "";
                    }
                    dt.Rows.Add(newRow);
                }

                dgPosition.ItemsSource = dt.DefaultView;
                // Each header at index i configures grid column i, so this relies on the grid
                // generating exactly one column per header, in the same order.
                for (int i = 0; i < customDataHeaderList.Count; i++)
                {
                    DataGridTextColumn dgc = (DataGridTextColumn)dgPosition.Columns[i];
                    dgc.IsReadOnly = true;
                    bool isShow = customDataHeaderList[i].IsShow;
                    if (isShow)
                    {
                        dgc.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        dgc.Visibility = Visibility.Collapsed;
                    }
                }

                if (isShowDataEmpty)
                {
                    //第1行隐藏
                    dgPosition.RowHeight = 0;
                    dgPosition.CanUserResizeColumns = false;
                    //主要是在加载时，为了保证在有数据情况下选中第一行.所以这里只做隐藏
                    DataGridRow rowYC = (DataGridRow)dgPosition.ItemContainerGenerator.ContainerFromIndex(0);
                    if (rowYC == null)
                    {
                        //强制刷洗控件 
                        this.dgPosition.UpdateLayout();
                        //滚动到第一条
                        dgPosition.ScrollIntoView(dgPosition.Items[0]);
                        rowYC = (DataGridRow)dgPosition.ItemContainerGenerator.ContainerFromIndex(0);
                    }
                    if (rowYC != null)
                    {
                        rowYC.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    // With real data, the last row is the one given the "RowStyle" resource.
                    // FindResource throws if that key cannot be found.
                    int lastiIndex = (dt.Rows.Count - 1);
                    DataGridRow row = (DataGridRow)dgPosition.ItemContainerGenerator.ContainerFromIndex(lastiIndex);
                    if (row == null)
                    {
                        //强制刷洗控件
                        this.dgPosition.UpdateLayout();
                        //滚动到最后一条
                        dgPosition.ScrollIntoView(dgPosition.Items[lastiIndex]);
                        row = (DataGridRow)dgPosition.ItemContainerGenerator.ContainerFromIndex(lastiIndex);
                    }
                    if (row != null)
                    {
                        row.Style = this.FindResource("RowStyle") as Style;
                    }
                }

                //刷新Datagrid列的宽度，取最大值
                for (int i = 0; i < dgPosition.Columns.Count; i++)
                {
                    double a = dgPosition.Columns[i].Width.DisplayValue;
                    double maxColumnWidth = a;
                    dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToCells);
                    double b = dgPosition.Columns[i].Width.DisplayValue;
                    if (maxColumnWidth < b)
                    {
                        maxColumnWidth = b;
                    }
                    dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToHeader);
                    double c = dgPosition.Columns[i].Width.DisplayValue;
                    if (maxColumnWidth < c)
                    {
                        maxColumnWidth = c;
                    }
                    dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.Auto);
                    double d = dgPosition.Columns[i].Width.DisplayValue;
                    if (maxColumnWidth < d)
                    {
                        maxColumnWidth = d;
                    }
                    dgPosition.Columns[i].MinWidth = maxColumnWidth - 0.1;
                }
            }
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            DataGridRow row = cm.PlacementTarget as DataGridRow;
            DataRow dr = (row.Item as DataRowView).Row;

            // Menu items are found by position: 0 is sell-close, 1 is buy-close, 3 is reverse and
            // 5 is delivery. Reordering the XAML menu changes which items these lines affect.
            MenuItem miSellP = cm.Items[0] as MenuItem;
            miSellP.IsEnabled = true;

            MenuItem miBuyP = cm.Items[1] as MenuItem;
            miBuyP.IsEnabled = true;

            MenuItem miSwitch = cm.Items[3] as MenuItem;
            miSwitch.IsEnabled = true;

            // The mouse position relative to the source is turned into screen coordinates so it
            // can be compared with the column edge in PositionTypeOfClickSection.
            System.Windows.Point Mousepos = Mouse.GetPosition(e.Source as FrameworkElement);
            System.Windows.Point PointToScreen = (e.Source as FrameworkElement).PointToScreen(Mousepos);
            PositionTypeOfClickSection(PointToScreen);

            //选中合约
            String contractCode = String.Empty;
            int index;
            if (int.TryParse(futuresGoldPro_ProductIcollEx.heyuedaima, out index))
            {
                contractCode = dr[index].ToString();
            }
            // The product whose typeID equals the row's heyuedaima cell becomes
            // SelectedTradeProduct_InPosition. If none matches, the earlier selection is kept.
            foreach (FuturesGoldTradeProduct item in ViewModel.TradeProducts)
            {
                if (item.typeID == contractCode)
                {
                    ViewModel.SelectedTradeProduct_InPosition = item;
                    break;
                }
            }

            int status;
            if (int.TryParse(futuresGoldPro_ProductIcollEx.tradeFlag, out status))
            {
                //区分显示 买入 卖出
                try
                {
                    // On a SellOut side click only buy-close is visible; on any other side only
                    // sell-close is visible.
                    if (ViewModel.PositionOrientation_OnClickSection == (int)Trade_Orientation.SellOut)
                    {
                        miSellP.Visibility = Visibility.Collapsed;
                        miBuyP.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        miBuyP.Visibility = Visibility.Collapsed;
                        miSellP.Visibility = Visibility.Visible;
                    }
                }
                catch (Exception)
                {
                }

                //根据状态控制赋值
                string state = dr[status].ToString();
                // A tradeFlag cell of "0" disables sell-close, buy-close and reverse; any other
                // value keeps the defaults set above.
                if (state == "0")
                {
                    miSellP.IsEnabled = false;
                    miBuyP.IsEnabled = false;
                    miSwitch.IsEnabled = false;
                }
            }

            //交割按钮
            MenuItem miJG = cm.Items[5] as MenuItem;
            miJG.IsEnabled = true;
            int index2;
            // A JGFlag cell of "0" disables the delivery item; otherwise it stays enabled.
            if (int.TryParse(futuresGoldPro_ProductIcollEx.JGFlag, out index2))
            {
                string JGFlag = dr[index2].ToString();
                if (JGFlag == "0")
                {
                    miJG.IsEnabled = false;
                }
            }
        }
    }
}
