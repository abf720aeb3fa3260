/*
 * A static event hub through which separate windows and view models notify one another without
 * holding references to each other. A sender calls a static broadcast method, which invokes the
 * matching static event if anyone has subscribed and otherwise does nothing or returns a fallback
 * value. Most methods only forward their arguments, but a few also change shared state in
 * GlobalValues. LogoutBroadcast clears the simulation-game fields after notifying. LogonChanged
 * calls a native routine and may update QuotaNetStatus. SimulationGameTradeStatusBoradcast can
 * post a web request before raising its event.
 */
using CustomerTradingSystem.Common.Models;
using System;
using System.Collections.Generic;
using System.Text;

namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// Its events and methods are static, so there is one set of subscriptions for the whole
    /// process, and a subscriber stays referenced until it removes its handler.
    /// </summary>
    public class CommonViewModel
    {
        #region 事件委托类型

        /// <summary>
        /// 锁屏委托
        /// </summary>
        /// <param name="isLock">锁屏或解锁</param>
        /// <param name="triggerType">锁屏类型：1-用户手动；2-超时锁屏；3-用户手动退出</param>
        public delegate void LockScreenHandle(bool isLock, int triggerType);

        /// <summary>
        /// 自动锁屏范围开关变化委托
        /// </summary>
        public delegate void AutoLockScreenChangeHandle(bool isLock);

        /// <summary>
        /// 小窗口激活委托
        /// </summary>
        public delegate void SmallWindowActivatedHandle();

        /// <summary>
        /// 交易窗口激活委托
        /// </summary>
        public delegate void TransShellWindowActivatedHandle();

        /// <summary>
        /// 报价窗口激活委托
        /// </summary>
        public delegate void QuotaShellWindowActivatedHandle();

        /// <summary>
        /// 操作超时委托
        /// </summary>
        public delegate void OverTimeHandle(int triggerType);

        /// <summary>
        /// 退出登录委托
        /// </summary>
        public delegate void LogoutWithErrorHandle(string msg);

        /// <summary>
        /// CTS消息提示框显示
        /// </summary>
        public delegate void CTSMessageBoxShowHandle(string msg);

        /// <summary>
        /// CTS消息提示带确定取消的框显示
        /// </summary>
        public delegate int CTSMessageBoxShowConfirmHandle(string msg,string btnok,string btncancel);

        /// <summary>
        /// 交易窗口关闭
        /// </summary>
        public delegate void TransShellCloseHandle();

        /// <summary>
        /// 报价窗口关闭
        /// </summary>
        public delegate void QuotaShellCloseHandle();

        /// <summary>
        /// 退出系统前先单击更新
        /// </summary>
        public delegate void ExitWithUpdateHandle();

        /// <summary>
        /// 是否登录
        /// </summary>
        public delegate void LoginedHandle();
        /// <summary>
        /// 退出登录委托
        /// </summary>
        /// <param name="logoutType">退出类型 1-正常退出；2-异常退出</param>
        /// <param name="tipMessage">异常退出时提示消息</param>
        public delegate void LogoutHandle(int logoutType, string tipMessage);

        /// <summary>
        /// 游戏交易切换模拟交易退出登录委托
        /// </summary>
        /// <param name="switchType">切换类型 0-正常退出到真实账户;1-出错退出到真实账户</param>
        /// <param name="tipMessage">异常退出时提示消息</param>
        public delegate void SwitchSimulationHandle(int switchType, string tipMessage);

        /// <summary>
        /// 键盘按下文本框时触发的事件
        /// </summary>
        public delegate void TextBoxInputHandle();

        /// <summary>
        /// 皮肤切换
        /// </summary>
        public delegate void SkinChangedHandle();

        /// <summary>
        /// 快速下单
        /// </summary>
        public delegate void QuickTradeHandle(string menuKey, string productId, bool isOpened, bool orientation, string priceShow);

        /// <summary>
        /// 交易快速下单
        /// </summary>
        public delegate void TransQuickTradeHandle(string productId, bool isOpened, bool orientation, string priceShow);

        /// <summary>
        /// 交易关闭点差线
        /// </summary>
        public delegate void TransCloseSmallWindowHandle();

        /// <summary>
        /// 交易保存点差线位置
        /// </summary>
        public delegate void TransSavePicPositionHandle();

        /// <summary>
        /// 二级区域改变
        /// </summary>
        public delegate void AreaChangedHandle(Area area);

        /// <summary>
        /// 二级区域改变请求
        /// </summary>
        public delegate void AreaChangeRequestHandle(Area area);

        /// <summary>
        /// （banner广告）滚动新闻切换
        /// </summary>
        public delegate void SwitchRoolNewsHandle(string url);

        /// <summary>
        /// 行情联通状态改变委托
        /// </summary>
        public delegate void QuotaNetStatusChangeHandle(string errorcode);

        /// <summary>
        ///帮助指导中心下单框
        /// </summary>
        public delegate void EntrustTradeHelpHandle(string entrustTradeId);

        /// <summary>
        /// 是否正在游戏交易账户
        /// </summary>
        public delegate bool AcctMeTalTrustDelHandle();

        /// <summary>
        /// 点击知道了
        /// </summary>
        public delegate bool AcctMeTalClickIKhowHandle();

        /// <summary>
        /// 是否正在游戏交易账户
        /// </summary>
        public delegate bool AcctFXTrustDelHandle();

        /// <summary>
        /// 点击知道了
        /// </summary>
        public delegate bool AcctFXClickIKhowHandle();

        /// <summary>
        /// 当前登录账号的是否是游戏交易账号
        /// </summary>
        public delegate void SimulationGameTradeStatusHandle(bool bPostWebRequest);

        /// <summary>
        /// 头部游戏模式和真实模式状态改变
        /// </summary>
        public delegate void SimulationGameTypeStatusHandle(bool bPostWebRequest);

        /// <summary>
        /// 关闭CTS下单框和快速交易
        /// </summary>
        public delegate void CloseCTSWindowsHandle();
        #endregion



        #region 事件

        /// <summary>
        /// 锁屏事件
        /// </summary>
        public static event LockScreenHandle LockScreenEvent;

        /// <summary>
        /// 自动锁屏范围开关变化事件
        /// </summary>
        public static event AutoLockScreenChangeHandle AutoLockScreenChangeEvent;

        /// <summary>
        /// 小窗口激活事件
        /// </summary>
        public static event SmallWindowActivatedHandle SmallWindowActivatedEvent;

        /// <summary>
        /// 交易窗口激活事件
        /// </summary>
        public static event TransShellWindowActivatedHandle TransShellWindowActivatedEvent;

        /// <summary>
        /// 行情窗口激活事件
        /// </summary>
        public static event QuotaShellWindowActivatedHandle QuotaShellWindowActivatedEvent;

        /// <summary>
        /// 操作超时事件
        /// </summary>
        public static event OverTimeHandle OverTimerEvent;

        /// <summary>
        /// 退出登录事件
        /// </summary>
        public static event LogoutWithErrorHandle LogoutWithErrorEvent;

        /// <summary>
        /// CTS消息框显示
        /// </summary>
        public static event CTSMessageBoxShowHandle CTSMessageBoxShowEvent;

        /// <summary>
        /// CTS消息框显示——带确定取消
        /// </summary>
        public static event CTSMessageBoxShowConfirmHandle CTSMessageBoxShowConfirmEvent;

        /// <summary>
        /// 交易窗口关闭
        /// </summary>
        public static event TransShellCloseHandle TransShellCloseEvent;

        /// <summary>
        /// 报价窗口关闭
        /// </summary>
        public static event QuotaShellCloseHandle QuotaShellCloseEvent;

        /// <summary>
        /// 退出系统前先单击更新
        /// </summary>
        public static event ExitWithUpdateHandle ExitWithUpdateEvent;

        /// <summary>
        /// 是否登录
        /// </summary>
        public static event LoginedHandle LoginedEvent;
        /// <summary>
        /// 退出登录事件
        /// </summary>
        public static event LogoutHandle LogoutEvent;

        /// <summary>
        /// 游戏交易切换模拟交易退出登录事件
        /// </summary>
        public static event SwitchSimulationHandle SwitchSimulationEvent;

        /// <summary>
        /// 键盘按下文本框时触发的事件
        /// </summary>
        public static event TextBoxInputHandle TextBoxInputEvent;

        /// <summary>
        /// 皮肤切换
        /// </summary>
        public static event SkinChangedHandle SkinChangedEvent;

        /// <summary>
        /// 快速下单
        /// </summary>
        public static event QuickTradeHandle QuickTradeEvent;

        /// <summary>
        /// 交易快速下单
        /// </summary>
        public static event TransQuickTradeHandle TransQuickTradeEvent;

        /// <summary>
        /// 交易关闭点差线
        /// </summary>
        public static event TransCloseSmallWindowHandle TransCloseSmallWindowEvent;

        /// <summary>
        /// 交易保存点差线位置
        /// </summary>
        public static event TransSavePicPositionHandle TransSavePicPositionEvent;

        /// <summary>
        /// 二级区域改变
        /// </summary>
        public static event AreaChangedHandle AreaChangedEvent;

        /// <summary>
        /// 二级区域改变请求
        /// </summary>
        public static event AreaChangeRequestHandle AreaChangeRequestEvent;

        /// <summary>
        /// banner 滚动新闻切换
        /// </summary>
        public static event SwitchRoolNewsHandle SwitchRoolNewsEvent;

        /// <summary>
        /// 行情联通状态改变事件
        /// </summary>
        public static event QuotaNetStatusChangeHandle QuotaNetStatusChangeEvent;

        /// <summary>
        /// 帮助指导中心下单框触发
        /// </summary>
        public static event EntrustTradeHelpHandle EntrustTradeHelpEvent;

        /// <summary>
        /// 是否是游戏交易账号
        /// </summary>
        public static event SimulationGameTradeStatusHandle SimulationGameTradeStatusEvent;

        /// <summary>
        /// 头部游戏和真实状态改变
        /// </summary>
        public static event SimulationGameTypeStatusHandle SimulationGameTypeStatusEvent;

        /// <summary>
        /// 关闭CTS下单框和快速交易
        /// </summary>
        public static event CloseCTSWindowsHandle CloseCTSWindowsEvent;


        /// <summary>
        /// 是否是游戏账户
        /// </summary>
        public static event AcctMeTalTrustDelHandle AcctMeTalTrustDelEvent;

        /// <summary>
        /// 点击知道了
        /// </summary>
        public static event AcctMeTalClickIKhowHandle AcctMeTalClickIKhowEvent;

        /// <summary>
        ///  是否是游戏账户
        /// </summary>
        public static event AcctFXTrustDelHandle AcctFXTrustDelEvent;

        /// <summary>
        /// 点击知道了
        /// </summary>
        public static event AcctFXClickIKhowHandle AcctFXClickIKhowEvent;

        #endregion
        /// <summary>
        /// 关闭CTS窗口事件触发
        /// </summary>
        public static void CloseCTSWindowsBroadcast()
        {
            // With no subscribers the event field is null, so this check turns the broadcast into
            // a no-op instead of a NullReferenceException.
            if (null != CloseCTSWindowsEvent)
            {
                CloseCTSWindowsEvent();
            }
        }
        /// <summary>
        /// 是否是游戏账户
        /// </summary>
        /// <returns></returns>
        public static bool AcctMeTalTrustDelBroadcast()
        {
            // Returns false when nothing is subscribed, so callers cannot tell "no subscriber"
            // apart from a handler that answered false.
            if (null != AcctMeTalTrustDelEvent)
            {
                // A multicast delegate runs every handler in subscription order but returns only
                // the last one's value. For example, if two handlers return true and then false,
                // the caller gets false.
                return AcctMeTalTrustDelEvent();
            }
            return false;
        }
        /// <summary>
        /// 是否是游戏账户
        /// </summary>
        /// <returns></returns>
        public static bool AcctFXTrustDelBroadcast()
        {
            // Follows the same pattern as the metal variant: false when nobody subscribed,
            // otherwise the last handler's result.
            if (null != AcctFXTrustDelEvent)
            {
                return AcctFXTrustDelEvent();
            }
            return false;
        }
        /// <summary>
        /// 点击知道了
        /// </summary>
        /// <returns></returns>
        public static bool AcctMeTalClickIKhowBroadcast()
        {
            if (null != AcctMeTalClickIKhowEvent)
            {
              // Only the last subscriber's return value reaches the caller; earlier handlers still
              // run, but their results are dropped.
              return  AcctMeTalClickIKhowEvent();
            }
            return false;
        }
        /// <summary>
        /// 点击知道了
        /// </summary>
        /// <returns></returns>
        public static bool AcctFXClickIKhowBroadcast()
        {
            if (null != AcctFXClickIKhowEvent)
            {
               // Returns false both when no handler exists and when the last handler returns
               // false.
               return AcctFXClickIKhowEvent();
            }
            return false;
        }
        /// <summary>
        /// 锁屏广播
        /// </summary>
        /// <param name="isLock">锁屏或解锁</param>
        /// <param name="triggerType">锁屏类型：1-用户手动；2-超时锁屏；3-用户手动退出</param>
        public static void LockScreenBroadcast(bool isLock, int triggerType)
        {
            // triggerType is forwarded without any range check, so values outside 1–3 reach
            // handlers unchanged.
            if (null != LockScreenEvent)
            {
                LockScreenEvent(isLock, triggerType);
            }
        }

        /// <summary>
        /// Raises AutoLockScreenChangeEvent with the new switch value; it does nothing when no
        /// handler is attached.
        /// </summary>
        public static void AutoLockScreenChangeBroadcast(bool isLock)
        {
            if (null != AutoLockScreenChangeEvent)
            {
                AutoLockScreenChangeEvent(isLock);
            }
        }

        /// <summary>
        /// 行情窗口激活广播
        /// </summary>
        public static void QuotaShellWindowActivatedBroadcast()
        {
            // Raises the quote-window activation event to all subscribers; it does nothing if none
            // are attached.
            if (null != QuotaShellWindowActivatedEvent)
            {
                QuotaShellWindowActivatedEvent();
            }
        }

        /// <summary>
        /// 交易窗口激活广播
        /// </summary>
        public static void TransShellWindowActivatedBroadcast()
        {
            // Raises the trade-window activation event; it does nothing if none are attached.
            if (null != TransShellWindowActivatedEvent)
            {
                TransShellWindowActivatedEvent();
            }
        }

        /// <summary>
        /// 小窗口激活广播
        /// </summary>
        public static void SmallWindowActivatedBroadcast()
        {
            // Raises the small-window activation event; it does nothing if none are attached.
            if (null != SmallWindowActivatedEvent)
            {
                SmallWindowActivatedEvent();
            }
        }

        /// <summary>
        /// 操作超时
        /// </summary>
        /// <param name="triggerType">锁屏类型：2-超时锁屏；3-用户手动退出</param>
        public static void OverTimeBroadcast(int triggerType)
        {
            // Only OverTimerEvent is raised here; this method does not raise LockScreenEvent, so
            // any lock in response is up to the subscribers.
            if (null != OverTimerEvent)
            {
                OverTimerEvent(triggerType);
            }
        }

        /// <summary>
        /// 退出登录广播
        /// </summary>
        /// <param name="msg">提示内容</param>
        public static void LogoutWithErrorBroadcast(string msg)
        {
            // A null message is replaced with an empty string, so handlers of this event always
            // receive a non-null msg.
            if (msg == null)
                msg = string.Empty;

            if (null != LogoutWithErrorEvent)
            {
                // Each subscriber receives the same msg in turn; a handler that throws stops the
                // remaining handlers from running.
                LogoutWithErrorEvent(msg);
            }
        }

        /// <summary>
        /// CTS消息提示框显示
        /// </summary>
        /// <param name="msg">提示内容</param>
        public static void CTSMessageBoxShowBroadcast(string msg)
        {
            // A null message is normalised to an empty string before the event is raised, so
            // display handlers need not test for null.
            if (msg == null)
                msg = string.Empty;

            if (null != CTSMessageBoxShowEvent)
            {
                CTSMessageBoxShowEvent(msg);
            }
        }

        /// <summary>
        /// CTS消息提示框显示
        /// </summary>
        /// <param name="msg">提示内容</param>
        public static int CTSMessageBoxShowConfirmBroadcast(string msg,string btnok,string btncancel)
        {
            // Only msg is normalised; btnok and btncancel are passed through as given, including
            // null.
            if (msg == null)
                msg = string.Empty;

            if (null != CTSMessageBoxShowConfirmEvent)
            {
                // The integer returned is whatever the last subscribed handler returns; this
                // method does not interpret it.
                return CTSMessageBoxShowConfirmEvent(msg,btnok,btncancel);
            }
            else
            {
                // -1 signals that no dialog handler was attached, so a caller gets a distinct
                // value instead of a handler's answer.
                return -1;
            }
        }

        /// <summary>
        /// 交易窗口关闭广播
        /// </summary>
        public static void TransShellCloseBroadcast()
        {
            // Raises the trade-window close event; it does nothing if none are attached.
            if (null != TransShellCloseEvent)
            {
                TransShellCloseEvent();
            }
        }

        /// <summary>
        /// 行情窗口关闭广播
        /// </summary>
        public static void QuotaShellCloseBroadcast()
        {
            // Raises the quote-window close event; it does nothing if none are attached.
            if (null != QuotaShellCloseEvent)
            {
                QuotaShellCloseEvent();
            }
        }

        /// <summary>
        /// 退出系统前先单击更新
        /// </summary>
        public static void ExitWithUpdateBroadcast()
        {
            // Raises ExitWithUpdateEvent; with no subscriber, no update step is triggered by this
            // call.
            if (null != ExitWithUpdateEvent)
            {
                ExitWithUpdateEvent();
            }
        }

        /// <summary>
        /// 登录成功广播
        /// </summary>
        public static void LoginedBroadcast()
        {
            // Raises LoginedEvent to all subscribers; it does nothing if none are attached.
            if (null != LoginedEvent)
            {
                LoginedEvent();
            }
        }
        /// <summary>
        /// 退出登录广播
        /// </summary>
        /// <param name="logoutType">退出类型 1-正常退出；2-异常退出</param>
        /// <param name="tipMessage">提示内容</param>
        public static void LogoutBroadcast( int logoutType,string tipMessage)
        {          

            // Handlers run before the reset below, so during logout handling they still see the
            // simulation-game flags, id, name and currency type as they were.
            if (null != LogoutEvent)
            {
                LogoutEvent(logoutType, tipMessage);
            }

            // The simulation-game state is cleared on every logout, whether or not any handler is
            // subscribed. If a handler throws, these assignments are not reached.
            GlobalValues.IsSimulationGame = false;
            GlobalValues.IsSimulationGameTrade = false;
            GlobalValues.simulationGameId = "";
            GlobalValues.simulationGameName = "";
            GlobalValues.simulationGameCurType = "";
        }

        /// <summary>
        /// 游戏交易退出登录切换
        /// </summary>
        /// <param name="switchType">切换类型 0-正常退出到真实账户;1-出错退出到真实账户</param>
        /// <param name="tipMessage">异常退出时提示消息</param>
        public static void SwitchSimulationBroadcast(int switchType, string tipMessage)
        {
            // Unlike LogoutBroadcast, this method leaves the simulation-game fields in
            // GlobalValues untouched; any state change is left to the handlers.
            if (null != SwitchSimulationEvent)
            {
                SwitchSimulationEvent(switchType, tipMessage);
            }
        }

        /// <summary>
        /// Raises TextBoxInputEvent so listeners can react to keyboard input in a text box; it does
        /// nothing if none are attached.
        /// </summary>
        public static void TextBoxInputBroadcast()
        {
            if (null != TextBoxInputEvent)
            {
                TextBoxInputEvent();
            }
        }

        /// <summary>
        /// 皮肤改变广播
        /// </summary>
        public static void SkinChangedBroadcast()
        {
            // Raises SkinChangedEvent so subscribers can reload their appearance; it does nothing
            // if none are attached.
            if (null != SkinChangedEvent)
            {
                SkinChangedEvent();
            }
        }

        /// <summary>
        /// 快速下单广播
        /// </summary>
        public static void QuickTradeBroadcast(string menuKey, string productId, bool isOpened, bool orientation, string priceShow)
        {
            if (null != QuickTradeEvent)
            {
                // All five arguments are forwarded as given, with no validation of menuKey,
                // productId or priceShow.
                QuickTradeEvent(menuKey, productId, isOpened, orientation, priceShow);
            }
        }

        /// <summary>
        /// 交易快速下单广播
        /// </summary>
        public static void TransQuickTradeBroadcast(string productId, bool isOpened, bool orientation, string priceShow)
        {
            if (null != TransQuickTradeEvent)
            {
                // Same as QuickTradeBroadcast but without a menu key; the arguments pass through
                // unchanged.
                TransQuickTradeEvent(productId, isOpened, orientation, priceShow);
            }
        }

        /// <summary>
        /// 交易关闭点差线广播
        /// </summary>
        public static void TransCloseSmallWindowBroadcast()
        {
            // Raises TransCloseSmallWindowEvent; it does nothing if none are attached.
            if (null != TransCloseSmallWindowEvent)
            {
                TransCloseSmallWindowEvent();
            }
        }

        /// <summary>
        /// 交易保存点差线位置广播
        /// </summary>
        public static void TransSavePicPositionBroadcast()
        {
            // Raises TransSavePicPositionEvent; it does nothing if none are attached.
            if (null != TransSavePicPositionEvent)
            {
                TransSavePicPositionEvent();
            }
        }

        /// <summary>
        /// 二级区域改变广播
        /// </summary>
        public static void AreaChangedBroadcast(Area area)
        {
            // The Area instance is passed by reference as given, including null, so all handlers
            // share the same object.
            if (null != AreaChangedEvent)
            {
                AreaChangedEvent(area);
            }
        }

        /// <summary>
        /// 二级区域改变请求
        /// </summary>
        public static void AreaChangeRequestBroadcast(Area area)
        {
            // Kept separate from AreaChangedBroadcast so that a request to change and a completed
            // change can be handled by different subscribers.
            if (null != AreaChangeRequestEvent)
            {
                AreaChangeRequestEvent(area);
            }
        }

        /// <summary>
        /// 滚动新闻切换
        /// </summary>
        /// <param name="url"></param>
        public static void SwitchRoolNewsBroadcast(string url)
        {
            // The url is forwarded unchanged, including null or empty values.
            if (null != SwitchRoolNewsEvent)
            {
                SwitchRoolNewsEvent(url);
            }
        }

        /// <summary>
        /// 行情联通状态改变广播
        /// </summary>
        /// <param name="errorcode">错误码，如果要显示错误消息框则带错误码，不需要显示消息框则不用带错误码</param>
        public static void QuotaNetStatusChangeBroadcast(String errorcode)
        {
            // A null errorcode is passed through as null, while LogonChanged sends string.Empty
            // for a disconnect, so handlers may see either.
            if (null != QuotaNetStatusChangeEvent)
            {
                QuotaNetStatusChangeEvent(errorcode);
            }
        }

        /// <summary>
        /// 设置网络联通模式（LogonChanged）
        /// </summary>
        /// <param name="nLogonStatus">0-断开连接；1-游客身份；2-合作商或代理身份（网银模式）</param>
        /// <param name="isSendBroadcast">是否触发Logon切换和行情联通状态改变</param>
        public static void LogonChanged(int nLogonStatus, bool isSendBroadcast)
        {

            // The native logon change is always made with the current GlobalValues.CustomerCISNO,
            // even when isSendBroadcast is false. It runs before any status update below.
            NativeMethods.LogonChanged(nLogonStatus, GlobalValues.CustomerCISNO);

            // When isSendBroadcast is false, QuotaNetStatus is left as it was and no event is
            // raised. Status values other than 0, 1 and 2 also reach only the native call.
            if (isSendBroadcast)
            {
                // A disconnect always sets the status and broadcasts, with an empty code, even if
                // the status was already DisConnected.
                if (0 == nLogonStatus)
                {
                    GlobalValues.QuotaNetStatus = GlobalValues.QuotaNetStatusType.DisConnected;
                    QuotaNetStatusChangeBroadcast(string.Empty);

                }
                else if (1 == nLogonStatus)
                {
                    // Only a transition out of a disconnected state sets Connected and broadcasts.
                    // For example, two successive calls with status 1: the first flips
                    // DisConnected to Connected and broadcasts, and the second finds Connected and
                    // does nothing.
                    if (GlobalValues.QuotaNetStatus == GlobalValues.QuotaNetStatusType.DisConnectedWithError ||
                        GlobalValues.QuotaNetStatus == GlobalValues.QuotaNetStatusType.DisConnected)
                    {
                        GlobalValues.QuotaNetStatus = GlobalValues.QuotaNetStatusType.Connected;
                        // A descriptive text, not a numeric code, is passed as the errorcode
                        // argument here.
                        QuotaNetStatusChangeBroadcast("切换为游客身份");
                    }

                }
                else if (2 == nLogonStatus)
                {
                    // Uses the same guard as the guest branch, so a switch from guest to this mode
                    // while already Connected raises no event.
                    if (GlobalValues.QuotaNetStatus == GlobalValues.QuotaNetStatusType.DisConnectedWithError ||
                        GlobalValues.QuotaNetStatus == GlobalValues.QuotaNetStatusType.DisConnected)
                    {

                        GlobalValues.QuotaNetStatus = GlobalValues.QuotaNetStatusType.Connected;
                        // A descriptive text is passed as the errorcode argument, which
                        // distinguishes this mode from the guest switch for handlers.
                        QuotaNetStatusChangeBroadcast("切换为网银用户身份");
                    }
                }
            }
        }

        /// <summary>
        /// 帮助指导中心首页订单按钮
        /// </summary>
        public static void EntrustTradeHelpBroadcast(string entrustTradeId)
        {
            // The id is forwarded unchanged to the order-dialog subscribers; it does nothing if
            // none are attached.
            if (null != EntrustTradeHelpEvent)
            {
                EntrustTradeHelpEvent(entrustTradeId);
            }
        }

        /// <summary>
        /// 头部模拟和游戏交易账户切换
        /// </summary>
        public static void SimulationGameTradeStatusBoradcast(bool bPostWebRequest)
        {
            // The server is told about the current game-trade selection before the event is
            // raised, so handlers run only after the post call has returned or thrown.
            if (bPostWebRequest)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // When not in game-trade mode the dictionary stays empty, so the same URL is
                // posted with no form fields.
                if (GlobalValues.IsSimulationGameTrade)
                {
                    dic.Add("setGameId", GlobalValues.simulationGameId);
                    dic.Add("setGameName", GlobalValues.simulationGameName);
                    dic.Add("setGameCurtype", GlobalValues.simulationGameCurType);
                }
                // The target is DefaultValues.ServerRoot followed by simulationGameRefreshUrl, and
                // the form is encoded as GBK. Any response is not used here.
                RequestHelper.PostWebRequestWithoutDecrypt(DefaultValues.ServerRoot + DefaultValues.simulationGameRefreshUrl, dic, Encoding.GetEncoding("GBK"));
            }

            if (null != SimulationGameTradeStatusEvent)
            {
                // bPostWebRequest is forwarded so handlers know whether this call already posted
                // to the server.
                SimulationGameTradeStatusEvent(bPostWebRequest);
            }
        }

        /// <summary>
        /// 头部游戏和真实状态改变广播
        /// </summary>
        public static void SimulationGameTypeStatusBoradcast(bool bPostWebRequest)
        {
            // Unlike SimulationGameTradeStatusBoradcast, no web request is made here. The flag
            // only passes through to subscribers.
            if (null != SimulationGameTypeStatusEvent)
            {
                SimulationGameTypeStatusEvent(bPostWebRequest);
            }
        }
    }
}
