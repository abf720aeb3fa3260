/*
 * Embeds a native quote window in a WPF user control and keeps the toolbar toggles in step with
 * it. The first Loaded event creates a Win32Host, registers the quote menu XML and hooks the
 * host's messages. After that, toolbar clicks and decoded native messages both end in Switch2…
 * calls that pick the chart, price-table, multi-chart, information or commodity-info page.
 * m_Win32_MessageHook also forwards requests to the shell view model and broadcasts network and
 * lock status. The handlers share nCommodity, nBlockId, hi, lo and nWorkType: the hook fills them
 * first, and view handlers clear nCommodity.csCode after use so the next call falls back to the
 * window's commodity.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views;
using CustomerTradingSystem.QuotaShell.ViewModels.ViewModels;
using CustomerTradingSystem.QuotaShell.Views.Services;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;

namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    /// <summary>
    /// Win32Control.xaml 的交互逻辑
    /// </summary>
    public partial class Win32Control : UserControl
    {
        #region Variable

        /// <summary>
        /// Created by InitWin32Control on the first Loaded event. It is null before that and again
        /// after DisposeWin32Control. Most handlers dereference it directly, so they must only run
        /// while the control is loaded.
        /// </summary>
        private Win32Host m_Win32;

        /// <summary>
        /// 视图模型
        /// </summary>
        private Win32ViewModel ViewModel = null;

        /// <summary>
        /// Gives other code access to the hosted native window; this is null until the control has
        /// loaded.
        /// </summary>
        public Win32Host Win32_Host
        {
            get { return m_Win32; }
        }

        /// <summary>
        /// 行情页视图模型
        /// </summary>
        private QuotaShellViewModel ShellViewModel
        {
            get
            {
                // Looked up again from the module registry on every access, so the view model used
                // is whichever one the QuotaShellModule entry holds at call time. The entry must
                // be a QuotaShellModuleService.
                QuotaShellModuleService module = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()] as QuotaShellModuleService;
                return module.QuotaShellViewModel as QuotaShellViewModel;
            }
        }

        /// <summary>
        /// 行情页对象
        /// </summary>
        private QuotaShellWindow QuotaShellWindowInstance
        {
            get
            {
                // Resolved the same way as ShellViewModel, by reading the module registry on each
                // access rather than caching the window.
                QuotaShellModuleService module = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()] as QuotaShellModuleService;

                return module.QuotaShellWindow as QuotaShellWindow;
            }
        }

        /// <summary>
        /// 商品UI数据
        /// </summary>
		UI_CommodityIdent nCommodity;

        /// <summary>
        /// First argument to Switch2MultiWindows. It is taken from the low word of wParam by
        /// message 1132, or set to 4 when a multi view opens with no pending commodity.
        /// </summary>
        uint lo;

		/// <summary>
		/// Last argument to Switch2HisChart, Switch2ZxgHisChart and Switch2MultiWindows. It is
		/// filled from the high word of wParam by messages 1126, 1132 and 1147, or from
		/// graphParam.nFxzq when a handler reads the current commodity from the native window.
		/// </summary>
		uint hi;

		/// <summary>
		/// 工作模式
		/// </summary>
		int nWorkType;

        /// <summary>
        /// 栏目资讯地址
        /// </summary>
        private string InfomationURL = "";

        /// <summary>
        /// 导航菜单栏目Key
        /// </summary>
        private string currentMenuKey = "";

        /// <summary>
        /// 我的自选类型 0--全市场 1--本地 默认1
        /// </summary>
        private int myOptionalType = 1;

        /// <summary>
        /// 品类Id
        /// </summary>
        public int nBlockId = -1;

        /// <summary>
        /// Holds the result of the last InfoPages lookup. Because it is a field, when no page
        /// matches the current menu key and color id, the previous URL is sent again.
        /// </summary>
        public string url = "";
        /// <summary>
        /// Caches getColorType and is refreshed before each InfoPages lookup; the default "0"
        /// matches getColorType's own fallback.
        /// </summary>
        private string colorType = "0";

        /// <summary>
        /// 程序启动时加载行情菜单标记
        /// </summary>
        private bool isLoadNativeMethod = true;
        #endregion

        #region Constructor
        /// <summary>
        /// The subscriptions are made here rather than in Loaded, so they exist before the native
        /// window does. DisposeWin32Control removes them; until then the static CommonViewModel
        /// events hold delegates that reference this control.
        /// </summary>
        public Win32Control()
        {
            InitializeComponent();
            this.TabIndex = 1;
            this.Loaded += new RoutedEventHandler(Win32Control_Loaded);

            // Skin handling dereferences ViewModel and m_Win32, which are only set by the first
            // Loaded event.
            CommonViewModel.SkinChangedEvent += new CommonViewModel.SkinChangedHandle(CommonViewModel_SkinChangedEvent);
            CommonViewModel.AreaChangedEvent += new CommonViewModel.AreaChangedHandle(CommonViewModel_AreaChangedEvent);
            // Reading ShellViewModel here requires the QuotaShellModule service and its view model
            // to be registered before this control is constructed.
            this.ShellViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ShellViewModel_PropertyChanged);
            CommonViewModel.QuotaNetStatusChangeEvent += new CommonViewModel.QuotaNetStatusChangeHandle(CommonViewModel_QuotaNetStatusChangeEvent);
            
        }

        /// <summary>
        /// Receives area changes but takes no action. It is subscribed and unsubscribed together
        /// with the other CommonViewModel events.
        /// </summary>
        private void CommonViewModel_AreaChangedEvent(Common.Models.Area area)
        {
        }
        /// <summary>
        /// 登陆后 刷新商品详情页面登陆状态
        /// </summary>
        private void ShellViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only IsLogined matters: it enables or disables the SDYJ button, whose click opens
            // FlashAlertSetup for the shown commodity. Any other property change is ignored.
            if (e.PropertyName == "IsLogined")
            {
                if (this.ShellViewModel.IsLogined)
                {

                  this.SDYJ.IsEnabled = true;
                }
                else
                {
                   this.SDYJ.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// Rebuilds the page that is showing so the native window and web pages pick up the new
        /// fonts and colors, which reach URLs through GetFontStyle. The ifs are not exclusive, but
        /// each handler called leaves CurrentView at the value that was tested, so at most one
        /// branch runs. For example, btnZHP_Click sets Colligate again and btnInfomation_Click sets
        /// Tick, which is checked last.
        /// </summary>
        private void CommonViewModel_SkinChangedEvent()
        {
            // Only the commodity-info sub-page, shown when secondBtn_KXHQ is checked, is rebuilt;
            // the plain K-line chart is not requested again.
            if (ViewModel.CurrentView == QuotaViewNames.KLine && secondBtn_KXHQ.IsChecked == true)
            {
                btnCommodityInfo_Click(null,null);
            }
            if (ViewModel.CurrentView == QuotaViewNames.Real && secondBtn_FSHQ.IsChecked == true)
            {
                btnCommodityInfo_Click(null, null);
            }
            if (ViewModel.CurrentView == QuotaViewNames.Colligate)
            {
                btnZHP_Click(null, null);
            }
            // Win32Control_Loaded is called here only to refresh ViewModel and visibility. Since
            // m_Win32 already exists, it does not run LoadControl again.
            if (ViewModel.CurrentView == QuotaViewNames.Information)
            {
                Win32Control_Loaded(null, null);
                // The Home menu shows InfomationURL directly. Other menus scan every InfoPage for
                // a matching Menukey and Colorid; the loop does not stop early, so the last match
                // in the list wins.
                if (currentMenuKey == "Home")
                    m_Win32.Switch2Information2(IntPtr.Zero, 0, InfomationURL);
                else
                {
                    colorType = getColorType();
                    if (GlobalValues.InfoPages != null)
                    {
                        foreach (InfoPage infoPage in GlobalValues.InfoPages)
                        {
                            if (infoPage.Menukey == currentMenuKey && infoPage.Colorid == colorType)
                                url = infoPage.Path;
                        }
                    }
                    m_Win32.Switch2Information2(IntPtr.Zero, 0, url);
                }
            }
            // Tick is the view btnInfomation_Click sets, so that page is rebuilt by calling the
            // same handler again.
            if (ViewModel.CurrentView == QuotaViewNames.Tick)
            {
                btnInfomation_Click(null,null);
             }
        }

        /// <summary>
        /// WPF raises Loaded again whenever the control re-enters the visual tree. Only the run
        /// that finds m_Win32 null builds the host and loads the first page; later runs refresh
        /// ViewModel and visibility.
        /// </summary>
        private void Win32Control_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel = this.DataContext as Win32ViewModel;
            this.Visibility = Visibility.Visible;
            // A null csCode means no commodity is pending, so the next view handler reads the
            // commodity the native window shows instead of an old one.
            nCommodity.csCode = null;
            if (m_Win32 == null)
            {
                // This must run before LoadControl, which does nothing while m_Win32 is null.
                InitWin32Control();
                LoadControl();
            }

        }

        //装载界面
        public void LoadControl()
        {
            // Chooses the first page for the current menu. With no InfomationURL it opens a quote
            // page (the my-optional list or the colligate chart); otherwise it opens an
            // information page. setCurrentMenuKey and setInfomationURL must be called first,
            // because both values are read here.
            if (m_Win32 != null)
            {
                // Maps the menu key to a data block id. The rest of the control treats -1 as the
                // my-optional context, for example in btnPrice_Click and in the message hook's
                // branch choices.
                nBlockId = m_Win32.FrameMenuId2DataBlockId(currentMenuKey);

                if (this.InfomationURL == "")
                {
                    gridHeader.Visibility = Visibility.Visible;
                    // The two my-optional menus share one price-table call and differ only in
                    // myOptionalType, which becomes the last argument of Switch2PriceTblChart3: 0
                    // for menuMyOptional1 and 1 for menuMyOptional2.
                    if (currentMenuKey == "menuMyOptional1")
                    {
                        myOptionalType = 0;
                        this.btnMyOptional1_Click(null, null);
                        return;
                    }
                    else if (currentMenuKey == "menuMyOptional2")
                    {
                        myOptionalType = 1;
                        this.btnMyOptional1_Click(null, null);
                        return;
                    }
                    
                    // Every other quote menu starts on the colligate page. All toolbar toggles are
                    // cleared first so that only btnZHP shows as selected.
                    ViewModel.CurrentView = QuotaViewNames.Colligate;
                    foreach (UIElement child in this.btnList.Children)
                    {

                        ToggleButton temp = child as ToggleButton;
                        temp.IsChecked = false;
                    }
                    btnZHP.IsChecked = true;
                    colorType = getColorType();
                    if (GlobalValues.InfoPages != null)
                    {
                        foreach (InfoPage infoPage in GlobalValues.InfoPages)
                        {
                            // Colligate pages are registered under the menu key plus the suffix
                            // _colligate. For example, key menuX looks for Menukey menuX_colligate
                            // with the current color id.
                            if (infoPage.Menukey == currentMenuKey + "_colligate" && infoPage.Colorid == colorType)
                                url = infoPage.Path;
                        }
                    }
                    // IntPtr.Zero is passed where btnZHP_Click passes a commodity pointer, because
                    // no commodity is chosen at load time.
                    m_Win32.Switch2ColligateChart2(nBlockId, IntPtr.Zero, url);
                }
                else
                {
                    // Information pages hide the quote header toolbar and set CurrentView to
                    // Information, which the skin handler later checks.
                    gridHeader.Visibility = Visibility.Hidden;
                    ViewModel.CurrentView = QuotaViewNames.Information;
                    if (currentMenuKey == "Home")
                        m_Win32.Switch2Information2(IntPtr.Zero, 0, InfomationURL);
                    else
                    {
                        colorType = getColorType();
                        if (GlobalValues.InfoPages != null)
                        {
                            foreach (InfoPage infoPage in GlobalValues.InfoPages)
                            {
                                if (infoPage.Menukey == currentMenuKey && infoPage.Colorid == colorType)
                                    url = infoPage.Path;
                            }
                        }
                        m_Win32.Switch2Information2(IntPtr.Zero, 0, url);
                    }
                }
            }
        }
        

        /// <summary>
        /// 初始化行情Win32
        /// </summary>
        private void InitWin32Control()
        {
            // The quote menu XML is handed to the native side before the host window is created.
            NativeMethods.FrameMenuChanged(MenuHelper.GetQuotaMenuXml());
            
            this.m_Win32 = new Win32Host();
            // The native window goes into column 1 of gridContent.
            Grid.SetColumn(this.m_Win32, 1);
            this.gridContent.Children.Add(this.m_Win32);
            // MessageHook is attached before Switch2NullWindow and DispatchMessageToFrame, so any
            // message the native frame sends during those calls already reaches
            // m_Win32_MessageHook.
            this.m_Win32.MessageHook += new HwndSourceHook(m_Win32_MessageHook);
            NativeMethods.Switch2NullWindow(this.m_Win32.Handle);

            NativeMethods.DispatchMessageToFrame();
        }

        /// <summary>
        /// 销毁行情
        /// </summary>
        public void DisposeWin32Control()
        {
            if (m_Win32 != null)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method. The CommonViewModel events are only unsubscribed while
                // m_Win32 is set, that is, after the control has loaded.
                m_Win32.MessageHook -= new HwndSourceHook(m_Win32_MessageHook);
                CommonViewModel.SkinChangedEvent -= new CommonViewModel.SkinChangedHandle(CommonViewModel_SkinChangedEvent);
                CommonViewModel.AreaChangedEvent -= new CommonViewModel.AreaChangedHandle(CommonViewModel_AreaChangedEvent);

                CommonViewModel.QuotaNetStatusChangeEvent -= new CommonViewModel.QuotaNetStatusChangeHandle(CommonViewModel_QuotaNetStatusChangeEvent);
                // After this, a later Loaded event finds m_Win32 null and runs InitWin32Control
                // and LoadControl again.
                m_Win32 = null;
            }
            // The ShellViewModel handler is removed whether or not the control ever loaded;
            // removing it a second time has no effect.
            if (this.ShellViewModel != null)
            {
                this.ShellViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ShellViewModel_PropertyChanged);
            }
        }
		#endregion

		#region Event
		/// <summary>
		/// 消息钩子
		/// </summary>
		public IntPtr m_Win32_MessageHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// Only messages from the host's current native child window are decoded. Each if
			// compares msg with a different literal, so at most one branch runs per call. The
			// handled flag is never set.
			if (hwnd == m_Win32.CurrentWnd)
			{
				//查看走势图
				if (msg == 1125) 
				{
					//打开行情详细界面
					if (nBlockId != -1 && lParam.ToInt32() != 0)
					{
						// The commodity is read from lParam only in a product context (nBlockId !=
						// -1) with a non-zero lParam. In the my-optional branch below,
						// btnMyOptional2_Click uses the pending commodity or the one the window
						// shows.
						nCommodity =(UI_CommodityIdent)Marshal.PtrToStructure(lParam,typeof(UI_CommodityIdent));
						int targetBlockid = m_Win32.GetCommodityBlockId(nCommodity);
						// When the commodity belongs to another data block, the shell first
						// switches to that block's menu. A block id of 0, or the current one,
						// leaves the menu as it is.
						if (targetBlockid !=0 && targetBlockid != nBlockId)
						{
							// The native call writes the menu key into this buffer of 50
							// characters, which is then passed to OpenPoductMenuPage.
							StringBuilder menuCode = new StringBuilder(50);
							m_Win32.DataBlockId2FrameMenuId(targetBlockid, menuCode);

							ShellViewModel.OpenPoductMenuPage(menuCode.ToString(),false);
							// nBlockId is updated after the menu switch so that the view handler
							// chosen below draws in the commodity's block.
							nBlockId = targetBlockid;//切换菜单 更新BlockId
						}
					}
					// wParam 1 asks for the commodity-info page. With lParam 0 it goes through
					// forwardToProInfo(3), which adds TipsFlag=true to the URL; otherwise the same
					// page opens without that flag via secondBtn_FSHQ_Click. Any other wParam
					// opens the real-time chart, in product or my-optional form depending on
					// nBlockId.
					if ((int)wParam == 1)
					{
						if((int)lParam == 0)
						{
							forwardToProInfo(3);
							
						}else
						{
							this.secondBtn_FSHQ_Click(null, null);
						}
					}
					else if (nBlockId != -1)
					{
						btnReal_Click(null,null);
					}
					else
						btnMyOptional2_Click(null, null);
				}
				//K线
				if (msg == 1126)
				{
					//打开行情详细界面
					if (nBlockId != -1)
					{
						// Unlike in 1125, the commodity and the high word are read whenever
						// nBlockId is not -1, without checking lParam.
						nCommodity =(UI_CommodityIdent)Marshal.PtrToStructure(lParam,typeof(UI_CommodityIdent));
						// The high word is kept in hi and later passed as the last argument of
						// Switch2HisChart by btnKLine_Click.
						hi = NativeMethods.GetHiword((int)wParam);
                        int targetBlockid = m_Win32.GetCommodityBlockId(nCommodity);
						if (targetBlockid !=0 && targetBlockid != nBlockId)
						{
							StringBuilder menuCode = new StringBuilder(50);
							m_Win32.DataBlockId2FrameMenuId(targetBlockid, menuCode);

							ShellViewModel.OpenPoductMenuPage(menuCode.ToString(),false);
							nBlockId = targetBlockid;//切换菜单 更新BlockId
						}
					}
					
					// A low word of 1 opens the commodity-info page from the K-line tab; otherwise
					// the K-line chart opens, in product or my-optional form.
					if (NativeMethods.GetLoword((int)wParam) == 1)
					{
						secondBtn_KXHQ_Click(null, null);//forward to commodity infomation.
					}
					else if (nBlockId != -1)
					{
						btnKLine_Click(null,null);
					}
					else
						btnMyOptional3_Click(null, null);
				}
				
				//请求多图
				if (msg == 1132)
				{
					// The commodity, lo and hi decoded here are kept while the commodity has a
					// csCode, so btnMulti_Click and btnMulti_Click1 skip their fallback that would
					// reset them to window values.
					nCommodity =(UI_CommodityIdent)Marshal.PtrToStructure(lParam,typeof(UI_CommodityIdent));
					lo = NativeMethods.GetLoword((int)wParam);
					hi = NativeMethods.GetHiword((int)wParam);
					// Casting hi to short reads its low 16 bits as signed. So hi = 0x8005, with
					// bit 15 set, is negative and selects work type 100, while 0x0005 selects 0.
					if ((short)hi >= 0)
					{
						nWorkType = 0;
					}
					else
					{
						nWorkType = 100;
					}
					// nBlockId selects the product multi view (Multi) or the my-optional one
					// (MyMulti).
					if (nBlockId != -1)
					{
						btnMulti_Click(null,null);
					}
					else
						btnMulti_Click1(null, null);
				}
				//请求历史实时图
				if (msg == 1135)//msgQuot_LSPRICE
				{
					// Opens a historical real-time chart popup for the commodity and leaves the
					// toolbar and CurrentView unchanged. csCode is cleared right after so later
					// handlers do not reuse this commodity.
					nCommodity =(UI_CommodityIdent)Marshal.PtrToStructure(lParam,typeof(UI_CommodityIdent));
					var type = (int)wParam;
					m_Win32.PopupHisRealChart(nCommodity, type);
					nCommodity.csCode = null;
				}
                //行情菜单加载完毕之后加载第一个菜单划价报价表
                if (msg == 1127)
                {
                    // wParam carries the data block id of the first menu. It is stored before the
                    // lookup, and -1 selects true as the second OpenPoductMenuPage argument.
                    this.nBlockId = (int)wParam;
                    StringBuilder menuCode = new StringBuilder(50);
                    this.m_Win32.DataBlockId2FrameMenuId(nBlockId, menuCode);

                    if (nBlockId == -1)
                    {
                        ShellViewModel.OpenPoductMenuPage(menuCode.ToString(), true);
                    }
                    else
                    {
                        ShellViewModel.OpenPoductMenuPage(menuCode.ToString(), false);
                    }
                    //报价表
                    this.btnPrice_Click(null, null);
                }
				//请求载入初始行情页面
				if (msg == 1136)
				{
					// Uses the same handler as the information toolbar button, which reads the
					// commodity and block from the native window.
					this.btnInfomation_Click(null, null);
				}
				//快速交易打开划价
				if (msg == 1130)
				{
					//surge品种编码替换第二个域，发送报价表打开行情下单浮动窗口消息
					nCommodity =(UI_CommodityIdent)Marshal.PtrToStructure(lParam,typeof(UI_CommodityIdent));
					//products
					int market = nCommodity.wMarket;
					//float 点差
					int bpoint = (int)wParam;
					// wParam is the spread in units of 1/10000. For example, 25 becomes 25 / 10^4
					// = 0.0025, formatted with the current culture. A value of 0 leaves
					// trade_point empty.
					string trade_point = "";
					if (bpoint != 0)
					{
						trade_point = (bpoint / Math.Pow(10,4)).ToString();
					}

					string menuCode = string.Empty;
					int commodityBlockId = 0;

					// The two gold markets map to fixed trade menu keys. Any other market is
					// resolved to a menu key through the commodity's data block id.
					if (market == DefaultValues.RealGoldMarket)
					{
						menuCode = "menuRealGoldTrade";
					}
					else if(market == DefaultValues.FutureGoldMarket)
					{
						menuCode = "menuFuturesGoldTrade";
					}
					else
					{
						commodityBlockId = NativeMethods.GetCommodityBlockId(ref nCommodity);
						StringBuilder commodityMenuCode = new StringBuilder(50);
						NativeMethods.DataBlockId2FrameMenuId(commodityBlockId, commodityMenuCode);
						menuCode = commodityMenuCode.ToString();
					}
					//loading the quick trader page.
					QuotaShellWindowInstance.ShowLoading(true);
                    // The third argument is false here and true in the 1131 branch; otherwise the
                    // two messages are handled the same way.
                    ShellViewModel.PageHandler_QuickTrade(menuCode, nCommodity.csCode, false, trade_point);
                    nCommodity.csCode = null;
				}
				//快速交易打开划价
				if (msg == 1131)
				{
					//surge品种编码替换第二个域，发送报价表打开行情下单浮动窗口消息
					nCommodity =(UI_CommodityIdent)Marshal.PtrToStructure(lParam,typeof(UI_CommodityIdent));
					//products
					int market = nCommodity.wMarket;
					//float 点差
					int bpoint = (int)wParam;
					string trade_point = "";
					if (bpoint != 0)
					{
						trade_point = (bpoint / Math.Pow(10,4)).ToString();
					}

					string menuCode = string.Empty;
					int commodityBlockId = 0;

					if (market == DefaultValues.RealGoldMarket)
					{
						menuCode = "menuRealGoldTrade";
					}
					else if(market == DefaultValues.FutureGoldMarket)
					{
						menuCode = "menuFuturesGoldTrade";
					}
					else
					{
						commodityBlockId = NativeMethods.GetCommodityBlockId(ref nCommodity);
						StringBuilder commodityMenuCode = new StringBuilder(50);
						NativeMethods.DataBlockId2FrameMenuId(commodityBlockId, commodityMenuCode);
						menuCode = commodityMenuCode.ToString();
					}
					//loading the quick trader page.
					QuotaShellWindowInstance.ShowLoading(true);
					// This differs from message 1130 only in passing true as the third argument of
					// PageHandler_QuickTrade.
					ShellViewModel.PageHandler_QuickTrade(menuCode, nCommodity.csCode, true, trade_point);
                    nCommodity.csCode = null;
				}
				//登录或打开交易
				if (msg == 1137)
				{
					// wParam 1 shows the login dialog when the shell view model is available; any
					// other value opens the trade menu page directly.
					if (1 == (int)wParam)
					{
                        if (ShellViewModel != null)
						{
                            ShellViewModel.ShowLogin(true, 1, string.Empty, string.Empty, true, string.Empty);
						}
					}
					else
					{
						ShellViewModel.OpenSystemMenuPage("menuTrade");
					}
				}
				//打开快速交易
				if (msg == 1138)
				{
					nCommodity =(UI_CommodityIdent)Marshal.PtrToStructure(lParam,typeof(UI_CommodityIdent));
					//products
					int market = nCommodity.wMarket;
					string menuCode = string.Empty;
					int commodityBlockId = 0;

					if (market == DefaultValues.RealGoldMarket)
					{
						menuCode = "menuRealGoldTrade";
					}
					else if(market == DefaultValues.FutureGoldMarket)
					{
						menuCode = "menuFuturesGoldTrade";
					}
					else
					{
						commodityBlockId = NativeMethods.GetCommodityBlockId(ref nCommodity);
						StringBuilder commodityMenuCode = new StringBuilder(50);
						NativeMethods.DataBlockId2FrameMenuId(commodityBlockId, commodityMenuCode);
						menuCode = commodityMenuCode.ToString();
					}
					// A wTradeType of 2 passes false as the third PageHandler_QuickTrade argument,
					// and every other value passes true. No spread is sent for this message.
					bool bBuy = true;
					if (nCommodity.wTradeType == 2)
					{//限价价格
						bBuy = false;
					}
					else
					{
						bBuy = true;
					}
					//loading the quick trader page.
					QuotaShellWindowInstance.ShowLoading(true);
                    ShellViewModel.PageHandler_QuickTrade(menuCode, nCommodity.csCode, bBuy, string.Empty);
                    nCommodity.csCode = null;
				}

				//打开指定商品页面
				if (msg == 1134)
				{
					// The commodity and page type come from the native window's graph parameters,
					// not from lParam. The commodity's block id becomes nBlockId and its menu key
					// becomes currentMenuKey, so later InfoPages lookups use the new menu.
					UI_GraphParam graphParam = new UI_GraphParam();
					m_Win32.GetGraphParam(ref graphParam);
					nCommodity = graphParam.commodity;
					int nType =  graphParam.nType;
					nBlockId = NativeMethods.GetCommodityBlockId(ref nCommodity);
					StringBuilder menuCode = new StringBuilder(50);
					NativeMethods.DataBlockId2FrameMenuId(nBlockId, menuCode);
					ShellViewModel.OpenPoductMenuPage(menuCode.ToString(), false);
                    currentMenuKey = menuCode.ToString();
                    // While isLoadNativeMethod is false, the view handlers below set toggles and
                    // CurrentView but skip their Switch2 calls; the flag is restored afterwards. A
                    // handler that finds a null csCode reads the graph parameters again, which
                    // also overwrites nBlockId.
                    isLoadNativeMethod = false;
                    if (nType == 0)
                    {
                        this.btnZHP_Click(null, null);
                    }
                    else if (nType == 1)
                    {
                        this.btnPrice_Click(null, null);
                    }
                    else if (nType == 2)
                    {
                        this.btnReal_Click(null, null);
                    }
                    else if (nType == 3)
                    {
                        this.btnKLine_Click(null, null);
                    }
                    else if (nType == 4)
                    {
                        // nType 4 opens the multi view only when a commodity code is present; with
                        // a null or empty csCode it falls back to the colligate page. An nType
                        // outside 0 to 5 opens nothing.
                        if (string.IsNullOrEmpty(nCommodity.csCode))
                            this.btnZHP_Click(null, null);
                        else
                            this.btnMulti_Click(null, null);
                    }
                    else if (nType == 5)
                    {
                        this.btnInfomation_Click(null, null);
                    }
					isLoadNativeMethod = true;
                    nCommodity.csCode = null;
				}


				//快捷键
				if (msg == 1139)
				{
					// wParam is compared with Windows virtual-key codes. Keyboard.Modifiers must
					// equal the single modifier exactly, so Ctrl+Shift+J is not treated as Ctrl+J.
					if ((int)wParam == 117)//F6
					{
                        // The shell window is told to open my-optional first; then this control
                        // shows its my-optional price table.
                        QuotaShellWindowInstance.OpenMyOptional();
						this.btnMyOptional1_Click(null, null);
					}
					if ((int)wParam == 123)//F12
					{
						QuotaShellWindowInstance.MenuTrade();
					}
					if ((int)wParam == 81 && Keyboard.Modifiers == ModifierKeys.Alt)//Alt+Q
					{
						QuotaShellWindowInstance.Quit();
					}
                    if ((int)wParam == 74 && Keyboard.Modifiers == ModifierKeys.Control)//Ctrl+J
					{
						QuotaShellWindowInstance.OpenCalculator();
					}
                    if ((int)wParam == 77 && Keyboard.Modifiers == ModifierKeys.Control)//Ctrl+M
					{
						QuotaShellWindowInstance.OpenCPDZ();
					}
                    if ((int)wParam == 120)//F9
					{
						QuotaShellWindowInstance.MenuInformation();
					}
				}
				if (msg == 1140)
				{
					//画线工具可用状态
					if ((int)wParam > 0)
					{
						// Any positive wParam disables the line-drawing button, and 0 or a
						// negative value enables it.
						this.HXGJ.IsEnabled = false;
					}
					else
					{
						this.HXGJ.IsEnabled = true;
					}
				}
				//锁屏
				if (msg == 1141)
				{
					// lParam 0 locks the screen and 1 broadcasts an over-time notice, both with
					// the argument 5. Other values do nothing.
					if ((int)lParam == 0)
					{
						CommonViewModel.LockScreenBroadcast(true, 5);
					}
					else if ((int)lParam == 1)
					{
						CommonViewModel.OverTimeBroadcast(5);
					}
				}
				//菜单快捷键
				if (msg == 1142)
				{
					// Menu command codes 3 to 6 reach the same shell window calls as the 1139
					// shortcuts Alt+Q, Ctrl+J, Ctrl+M and F9. Other codes are ignored.
					if ((int)wParam == 3)
					{
						QuotaShellWindowInstance.Quit();
					}
					if ((int)wParam == 4)
					{
						QuotaShellWindowInstance.OpenCalculator();
					}
					if ((int)wParam == 5)
					{
						QuotaShellWindowInstance.OpenCPDZ();
					}
					if ((int)wParam == 6)
					{
						QuotaShellWindowInstance.MenuInformation();
					}
				}
                //测量开关
                if (msg == 1143)
                {
                    // A positive wParam disables the measure toggle; otherwise it is enabled.
                    if ((int)wParam > 0)
                    {
                        this.CLKX.IsEnabled = false;
                    }
                    else
                    {
                        this.CLKX.IsEnabled = true;
                    }
                }
				//行情网络状态通知
				if (msg == 1144)
				{
					// A disconnect is ignored while QuotaNetStatus is 4. Otherwise the status
					// becomes 0 and the error code from lParam is broadcast as a decimal string.
					if ((int)wParam == 0)//断线状态
					{
						if (GlobalValues.QuotaNetStatus != 4)
						{
							GlobalValues.QuotaNetStatus = 0;
                            string errorMessage = string.Empty;
                            // The explicit IntPtr-to-int conversion throws OverflowException when
                            // a 64-bit lParam does not fit in an int. The catch then leaves the
                            // message empty.
                            try
                            {
                                int errorCode = (int)lParam;
                                errorMessage = errorCode.ToString();
                            }
                            catch { }

                            // The handler this control registers for QuotaNetStatusChangeEvent
                            // reads an empty string as a successful connection.
                            CommonViewModel.QuotaNetStatusChangeBroadcast(errorMessage);
						}
					}
					else if ((int)wParam == 1)//连接等待状态
					{
						GlobalValues.QuotaNetStatus = 1;
						// The waiting state (1) and read-only state (3) broadcast an empty string,
						// the same value the handler registered here reads as success.
						CommonViewModel.QuotaNetStatusChangeBroadcast(string.Empty);
					}
					else if ((int)wParam == 2)//连接失败
					{
						GlobalValues.QuotaNetStatus = 2;
                        string message = string.Empty;
                        try
                        {
                            message = ((int)lParam).ToString();
                        }
                        catch { }

                        CommonViewModel.QuotaNetStatusChangeBroadcast(message);
					}
					else if ((int)wParam == 3)//只读模式
					{
						GlobalValues.QuotaNetStatus = 3;
						CommonViewModel.QuotaNetStatusChangeBroadcast(string.Empty);
					}
				}

				//切换到默认行情展示
				if (msg == 1145)
				{
					// Returns to the colligate page, the same page LoadControl opens for an
					// ordinary quote menu.
					btnZHP_Click(null,null);
				}

				//in my optional module, forward trade.
				if (msg == 1146)
				{
					// In the my-optional module, the commodity from lParam opens either its
					// commodity-info page (wParam 1) or its real-time chart.
					nCommodity =(UI_CommodityIdent)Marshal.PtrToStructure(lParam,typeof(UI_CommodityIdent));
					if ((int)wParam == 1)
					{
						this.secondBtn_FSHQ_Optional_Click(null, null);
					}
					else
					{
						this.btnMyOptional2_Click(null, null);
                        
					}
				}
				if (msg == 1147)
				{
					nCommodity =(UI_CommodityIdent)Marshal.PtrToStructure(lParam,typeof(UI_CommodityIdent));
					// The high word goes to hi, which btnMyOptional3_Click passes to
					// Switch2ZxgHisChart. A low word of 1 opens the commodity-info page instead.
					hi = NativeMethods.GetHiword((int)wParam);
					if (NativeMethods.GetLoword((int)wParam) == 1)
					{
						this.secondBtn_KXHQ_Optional_Click(null, null);
					}
					else
					{
						this.btnMyOptional3_Click(null, null);
					}
				}
			}

			// Every message, decoded or not, gets default window processing, and that result is
			// returned.
			return NativeMethods.DefWindowProc(hwnd, msg, wParam, lParam);

		}

		/// <summary>
		/// K线图
		/// </summary>
		private void btnKLine_Click(object sender, RoutedEventArgs e)
		{

			// Each child of btnList must be a ToggleButton, because the 'as' cast gives null for
			// any other element. The same loop appears in most view handlers.
			foreach (UIElement child in this.btnList.Children)
			{
				ToggleButton temp = child as ToggleButton;
				temp.IsChecked = false;
			}
			ViewModel.CurrentView = QuotaViewNames.KLine;
			btnKLine.IsChecked = true;
			firstBtn_KXHQ.IsChecked = true;
			secondBtn_KXHQ.IsChecked = false;
            // When the user is not logged in, the SDYJ button's tooltip asks them to log in first;
            // when logged in, the tooltip is cleared.
            if (ShellViewModel.IsLogined)
            {
                gridSDYJ.ToolTip = null;
            }
            else 
            {
                gridSDYJ.ToolTip = "登录后可使用此功能";
            }
			this.HeaderRightBtnList.Visibility = Visibility.Visible;
			{
				// A null csCode means the hook passed no commodity, so the commodity, period (hi)
				// and block id come from the window's graph parameters. When a commodity was
				// passed, the hi and nBlockId the hook set are used instead.
				if (this.nCommodity.csCode == null)
				//若无商品，则从窗口获取当前商品
				{
					UI_GraphParam graphParam = new UI_GraphParam();
					m_Win32.GetGraphParam(ref graphParam);
                    nCommodity = graphParam.commodity;
                    hi = (uint)graphParam.nFxzq;
                    nBlockId = graphParam.nBlockId;
				}
                // isLoadNativeMethod is false only while message 1134 is being handled.
                if (isLoadNativeMethod)
                {
                    m_Win32.Switch2HisChart(nCommodity, nBlockId, (int)hi);
                }
                // Clearing csCode after use makes the next handler fall back to the window's
                // commodity.
                nCommodity.csCode = null;
			}
		}

		/// <summary>
		/// 实时图
		/// </summary>
		private void btnReal_Click(object sender, RoutedEventArgs e)
		{
			foreach (UIElement child in this.btnList.Children)
			{
				ToggleButton temp = child as ToggleButton;
				temp.IsChecked = false;
			}
			ViewModel.CurrentView = QuotaViewNames.Real;
			btnReal.IsChecked = true;
			firstBtn_FSHQ.IsChecked = true;
			secondBtn_FSHQ.IsChecked = false;
            if (ShellViewModel.IsLogined)
            {
                gridSDYJ.ToolTip = null;
            }
            else
            {
                gridSDYJ.ToolTip = "登录后可使用此功能";
            }
			this.HeaderRightBtnList.Visibility = Visibility.Visible;
			{
				// Uses the same fallback as the K-line handler but without a period, since
				// Switch2RealChart takes only the commodity and block id.
				if (this.nCommodity.csCode == null)
				//若无商品，则从窗口获取当前商品
				{
					UI_GraphParam graphParam = new UI_GraphParam();
					m_Win32.GetGraphParam(ref graphParam);
                    nCommodity = graphParam.commodity;
                    nBlockId = graphParam.nBlockId;
				}
                if (isLoadNativeMethod)
                {
                    m_Win32.Switch2RealChart(nCommodity, nBlockId);
                }
                nCommodity.csCode = null;
			}
		}

		/// <summary>
		/// 报价表
		/// </summary>
		private void btnPrice_Click(object sender, RoutedEventArgs e)
		{
			foreach (UIElement child in this.btnList.Children)
			{
				ToggleButton temp = child as ToggleButton;
				temp.IsChecked = false;
			}
			// A block id of -1 means there is no product block, so the table is shown as the
			// my-optional view with btnMyOptional1 also checked.
			if (nBlockId == -1)
			{
				ViewModel.CurrentView = QuotaViewNames.MyOptional;
				btnMyOptional1.IsChecked = true;
			}
			else
			{
				ViewModel.CurrentView = QuotaViewNames.SSHQ;
			}
			btnPrice.IsChecked = true;
			firstBtn_SSHQ.IsChecked = true;
			secondBtn_SSHQ.IsChecked = false;
			{
				// wType 0 is the left price-table tab; secondBtn_SSHQ_Click passes 1 for the right
				// tab.
				int wType = 0;
				if (this.nCommodity.csCode == null)
				//若无商品，则从窗口获取当前商品
				{
					UI_GraphParam graphParam = new UI_GraphParam();
					m_Win32.GetGraphParam(ref graphParam);
                    nCommodity = graphParam.commodity;
                    nBlockId = graphParam.nBlockId;
				}
				{
					// The commodity is copied into unmanaged memory because Switch2PriceTblChart3
					// takes a pointer. The pointer is built even when isLoadNativeMethod skips the
					// call.
					IntPtr lp = Marshal.AllocHGlobal(Marshal.SizeOf(nCommodity));  //微软C#编译器优化原因，需要释放内存空间
					Marshal.StructureToPtr(nCommodity, lp, false);
                    if (isLoadNativeMethod)
                    {
                        m_Win32.Switch2PriceTblChart3(nBlockId, lp, wType, 0);
                    }
                    nCommodity.csCode = null;
				}

			}
		}

		/// <summary>
		/// 多图
		/// </summary>
		private void btnMulti_Click(object sender, RoutedEventArgs e)
		{

			foreach (UIElement child in this.btnList.Children)
			{
				ToggleButton temp = child as ToggleButton;
				temp.IsChecked = false;
			}
			ViewModel.CurrentView = QuotaViewNames.Multi;
			btnMulti.IsChecked = true;
			{

				// With no pending commodity, the multi view opens with lo = 4, work type 0 and the
				// window's period. After message 1132, the values it decoded are kept.
				if (this.nCommodity.csCode == null) 
				//若无商品，则从窗口获取当前商品
				{
					UI_GraphParam graphParam = new UI_GraphParam();
					m_Win32.GetGraphParam(ref graphParam);
                    nCommodity = graphParam.commodity;
                    hi = (uint)graphParam.nFxzq;
                    lo = 4;
                    nWorkType = 0;
                    nBlockId = graphParam.nBlockId;
				}
                if (isLoadNativeMethod)
                {
                    m_Win32.Switch2MultiWindows((int)lo, nWorkType, nCommodity, nBlockId, (int)hi);
                }
                nCommodity.csCode = null;
			}
		}
        /// <summary>
        /// Follows the same steps as btnMulti_Click but sets the MyMulti view and checks
        /// btnMulti11. The message hook calls it when nBlockId is -1.
        /// </summary>
        private void btnMulti_Click1(object sender, RoutedEventArgs e)
        {

            foreach (UIElement child in this.btnList.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            ViewModel.CurrentView = QuotaViewNames.MyMulti;
            this.btnMulti11.IsChecked = true;
            {

                if (this.nCommodity.csCode == null)
                //若无商品，则从窗口获取当前商品
                {
                    UI_GraphParam graphParam = new UI_GraphParam();
                    m_Win32.GetGraphParam(ref graphParam);
                    nCommodity = graphParam.commodity;
                    hi = (uint)graphParam.nFxzq;
                    lo = 4;
                    nWorkType = 0;
                    nBlockId = graphParam.nBlockId;
                }
                if (isLoadNativeMethod)
                {
                    m_Win32.Switch2MultiWindows((int)lo, nWorkType, nCommodity, nBlockId, (int)hi);
                }
                nCommodity.csCode = null;
            }
        }
        private void btnInfomation_Click(object sender, RoutedEventArgs e)
        {
            foreach (UIElement child in this.btnList.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            ViewModel.CurrentView = QuotaViewNames.Tick;
            btnInfomation.IsChecked = true;
            {
                // Unlike the other view handlers, this one always reads the commodity and block id
                // from the native window, so a commodity set by the hook is replaced. Its
                // InfoPages lookup uses currentMenuKey without a suffix.
                UI_GraphParam graphParam = new UI_GraphParam();
                m_Win32.GetGraphParam(ref graphParam);
                nBlockId = graphParam.nBlockId;

                nCommodity = graphParam.commodity;
                IntPtr lp = Marshal.AllocHGlobal(Marshal.SizeOf(nCommodity));  //微软C#编译器优化原因，需要释放内存空间
                Marshal.StructureToPtr(nCommodity, lp, false);
                colorType = getColorType();
                if (GlobalValues.InfoPages != null)
                {
                    foreach (InfoPage infoPage in GlobalValues.InfoPages)
                    {
                        if (infoPage.Menukey == currentMenuKey && infoPage.Colorid == colorType)
                            url = infoPage.Path;
                    }
                }
                if (isLoadNativeMethod)
                {
                    m_Win32.Switch2Information2(lp, nBlockId, url);
                }
                nCommodity.csCode = null;
            }
        }

        /// <summary>
        /// A non-empty URL makes LoadControl open an information page instead of a quote page.
        /// </summary>
        public void setInfomationURL(string url)
        {
            InfomationURL = url;
        }

        /// <summary>
        /// The key drives LoadControl's block id and the _colligate and information lookups.
        /// Message 1134 overwrites it.
        /// </summary>
        public void setCurrentMenuKey(string key)
        {
            currentMenuKey = key;
        }

        /// <summary>
        /// Builds the product-info URL and opens it in the native window for the pending or shown
        /// commodity. toCommodityInfo repeats these steps, adding TipsFlag for page 3 and skipping
        /// the wMarket check outside the my-optional views.
        /// </summary>
        private void btnCommodityInfo_Click(object sender, RoutedEventArgs e)
        {
            StringBuilder fontStyle = new StringBuilder(100);//字体样式
            m_Win32.GetFontStyle(fontStyle);
            string styles = fontStyle.ToString();
            // GetFontStyle gives '|'-separated pieces, and the first four are read by position.
            // Each is used only if it contains its expected name, and its value starts after the
            // name plus one character. fontColor has 9 letters, so a 15-character piece starting
            // with it yields Substring(10, 5), its last five characters.
            string[] styleArray = styles.Split('|');
            string fontColor = string.Empty, fontBgColor = string.Empty,
                fontHeigh = string.Empty, fontOnClickedColor = string.Empty;
            if (this.nCommodity.csCode == null) 
            {
                UI_GraphParam uINF = new UI_GraphParam();
                m_Win32.GetGraphParam(ref uINF);
                nCommodity = uINF.commodity;
            }
            
            // With fewer than four pieces, no font values are added to the URL.
            if (styleArray.Length >= 4)
            {
                if (styleArray[0].IndexOf("fontColor") != -1)
                    fontColor = styleArray[0].Substring(10, styleArray[0].Length - 10);
                if (styleArray[1].IndexOf("fontBgColor") != -1)
                    fontBgColor = styleArray[1].Substring(12, styleArray[1].Length - 12);
                if (styleArray[2].IndexOf("fontHeigh") != -1)
                    fontHeigh = styleArray[2].Substring(10, styleArray[2].Length - 10);
                if (styleArray[3].IndexOf("fontOnClickedColor") != -1)
                    fontOnClickedColor = styleArray[3].Substring(19, styleArray[3].Length - 19);
            }
            string commodityInfoURL = "";
            string firstMenuName = ShellViewModel.m_CurrentFirstMenuItem.Title;
            string secondMenuName = ShellViewModel.m_CurrentSecondMenuItem.Title;
            string menuKey = ShellViewModel.m_CurrentSecondMenuItem.Key;
            UI_GraphParam info;
            info = new UI_GraphParam();
            // A second graph-parameter read supplies the market for the market code, separate from
            // nCommodity, which may be a commodity the hook passed in.
            m_Win32.GetGraphParam(ref info);
            UI_CommodityIdent nComm = info.commodity;
            string marketCode = "";
            int commodityMarket = nComm.wMarket;
            // Only the two gold markets get a code (G3 or G4); any other market leaves it empty.
            if (commodityMarket == DefaultValues.RealGoldMarket)
            {
                marketCode = "G3";
            }
            else if (commodityMarket == DefaultValues.FutureGoldMarket)
            {
                marketCode = "G4";
            }
            // MarketType is the current block id; in the my-optional context (-1) it is the
            // commodity's own block.
            int marketType = this.nBlockId;
            if (marketType == -1)
            {
                marketType = m_Win32.GetCommodityBlockId(this.nCommodity);
            }
            // For example, titles A and B with block 3 and key k append
            // ?produceName=A-B&MarketType=3&menuKey=k to the server root and path.
            commodityInfoURL = DefaultValues.ServerRoot + DefaultValues.productInfoPath + "?produceName="
                        + firstMenuName + "-" + secondMenuName + "&MarketType=" + marketType + "&menuKey=" + menuKey;
            // MarketCode is added only for block 9, whether it came from nBlockId or from the
            // commodity's block, and it can be empty for markets that are not gold.
            if (this.nBlockId == 9 || marketType == 9)
            {
                commodityInfoURL += "&MarketCode=" + marketCode;
            }
            if (!string.IsNullOrEmpty(fontColor))
                commodityInfoURL += "&fontColor=" + fontColor;
            if (!string.IsNullOrEmpty(fontBgColor))
                commodityInfoURL += "&groundColor=" + fontBgColor;
            if (!string.IsNullOrEmpty(fontHeigh))
                commodityInfoURL += "&fontSize=" + fontHeigh;
            if (!string.IsNullOrEmpty(fontOnClickedColor))
                commodityInfoURL += "&fontOnClickedColor=" + fontOnClickedColor;
            // In the my-optional views the block id passed is -1. In both branches, a commodity
            // with wMarket 0 opens nothing.
            if (ViewModel.CurrentView == QuotaViewNames.MyRealOptional || ViewModel.CurrentView == QuotaViewNames.MyKLineOptional)
            {
                if (nCommodity.wMarket != 0)
                {

                    m_Win32.Switch2CommodityInfo3(nCommodity, -1, commodityInfoURL);
                }
            }
            else
            {
                if (nCommodity.wMarket != 0)
                {
                    m_Win32.Switch2CommodityInfo3(nCommodity, this.nBlockId, commodityInfoURL);
                }
            }
        }

        /// <summary>
        /// 综合页
        /// </summary>
        private void btnZHP_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CurrentView = QuotaViewNames.Colligate;
            foreach (UIElement child in this.btnList.Children)
            {

                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            btnZHP.IsChecked = true;
            {
                // Falls back to the window's commodity only when none is pending, but keeps
                // nBlockId as it is, unlike the other chart handlers.
                if (this.nCommodity.csCode == null) 
                {
                    UI_GraphParam graphParam = new UI_GraphParam();
                    m_Win32.GetGraphParam(ref graphParam);
                    nCommodity = graphParam.commodity;
                }
                // This pointer is freed right after the switch call, so the native side must be
                // done with it once Switch2ColligateChart2 returns.
                IntPtr lp = Marshal.AllocHGlobal(Marshal.SizeOf(this.nCommodity));  //微软C#编译器优化原因，需要释放内存空间
                Marshal.StructureToPtr(this.nCommodity, lp, false);
                colorType = getColorType();
                if (GlobalValues.InfoPages != null)
                {
                    foreach (InfoPage infoPage in GlobalValues.InfoPages)
                    {
                        if (infoPage.Menukey == currentMenuKey + "_colligate" && infoPage.Colorid == colorType)
                            url = infoPage.Path;
                    }
                }
                if (isLoadNativeMethod)
                {
                    m_Win32.Switch2ColligateChart2(nBlockId, lp, url);
                }
                Marshal.FreeHGlobal(lp);
                nCommodity.csCode = null;
            }
        }

        /// <summary>
        /// 转到商品详情界面(指定二级导航)
        /// </summary>
        /// <param name="pageIndex">导航页索引号</param>
        public void forwardToProInfo(int pageIndex)
        {
            // Sets the toolbar to the real-time tab with its right sub-tab selected and hides the
            // header's right buttons before the info page is built. pageIndex 3 is the only value
            // that changes the URL.
            foreach (UIElement child in this.FSHQ.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }

            foreach (UIElement child in this.btnList.Children)
            {

                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            ViewModel.CurrentView = QuotaViewNames.Real;
            btnReal.IsChecked = true;
            secondBtn_FSHQ.IsChecked = true;
            this.HeaderRightBtnList.Visibility = Visibility.Hidden;
            toCommodityInfo(pageIndex);
            nCommodity.csCode = null;
        }

        /// <summary>
        /// 转到商品详情界面
        /// </summary>
        /// <param name="pageIndex">导航页索引号</param>
        private void toCommodityInfo(int pageIndex)
        {
            // Assembles the URL the same way btnCommodityInfo_Click does, parsing the font pieces
            // by fixed offsets and adding a market code for block 9.
            StringBuilder fontStyle = new StringBuilder(100);//字体样式
            m_Win32.GetFontStyle(fontStyle);
            string styles = fontStyle.ToString();
            string[] styleArray = styles.Split('|');
            string fontColor = string.Empty, fontBgColor = string.Empty,
                fontHeigh = string.Empty, fontOnClickedColor = string.Empty;
            if (this.nCommodity.csCode == null) 
            {
                UI_GraphParam uINF = new UI_GraphParam();
                m_Win32.GetGraphParam(ref uINF);
                nCommodity = uINF.commodity;
            }
            if (styleArray.Length >= 4)
            {
                if (styleArray[0].IndexOf("fontColor") != -1)
                    fontColor = styleArray[0].Substring(10, styleArray[0].Length - 10);
                if (styleArray[1].IndexOf("fontBgColor") != -1)
                    fontBgColor = styleArray[1].Substring(12, styleArray[1].Length - 12);
                if (styleArray[2].IndexOf("fontHeigh") != -1)
                    fontHeigh = styleArray[2].Substring(10, styleArray[2].Length - 10);
                if (styleArray[3].IndexOf("fontOnClickedColor") != -1)
                    fontOnClickedColor = styleArray[3].Substring(19, styleArray[3].Length - 19);
            }
            string commodityInfoURL = "";
            string firstMenuName = ShellViewModel.m_CurrentFirstMenuItem.Title;
            string secondMenuName = ShellViewModel.m_CurrentSecondMenuItem.Title;
            string menuKey = ShellViewModel.m_CurrentSecondMenuItem.Key;

            UI_GraphParam info;
            info = new UI_GraphParam();
            m_Win32.GetGraphParam(ref info);
            UI_CommodityIdent nComm = info.commodity;
            string marketCode = "";
            int commodityMarket = nComm.wMarket;
            if (commodityMarket == DefaultValues.RealGoldMarket)
            {
                marketCode = "G3";
            }
            else if (commodityMarket == DefaultValues.FutureGoldMarket)
            {
                marketCode = "G4";
            }
            int marketType = this.nBlockId;
            if (marketType == -1)
            {
                marketType = m_Win32.GetCommodityBlockId(this.nCommodity);
            }
            commodityInfoURL = DefaultValues.ServerRoot + DefaultValues.productInfoPath + "?produceName="
                        + firstMenuName + "-" + secondMenuName + "&MarketType=" + marketType + "&menuKey=" + menuKey;
            if (this.nBlockId ==9 || marketType == 9)
            {
                commodityInfoURL += "&MarketCode=" + marketCode;
            }
            if (!string.IsNullOrEmpty(fontColor))
                commodityInfoURL += "&fontColor=" + fontColor;
            if (!string.IsNullOrEmpty(fontBgColor))
                commodityInfoURL += "&groundColor=" + fontBgColor;
            if (!string.IsNullOrEmpty(fontHeigh))
                commodityInfoURL += "&fontSize=" + fontHeigh;
            if (!string.IsNullOrEmpty(fontOnClickedColor))
                commodityInfoURL += "&fontOnClickedColor=" + fontOnClickedColor;
            //进入商品详情有认证提示
            if (pageIndex == 3)
                commodityInfoURL += "&TipsFlag=true";

            // Outside the my-optional views, the switch is made even when wMarket is 0, unlike in
            // btnCommodityInfo_Click.
            if (ViewModel.CurrentView == QuotaViewNames.MyRealOptional || ViewModel.CurrentView == QuotaViewNames.MyKLineOptional)
            {
                if (nCommodity.wMarket != 0)
                {
                    m_Win32.Switch2CommodityInfo3(nCommodity, -1, commodityInfoURL);
                }
            }
            else
            {
                m_Win32.Switch2CommodityInfo3(nCommodity, this.nBlockId, commodityInfoURL);
            }
        }

        /// <summary>
        /// 本地我的自选
        /// </summary>
        private void btnMyOptional1_Click(object sender, RoutedEventArgs e)
        {
            foreach (UIElement child in this.btnList.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            btnMyOptional1.IsChecked = true;
            ViewModel.CurrentView = QuotaViewNames.MyOptional;
            // Block -1 with a null commodity pointer opens the my-optional price table.
            // myOptionalType, set by LoadControl, keeps its last value here (1 by default).
            m_Win32.Switch2PriceTblChart3(-1, IntPtr.Zero, 0,myOptionalType);
            nCommodity.csCode = null;
        }

        /// <summary>
        /// 分时
        /// </summary>
        private void btnMyOptional2_Click(object sender, RoutedEventArgs e)
        {
            foreach (UIElement child in this.btnList.Children)
            {

                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            btnMyOptional2.IsChecked = true;
            firstBtn_FSHQ_Optional.IsChecked = true;
            secondBtn_FSHQ_Optional.IsChecked = false;
            ViewModel.CurrentView = QuotaViewNames.MyRealOptional;
            this.HeaderRightBtnList.Visibility = Visibility.Visible;
            {

                if (this.nCommodity.csCode == null) 
                //若无商品，则从窗口获取当前商品
                {
                    UI_GraphParam graphParam = new UI_GraphParam();
                    m_Win32.GetGraphParam(ref graphParam);
                    nCommodity = graphParam.commodity;
                }
                // The my-optional real-time chart always gets block -1, whatever nBlockId holds.
                m_Win32.Switch2ZxgRealChart(nCommodity, -1);
                nCommodity.csCode = null;
            }
        }

        /// <summary>
        /// k线
        /// </summary>
        private void btnMyOptional3_Click(object sender, RoutedEventArgs e)
        {
            foreach (UIElement child in this.btnList.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            btnMyOptional3.IsChecked = true;
            firstBtn_KXHQ_Optional.IsChecked = true;
            secondBtn_KXHQ_Optional.IsChecked = false;
            ViewModel.CurrentView = QuotaViewNames.MyKLineOptional;
            this.HeaderRightBtnList.Visibility = Visibility.Visible;
            {
                if (this.nCommodity.csCode == null) 
                //若无商品，则从窗口获取当前商品
                {
                    UI_GraphParam graphParam = new UI_GraphParam();
                    m_Win32.GetGraphParam(ref graphParam);
                    nCommodity = graphParam.commodity;
                    // The period comes from the window only when no commodity was passed in;
                    // otherwise hi keeps its last value, for example from message 1147.
                    hi = (uint)graphParam.nFxzq;
                }
                m_Win32.Switch2ZxgHisChart(nCommodity, -1, (int)hi);
                nCommodity.csCode = null;
            }
        }

        /// <summary>
        /// 我的自选 左侧按钮事件
        /// </summary>
        private void firstBtn_FSHQ_Optional_Click(object sender, RoutedEventArgs e)
        {
            this.btnMyOptional2_Click(null, null);
        }

        /// <summary>
        /// 我的自选 右侧按钮事件
        /// </summary>
        private void secondBtn_FSHQ_Optional_Click(object sender, RoutedEventArgs e)
        {
            // Marks the my-optional real-time tab with its right sub-tab and hides the header's
            // right buttons. It then opens the commodity-info page, which uses block -1 because
            // CurrentView is MyRealOptional.
            foreach (UIElement child in this.btnList.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            btnMyOptional2.IsChecked = true;
            ViewModel.CurrentView = QuotaViewNames.MyRealOptional;
            foreach (UIElement child in this.FSHQ_Optional.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            firstBtn_FSHQ_Optional.IsChecked = false;
            secondBtn_FSHQ_Optional.IsChecked = true;
            this.HeaderRightBtnList.Visibility = Visibility.Hidden;
            this.btnCommodityInfo_Click(null, null);
            nCommodity.csCode = null;
        }

        /// <summary>
        /// 我的自选 左侧按钮事件
        /// </summary>
        private void firstBtn_KXHQ_Optional_Click(object sender, RoutedEventArgs e)
        {
            this.btnMyOptional3_Click(null, null);
        }

        /// <summary>
        /// 我的自选 右侧按钮事件
        /// </summary>
        private void secondBtn_KXHQ_Optional_Click(object sender, RoutedEventArgs e)
        {
            // Marks the my-optional K-line tab with its right sub-tab, then opens the
            // commodity-info page with block -1 because CurrentView is MyKLineOptional.
            foreach (UIElement child in this.btnList.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            btnMyOptional3.IsChecked = true;
            ViewModel.CurrentView = QuotaViewNames.MyKLineOptional;
            foreach (UIElement child in this.KXHQ.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            firstBtn_KXHQ_Optional.IsChecked = false;
            secondBtn_KXHQ_Optional.IsChecked = true;
            this.HeaderRightBtnList.Visibility = Visibility.Hidden;
            this.btnCommodityInfo_Click(null, null);
            nCommodity.csCode = null;
        }

        /// <summary>
        /// 实时价左侧按钮事件
        /// </summary>
        private void firstBtn_SSHQ_Click(object sender, RoutedEventArgs e)
        {
            this.btnPrice_Click(null, null);
        }

        /// <summary>
        /// 实时价右侧按钮方法
        /// </summary>
        private void secondBtn_SSHQ_Click(object sender, RoutedEventArgs e)
        {
            // Only the SSHQ sub-tabs are reset; the main toolbar and CurrentView stay as
            // btnPrice_Click left them.
            foreach (UIElement child in this.SSHQ.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            secondBtn_SSHQ.IsChecked = true;
            {
                // wType 1 selects the right price-table tab. This call runs regardless of
                // isLoadNativeMethod.
                int wType = 1;
                if (this.nCommodity.csCode == null) 
                //若无商品，则从窗口获取当前商品
                {
                    UI_GraphParam graphParam = new UI_GraphParam();
                    m_Win32.GetGraphParam(ref graphParam);
                    nCommodity = graphParam.commodity;
                }
                IntPtr lp = Marshal.AllocHGlobal(Marshal.SizeOf(this.nCommodity));  //微软C#编译器优化原因，需要释放内存空间
                Marshal.StructureToPtr(this.nCommodity, lp, false);
                m_Win32.Switch2PriceTblChart3(this.nBlockId, lp, wType, 0);
                nCommodity.csCode = null;
            }
        }

        /// <summary>
        /// 分时行情左侧按钮事件
        /// </summary>
        private void firstBtn_FSHQ_Click(object sender, RoutedEventArgs e)
        {
            this.btnReal_Click(null, null);
        }

        /// <summary>
        /// 分时行情右侧按钮方法
        /// </summary>
        public void secondBtn_FSHQ_Click(object sender, RoutedEventArgs e)
        {
            // Called both from the toolbar and by message 1125 with wParam 1. It sets CurrentView
            // to Real, so btnCommodityInfo_Click passes the current nBlockId rather than -1.
            foreach (UIElement child in this.FSHQ.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            foreach (UIElement child in this.btnList.Children)
            {

                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            ViewModel.CurrentView = QuotaViewNames.Real;
            btnReal.IsChecked = true;
            secondBtn_FSHQ.IsChecked = true;
            this.HeaderRightBtnList.Visibility = Visibility.Hidden;
            this.btnCommodityInfo_Click(null, null);
            nCommodity.csCode = null;
        }

        /// <summary>
        ///K线左侧按钮事件
        /// </summary>
        private void firstBtn_KXHQ_Click(object sender, RoutedEventArgs e)
        {
            this.btnKLine_Click(null, null);
        }

        /// <summary>
        /// K线右侧按钮方法
        /// </summary>
        private void secondBtn_KXHQ_Click(object sender, RoutedEventArgs e)
        {
            // This is the K-line counterpart of secondBtn_FSHQ_Click; CurrentView becomes KLine,
            // which the skin handler checks together with secondBtn_KXHQ.
            foreach (UIElement child in this.KXHQ.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }

            foreach (UIElement child in this.btnList.Children)
            {
                ToggleButton temp = child as ToggleButton;
                temp.IsChecked = false;
            }
            ViewModel.CurrentView = QuotaViewNames.KLine;
            btnKLine.IsChecked = true;
            secondBtn_KXHQ.IsChecked = true;
            this.HeaderRightBtnList.Visibility = Visibility.Hidden;
            this.btnCommodityInfo_Click(null, null);
            nCommodity.csCode = null;
        }
        /// <summary>
        /// 画线工具
        /// </summary>
        private void HXGJ_Click(object sender, RoutedEventArgs e)
        {
            // Turns on line drawing in the native chart; message 1140 enables or disables this
            // button.
            m_Win32.EnableDrawLine();
        }

        /// <summary>
        /// 测量开关
        /// </summary>
        private void CLKX_Checked(object sender, RoutedEventArgs e)
        {
            // Measure and move modes exclude each other. Unchecking YDKX raises its Unchecked
            // handler, which turns move mode off before measure mode is turned on.
            this.YDKX.IsChecked = false;
            m_Win32.EnableKLineMeasure(1);
        }
        /// <summary>
        /// Passes 0 to turn measuring off; this also runs when YDKX_Checked unchecks this toggle.
        /// </summary>
        private void CLKX_Unchecked(object sender, RoutedEventArgs e)
        {
            m_Win32.EnableKLineMeasure(0);
        }

        /// <summary>
        /// 移动开关
        /// </summary>
        private void YDKX_Checked(object sender, RoutedEventArgs e)
        {
            // Mirrors CLKX_Checked: CLKX_Unchecked turns measuring off first, then moving is
            // turned on.
            this.CLKX.IsChecked =false;
            m_Win32.EnableKLineMove(1);
        }
        private void YDKX_Unchecked(object sender, RoutedEventArgs e)
        {
            m_Win32.EnableKLineMove(0);
        }
        /// <summary>
        /// 闪电语警
        /// </summary>
        private void SDYJ_Click(object sender, RoutedEventArgs e)
        {
            // Always uses the commodity shown in the native window and ignores any pending one,
            // then clears csCode.
            UI_GraphParam graphParam = new UI_GraphParam();
            m_Win32.GetGraphParam(ref graphParam);
            nCommodity = graphParam.commodity;
            m_Win32.FlashAlertSetup(nCommodity);
            nCommodity.csCode = null;
        }
        /// <summary>
        /// 配色方案
        /// </summary>
        /// <returns></returns>
        private string getColorType() 
        {
            // Reads the color scheme id from the same font style string that the URL builders
            // parse.
            StringBuilder fontStyle = new StringBuilder(100);//字体样式
            m_Win32.GetFontStyle(fontStyle);
            string styles = fontStyle.ToString();
            string[] styleArray = styles.Split('|');
            string colorType = "0";
            // Requires exactly five pieces, with the fifth containing colorType; its value starts
            // at index 10, nine letters plus one character. A piece of length 11 yields its last
            // character. Anything else gives "0".
            if (styleArray.Length == 5)
            {
                if (styleArray[4].IndexOf("colorType") != -1)
                    colorType = styleArray[4].Substring(10, styleArray[4].Length - 10);
            }
            return colorType;
        }

        /// <summary>
        /// 网络状态改变事件
        /// </summary>
        private void CommonViewModel_QuotaNetStatusChangeEvent(string errorcode)
        {
            // Only an empty code reloads anything: in one of the my-optional views, the
            // my-optional price table is shown again. Non-empty codes and other views are ignored.
            if (string.IsNullOrEmpty(errorcode)) // 为空表示连接成功
            {
                if (this.ViewModel.CurrentView == QuotaViewNames.MyKLineOptional || this.ViewModel.CurrentView == QuotaViewNames.MyRealOptional || this.ViewModel.CurrentView == QuotaViewNames.MyMulti)
                {
                    this.btnMyOptional1_Click(null, null);
                }
            }
        }
		#endregion


    }
}
