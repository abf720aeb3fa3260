/*
 * Decides whether an account FX notice or risk-assessment prompt is needed for a status code, and
 * shows it. showRiskTips first refreshes the cached GlobalValues.AcctFXRiskStatus from the server
 * and then matches the caller's status. Status "1" shows a rules notice when the server status is
 * also "1" and reports it as seen. Status "2" prompts only when the server status is "2" or "3",
 * while statuses "3" and "4" always prompt. Before any box the window leaves small window mode;
 * for statuses "2" to "4" other CTS windows are closed by broadcast. It returns true when a box
 * was shown.
 */
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using System;
using System.Windows;
using System.Windows.Interop;

namespace CustomerTradingSystem.AcctFX.ViewModels.ViewModels
{
    /// <summary>
    /// 账户外汇ViewModel
    /// </summary>
    public partial class AcctFXViewModel : ViewModelBase
    {
        /// <summary>
        /// 是否显示账户外汇相关提示
        /// </summary>
        public bool showRiskTips(string status)
        {
            // A null response or an empty result keeps the previously cached status, so the checks
            // below then use that earlier value.
            AcctFXRiskStatusResultResponse acctFXTipFlag = CommonRequest.queryAcctFXTipFlagRequest();
            if (acctFXTipFlag != null && !string.IsNullOrEmpty(acctFXTipFlag.result))
            {
                GlobalValues.AcctFXRiskStatus = acctFXTipFlag.result;
            }
            // status must not be null, because Equals is called on it. Status "1" with any other
            // server status matches none of the later branches and returns false.
            if (status.Equals("1") && GlobalValues.AcctFXRiskStatus.Equals("1"))
            {
                // 新版账户外汇规则提示框
                if (isSmallWindowMode)
                {
                    //发送广播通知所有的CTS窗口关闭辅助窗口模式
                    CommonViewModel.TransCloseSmallWindowBroadcast();

                    // The main window is made visible and brought to the front before the box is
                    // shown; clearing isSmallWindowMode makes later calls skip this step.
                    Window main = m_TransShellModuleService.GetMainWindow();
                    m_TransShellModuleService.ShellWindowVisiblity(Visibility.Visible);

                    // 处理如果存在正在运行的实例,则需要前置显示到窗口
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(main).Handle);
                    isSmallWindowMode = false;
                }
                else
                {
                    // Outside small window mode the tab is switched to market trading by setting
                    // TradeType to true.
                    TradeType = true;
                }
                CTSMessageBox.ShowWithoutTitle("尊敬的客户：" + Environment.NewLine + "       我行已于2021年8月15日启用新版账户外汇产品介绍和交易规则，如您继续进行相关操作或未办理相关业务的注销手续，将视为您同意接受新版产品介绍和交易规则，具体内容详见我行官网公告，感谢您的理解与支持！", "我知道了", "", false, false);
                // Runs after the box returns, marking the notice as shown on the server; the box
                // result is not used for status "1".
                CommonRequest.updateAcctFXTipFlagRequest();
                return true;
            }
            else if (status.Equals("2"))
            {
                // 风险评级文件流程
                if (GlobalValues.AcctFXRiskStatus.Equals("2") || GlobalValues.AcctFXRiskStatus.Equals("3"))
                {
                    if (isSmallWindowMode)
                    {
                        //发送广播通知所有的CTS窗口关闭辅助窗口模式
                        CommonViewModel.TransCloseSmallWindowBroadcast();

                        Window main = m_TransShellModuleService.GetMainWindow();
                        m_TransShellModuleService.ShellWindowVisiblity(Visibility.Visible);

                        // 处理如果存在正在运行的实例,则需要前置显示到窗口
                        CommonHelper.HandleRunningInstance(new WindowInteropHelper(main).Handle);
                        isSmallWindowMode = false;
                    }
                    // Other CTS windows are closed by broadcast before the prompt is shown.
                    CommonViewModel.CloseCTSWindowsBroadcast();
                    CTSMessageBoxResult ret = CTSMessageBox.ShowWithoutTitle("尊敬的客户:" + Environment.NewLine + "       由于您的风险测评已过期或测评结果不满足产品交易要求，无法进行开仓交易，但仍可进行平仓交易。您可以点击下方确定按钮重新进行风险测评，测评结果符合现行交易规则要求则可恢复开仓交易。如点击取消或关闭提示窗，将不重新进行风险测评，您的平仓操作不受影响。", "确定", "取消", true, true);
                    // OK is the first button, "确定". Only that opens the risk test page;
                    // cancelling or closing the box still returns true.
                    if (ret == CTSMessageBoxResult.OK)
                    {
                        m_TransShellModuleService.OpenWebBrowser(AcctFXValues.RiskTestPage);
                    }
                    return true;
                }
            }
            else if (status.Equals("3"))//止盈止损平仓  确认
            {
                // Status "3" prompts regardless of the cached risk status, using the same window
                // restore and close sequence as status "2".
                if (isSmallWindowMode)
                {
                    //发送广播通知所有的CTS窗口关闭辅助窗口模式
                    CommonViewModel.TransCloseSmallWindowBroadcast();

                    Window main = m_TransShellModuleService.GetMainWindow();
                    m_TransShellModuleService.ShellWindowVisiblity(Visibility.Visible);

                    // 处理如果存在正在运行的实例,则需要前置显示到窗口
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(main).Handle);
                    isSmallWindowMode = false;
                }
                CommonViewModel.CloseCTSWindowsBroadcast();
                CTSMessageBoxResult ret = CTSMessageBox.ShowWithoutTitle("       由于您挂单订立的有效期超过了风险测评结果有效期，此笔挂单订立不成功。您可以点击下方确定按钮重新进行风险测评，测评结果符合现行交易规则要求则可继续订立开仓挂单。如点击取消或关闭提示窗，将不重新进行风险测评，您的平仓挂单操作不受影响。", "确定", "取消", true, true);
                if (ret == CTSMessageBoxResult.OK)
                {
                    m_TransShellModuleService.OpenWebBrowser(AcctFXValues.RiskTestPage);
                }
                return true;
            }
            else if (status.Equals("4"))//递延平仓  收取递延费
            {
                // Status "4" also ignores the cached risk status and shows the same text as status
                // "2".
                if (isSmallWindowMode)
                {
                    //发送广播通知所有的CTS窗口关闭辅助窗口模式
                    CommonViewModel.TransCloseSmallWindowBroadcast();

                    Window main = m_TransShellModuleService.GetMainWindow();
                    m_TransShellModuleService.ShellWindowVisiblity(Visibility.Visible);

                    // 处理如果存在正在运行的实例,则需要前置显示到窗口
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(main).Handle);
                    isSmallWindowMode = false;
                }
                CommonViewModel.CloseCTSWindowsBroadcast();
                CTSMessageBoxResult ret = CTSMessageBox.ShowWithoutTitle("尊敬的客户:" + Environment.NewLine + "       由于您的风险测评已过期或测评结果不满足产品交易要求，无法进行开仓交易，但仍可进行平仓交易。您可以点击下方确定按钮重新进行风险测评，测评结果符合现行交易规则要求则可恢复开仓交易。如点击取消或关闭提示窗，将不重新进行风险测评，您的平仓操作不受影响。", "确定", "取消", true, true);
                if (ret == CTSMessageBoxResult.OK)
                {
                    m_TransShellModuleService.OpenWebBrowser(AcctFXValues.RiskTestPage);
                }
                return true;
            }
            // Reached for unknown statuses, and for "1" or "2" without the matching server status;
            // no box is shown.
            return false;
        }

        /// <summary>
        /// 初始化测试数据
        /// </summary>
        private void InitTestData()
        {
        }
    }
}
