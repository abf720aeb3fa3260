/*
 * Sends POST requests to the trading server over HTTPS and returns the reply as text or as a GDI+
 * image; failures are logged and turn into an empty string or a null image instead of an
 * exception. Every public method first calls CommonHelper.CheckDebuggerPresent, then sets the
 * process-wide TLS protocols and certificate callback, builds a request carrying a fresh X-Tag
 * cookie, writes the body and reads the reply. Most form methods add the client version, session
 * id and an incremented shared page id to the parameters. When DefaultValues.IsDecryptResponse is
 * set, they also add a per-request Credential and pass the same value to the native decryptor for
 * the reply. The PostWebRequest family then reads TradeFlag from the reply and either shows a
 * message or queues closing all windows and logging out on the UI dispatcher, while the private
 * helpers check certificates and format the body and its masked log copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using System.Web;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// Http请求，自主理财使用
    /// </summary>
    public class RequestHelper
    {
        /// <summary>
        /// POST Web请求
        /// </summary>
        /// <param name="postUrl">请求链接</param>
        /// <param name="paramData">参数</param>
        /// <returns>返回数据，JSON格式</returns>
        public static string PostWebRequestWithoutInfoByJson(string postUrl, object paramData)
        {
			// The two assignments below change static ServicePointManager state, so they apply to
			// every HttpWebRequest in the process, not just this one; each request method sets
			// them again on every call.
			CommonHelper.CheckDebuggerPresent();

            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            // Stays empty unless the whole exchange succeeds; any exception is logged and the
            // empty string is returned, so callers see failure only as an empty result.
            string retString = string.Empty;
            HttpWebResponse response = null;
            StreamReader sr = null;

            try
            {
                // The object is serialized to JSON and sent as it is: unlike the form methods, no
                // version, session, page id or Credential is added, and the reply is not
                // decrypted.
                string json = CommonHelper.JsonSerialize(paramData);
                var date = Encoding.UTF8.GetBytes(json);
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                // RequestOverTimeForLogin is multiplied by 1000 because HttpWebRequest timeouts
                // are in milliseconds, so a setting of 30 gives 30000 ms; the same value limits
                // the wait for a response and each stream read or write.
                request.Timeout = GlobalValues.RequestOverTimeForLogin * 1000;//登录超时
                request.ReadWriteTimeout = GlobalValues.RequestOverTimeForLogin * 1000;//登录超时
                request.Method = "POST";
                request.ContentType = "application/json;charset=utf-8";
                // ContentLength must be the UTF-8 byte count, not the character count: a single
                // Chinese character in the JSON adds three bytes, which is why date.Length is
                // used.
                request.ContentLength = date.Length;
                // getCookie builds a new container on each call, so only the X-Tag cookie is sent,
                // and cookies set by earlier responses are not carried into this request.
                request.CookieContainer = getCookie();
                // The body must be fully written and the request stream disposed before
                // GetResponse, which sends the request and blocks until the reply headers arrive
                // or the timeout expires.
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                // GetResponse throws WebException for non-success status codes, timeouts and a
                // rejected certificate, so all of these end in the catch below and the caller
                // receives an empty string, not the error body.
                response = (HttpWebResponse)request.GetResponse();
                sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                retString = sr.ReadToEnd();

            }
            catch (Exception ex)
            {
                // Only the URL and the exception message are logged here; the JSON body is never
                // written to the log.
                WriteRuntimeLog(postUrl + "异常信息：" + ex.Message);

            }
            finally
            {
                // Errors while closing are swallowed so that cleanup cannot replace the result
                // with an exception; the reader is closed first because it wraps the response
                // stream.
                try
                {
                    if (sr != null)
                        sr.Close();
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            // Either the full reply text or string.Empty; null is never returned from this method.
            return retString;
        }

        /// <summary>
        /// POST Web请求，不验证Response返回报文
        /// </summary>
        /// <param name="postUrl">请求链接</param>
        /// <param name="paramData">参数</param>
        /// <returns>返回数据</returns>
        public static string PostWebRequestWithoutInfo(string postUrl, Dictionary<string, string> paramData)
        {
			CommonHelper.CheckDebuggerPresent();

            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            string retString = string.Empty;
            HttpWebResponse response = null;
            StreamReader sr = null;
            // A GUID with its dashes removed, e.g. 1b4e28ba-2fa1-11d2-883f-0016d3cca427 becomes
            // 1b4e28ba2fa111d2883f0016d3cca427 (32 hex characters). It is sent as Credential and
            // later passed to the decryptor, so each request and its reply share one fresh value.
            string session = Guid.NewGuid().ToString().Replace("-", string.Empty);
            try
            {
                #region 业务报文加密服务添加

                // Keys are added to the caller's own dictionary, so it must not already hold
                // TradeVersion or Credential; Dictionary.Add throws on a duplicate key, the catch
                // logs it and the call returns an empty string. The added keys are still in the
                // dictionary after the call, so one instance cannot be passed twice.
                paramData.Add("TradeVersion", GlobalValues.Version);//客户端版本
                if (DefaultValues.IsDecryptResponse)
                {
                    // Credential is sent only when replies are decrypted; the decrypt block after
                    // the read tests the same flag, and the two checks must stay in step or the
                    // server and client disagree on the reply format.
                    paramData.Add("Credential", session);//唯一码，用于对Http的Response返回进行加密
                }
                // TransParamData URL-encodes values from their GBK bytes, so its output is pure
                // ASCII and UTF8.GetBytes gives exactly one byte per character.
                var date = Encoding.UTF8.GetBytes(TransParamData(paramData));
                #endregion

                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                // This variant uses the login timeout in seconds, like the JSON method, rather
                // than DefaultValues.RequestOverTime; unlike the later form methods it adds no
                // dse_sessionId or dse_pageId.
                request.Timeout = GlobalValues.RequestOverTimeForLogin * 1000;//登录超时
                request.ReadWriteTimeout = GlobalValues.RequestOverTimeForLogin * 1000;//登录超时
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = date.Length;
                request.CookieContainer = getCookie();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                retString = sr.ReadToEnd();

                #region 请求返回结果解密处理
                if (DefaultValues.IsDecryptResponse)
                {
                    // Pre-sized output buffer for the native decryptor: 1024 * 1000 = 1,024,000
                    // characters. The decrypted text is read back from this builder after the
                    // call.
                    StringBuilder sbReturnValue = new StringBuilder(1024 * 1000);
                    // Decrypts the raw reply with the same session string that was sent as
                    // Credential; an empty builder afterwards is treated as a failed decryption.
                    NativeMethods.GetDecryptContent(retString, session, sbReturnValue);
                    if (string.IsNullOrEmpty(sbReturnValue.ToString()))
                    {
                        // The log line masks Credential and dse_sessionId through
                        // TransParamDataWithoutEncode, and it includes the raw, still-encrypted
                        // reply.
                        WriteRuntimeLog("调用方法[PostWebRequestWithoutInfo]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回报文解密失败。报文为：" + retString);
                        // retString is replaced only in the else branch, so if
                        // ShowErrorMessageAndQuit returns, the undecrypted reply is what this
                        // method returns.
                        CommonHelper.ShowErrorMessageAndQuit();
                    }
                    else
                    {
                        retString = sbReturnValue.ToString();
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // paramData is logged as it stands at the moment of failure, so it shows whichever
                // standard keys were added before the exception.
                WriteRuntimeLog("调用服务器请求[PostWebRequest]异常，请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：" + ex.Message);
            }
            finally
            {
                try
                {
                    if (sr != null)
                        sr.Close();
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            return retString;
        }

        /// <summary>
        /// POST Web请求，不验证TradeFlag，不解密返回报文
        /// </summary>
        /// <param name="postUrl">请求链接</param>
        /// <returns>返回数据</returns>
        public static string PostWebRequestWithoutDecrypt(string postUrl)
        {
			CommonHelper.CheckDebuggerPresent();

            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            string retString = string.Empty;
            // Built locally, so the Add calls below cannot meet keys that are already present; the
            // body holds only the three standard fields.
            Dictionary<string, string> paramData = new Dictionary<string, string>();

            HttpWebResponse response = null;
            StreamReader sr = null;
            try
            {
                #region 业务报文加密服务添加

                paramData.Add("TradeVersion", GlobalValues.Version);//客户端版本
                paramData.Add("dse_sessionId", GlobalValues.SessionId);
                // Pre-increment on shared state: with PageId at 5 this sends "6" and leaves 6
                // stored. The counter stays advanced even if the request then fails.
                paramData.Add("dse_pageId", (++GlobalValues.PageId).ToString());
                // No Credential is added and no decrypt step follows, so the reply is returned
                // exactly as the server sent it.
                var date = Encoding.UTF8.GetBytes(TransParamData(paramData));
                #endregion

                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                // DefaultValues.RequestOverTime is assigned without scaling, so it is already
                // taken as milliseconds, unlike the login timeout, which is multiplied by 1000.
                request.Timeout = DefaultValues.RequestOverTime;
                request.ReadWriteTimeout = DefaultValues.RequestOverTime;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = date.Length;
                request.CookieContainer = getCookie();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                retString = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                // Failures are logged with dse_sessionId masked and the empty string is returned.
                WriteRuntimeLog("调用服务器请求[PostWebRequest]异常，请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：" + ex.Message);
            }
            finally
            {
                try
                {
                    if (sr != null)
                        sr.Close();
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            return retString;
        }

        /// <summary>
        /// POST Web请求
        /// </summary>
        /// <param name="postUrl">请求链接</param>
        /// <param name="paramData">上送参数</param>
        /// <param name="encoding">解码编码格式</param>
        /// <returns>返回数据</returns>
        public static string PostWebRequestWithoutDecrypt(string postUrl, Dictionary<string, string> paramData, Encoding encoding)
        {
			CommonHelper.CheckDebuggerPresent();

            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            string retString = string.Empty;
            HttpWebResponse response = null;
            StreamReader sr = null;
            try
            {
                #region 业务报文加密服务添加

                // The three standard fields go into the caller's dictionary; if any of these keys
                // is already there, Add throws and the call returns an empty string.
                paramData.Add("TradeVersion", GlobalValues.Version);//客户端版本
                paramData.Add("dse_sessionId", GlobalValues.SessionId);
                paramData.Add("dse_pageId", (++GlobalValues.PageId).ToString());
                // The body is still GBK-escaped ASCII sent as UTF-8 bytes; the encoding argument
                // has no effect on what is sent.
                var date = Encoding.UTF8.GetBytes(TransParamData(paramData));
                #endregion

                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Timeout = DefaultValues.RequestOverTime;
                request.ReadWriteTimeout = DefaultValues.RequestOverTime;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = date.Length;
                request.CookieContainer = getCookie();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                // Only the reply is decoded with the caller's encoding, e.g.
                // Encoding.GetEncoding("gbk") for a GBK page; a mismatch garbles non-ASCII
                // characters in the returned text.
                sr = new StreamReader(response.GetResponseStream(), encoding);
                retString = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                WriteRuntimeLog("调用服务器请求[PostWebRequest]异常，请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：" + ex.Message);
            }
            finally
            {
                try
                {
                    if (sr != null)
                        sr.Close();
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            return retString;
        }

        /// <summary>
        /// POST Web请求
        /// </summary>
        /// <param name="postUrl">请求链接</param>
        /// <param name="paramData">参数</param>
        /// <param name="isCheckTradeFlag">是否检查信息代码信息，用于交给交易流水自动记录信息日志</param>
        /// <param name="isCheckTradeFlag1">是否检查信息代码信息1</param>
        /// <returns>返回数据</returns>
        public static string PostWebRequest(string postUrl, Dictionary<string, string> paramData, bool isCheckTradeFlag, bool isCheckTradeFlag1)
        {
			CommonHelper.CheckDebuggerPresent();

            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            string retString = string.Empty;
            HttpWebResponse response = null;
            StreamReader sr = null;
            // Per-request value for the Credential field and the decrypt step below.
            string session = Guid.NewGuid().ToString().Replace("-", string.Empty);
            try
            {
                #region 业务报文加密服务添加

                // Standard fields plus, when decrypting, Credential are added to the caller's
                // dictionary; a caller-supplied key with any of these names makes Add throw and
                // the method return an empty string.
                paramData.Add("dse_sessionId", GlobalValues.SessionId);
                paramData.Add("TradeVersion", GlobalValues.Version);//客户端版本
                // Advances the shared page counter before it is sent, e.g. PageId 9 sends "10".
                paramData.Add("dse_pageId", (++GlobalValues.PageId).ToString());
                if (DefaultValues.IsDecryptResponse)
                {
                    paramData.Add("Credential", session);//唯一码，用于对Http的Response返回进行加密
                }
                var date = Encoding.UTF8.GetBytes(TransParamData(paramData));
                #endregion

                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Timeout = DefaultValues.RequestOverTime;
                request.ReadWriteTimeout = DefaultValues.RequestOverTime;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = date.Length;
                request.CookieContainer = getCookie();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                retString = sr.ReadToEnd();

                #region 请求返回结果解密处理
                if (DefaultValues.IsDecryptResponse)
                {
                    // Same 1,024,000-character output buffer as the other dictionary-based
                    // decrypting requests.
                    StringBuilder sbReturnValue = new StringBuilder(1024 * 1000);
                    NativeMethods.GetDecryptContent(retString, session, sbReturnValue);
                    if (string.IsNullOrEmpty(sbReturnValue.ToString()))
                    {
                        WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回报文解密失败。报文为：" + retString);
                        CommonHelper.ShowErrorMessageAndQuit();
                    }
                    else
                    {
                        retString = sbReturnValue.ToString();
                    }
                }
                #endregion

                #region 处理弹出MessageBox事件
                // TradeFlag handling runs only when the caller asks for it and there is text; an
                // empty reply from a failed read or decrypt skips it.
                if (isCheckTradeFlag && !string.IsNullOrEmpty(retString))
                {
                    // Any exception while parsing or handling the reply, such as text that is not
                    // BasicResponse JSON, returns the reply unchanged. That return still runs the
                    // outer finally, so the reader and response are closed.
                    try
                    {
                        #region 信息提示
                        Action action = null;
                        // Only TradeFlag "1" (a message) and "3" (end of session) lead to UI
                        // actions; any other value, including null, returns the reply with no
                        // further action.
                        BasicResponse result = CommonHelper.JsonDeserialize<BasicResponse>(retString);
                        if (result.TradeFlag == "1")//信息提示
                        {
                            // With isCheckTradeFlag1 false, TradeFlag 1 is ignored entirely:
                            // nothing is logged and no message is shown.
                            if (isCheckTradeFlag1)
                            {
                                WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回TradeFlag为1。");
                                // An empty or "0" ErrorCode shows ErrorMsg alone; any other code
                                // first goes through the dictionary lookup below.
                                if (string.IsNullOrEmpty(result.ErrorCode) || result.ErrorCode == "0")
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast(result.ErrorMsg);
                                }
                                else
                                {
                                    #region 银指通字典替换判断
                                    // ChangeErrMsg maps the code and message to replacement text;
                                    // an empty result means there is no mapping. In that case code
                                    // E01 is shown as 信息代码：E01, then a new line, then 提示信息：
                                    // followed by ErrorMsg.
                                    string yztDicErrMsg = CommonHelper.ChangeErrMsg(result.ErrorCode, result.ErrorMsg);
                                    if (!yztDicErrMsg.Equals(""))
                                    {
                                        CommonViewModel.CTSMessageBoxShowBroadcast(yztDicErrMsg);
                                    }
                                    else { 
                                        CommonViewModel.CTSMessageBoxShowBroadcast("信息代码：" + result.ErrorCode + Environment.NewLine + "提示信息：" + result.ErrorMsg);
                                    }
                                    #endregion
                                }
                            }
                        }
                        else if (result.TradeFlag == "3")//系统信息
                        {
                            // Logged before anything is queued, so the log entry exists even if
                            // the UI work later fails.
                            WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回TradeFlag为3。");

                            // This method may run off the UI thread, so window and message work
                            // goes through the application dispatcher at ContextIdle, which runs
                            // after higher-priority UI work, and this method does not wait for it.
                            Dispatcher dispatcherSend = Application.Current.Dispatcher;
                            if (action == null)
                            {
                                // The closure captures result, so the queued work shows the
                                // ErrorMsg of this reply even after the method has returned.
                                action = () =>
                                {
                                    //处理时间过长业务配置处，防止报错发生
                                    var windowList = new List<Window>(GlobalValues.OpenedWindow);
                                    // The loop runs over a copy, so a window whose closing changes
                                    // GlobalValues.OpenedWindow does not break the enumeration;
                                    // null entries are skipped.
                                    foreach (var window in windowList)
                                    {
                                        if (window == null)
                                        {
                                            continue;
                                        }
                                        window.Close();
                                    }
                                    windowList.Clear();
                                    windowList = null;
                                    // The shared list is emptied after every window has been
                                    // closed, whatever the close handlers did to it in the
                                    // meantime.
                                    GlobalValues.OpenedWindow.Clear();

                                    // A second ContextIdle post queues logout and the message
                                    // behind the work that the window closes posted at the same or
                                    // higher priority, instead of running them inside this pass.
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        // If a timeout message box is already open, both logout
                                        // and this message are skipped.
                                        if (!GlobalValues.IsOverTimeMessageBoxShowing)
                                        {
                                            CommonViewModel.LogoutWithErrorBroadcast(string.Empty);
                                            CommonViewModel.CTSMessageBoxShowBroadcast(result.ErrorMsg);
                                        }
                                    }), DispatcherPriority.ContextIdle);
                                };
                            }
                            // BeginInvoke only queues the work; the reply is returned to the
                            // caller at once, before any window closes.
                            dispatcherSend.BeginInvoke(action, DispatcherPriority.ContextIdle);
                        }
                        #endregion
                    }
                    catch
                    {
                        return retString;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Network, timeout, certificate and duplicate-key failures all end here; the log
                // masks Credential and dse_sessionId and the method returns an empty string.
                WriteRuntimeLog("调用服务器请求[PostWebRequest]异常，请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：" + ex.Message);
            }
            finally
            {
                try
                {
                    if (sr != null)
                        sr.Close();
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            return retString;
        }

        /// <summary>
        /// POST Web请求，不带MessageBox弹框处理
        /// </summary>
        /// <param name="postUrl">请求链接</param>
        /// <param name="paramData">参数</param>
        /// <param name="isCheckTradeFlag">是否检查信息代码信息，用于交给交易流水自动记录信息日志</param>
        /// <param name="isCheckTradeFlag1">是否检查信息代码信息1</param>
        /// <returns>返回数据</returns>
        public static string PostWebRequestWithoutMessageBox(string postUrl, Dictionary<string, string> paramData, bool isCheckTradeFlag, bool isCheckTradeFlag1)
        {
			CommonHelper.CheckDebuggerPresent();

            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            string retString = string.Empty;
            HttpWebResponse response = null;
            StreamReader sr = null;
            // Per-request Credential value that both the request body and the decrypt step use.
            string session = Guid.NewGuid().ToString().Replace("-", string.Empty);
            try
            {
                #region 业务报文加密服务添加

                paramData.Add("dse_sessionId", GlobalValues.SessionId);
                paramData.Add("TradeVersion", GlobalValues.Version);//客户端版本
                // Advances the shared page counter, so every call of this method, successful or
                // not, consumes one page id.
                paramData.Add("dse_pageId", (++GlobalValues.PageId).ToString());
                if (DefaultValues.IsDecryptResponse)
                {
                    paramData.Add("Credential", session);//唯一码，用于对Http的Response返回进行加密
                }
                var date = Encoding.UTF8.GetBytes(TransParamData(paramData));
                #endregion

                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Timeout = DefaultValues.RequestOverTime;
                request.ReadWriteTimeout = DefaultValues.RequestOverTime;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = date.Length;
                request.CookieContainer = getCookie();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                retString = sr.ReadToEnd();

                #region 请求返回结果解密处理
                if (DefaultValues.IsDecryptResponse)
                {
                    // Output buffer of 1,024,000 characters for the decrypted reply.
                    StringBuilder sbReturnValue = new StringBuilder(1024 * 1000);
                    NativeMethods.GetDecryptContent(retString, session, sbReturnValue);
                    if (string.IsNullOrEmpty(sbReturnValue.ToString()))
                    {
                        WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回报文解密失败。报文为：" + retString);
                        CommonHelper.ShowErrorMessageAndQuit();
                    }
                    else
                    {
                        retString = sbReturnValue.ToString();
                    }
                }
                #endregion

                #region 处理弹出MessageBox事件
                // Handled as in PostWebRequest except for TradeFlag 1 with an ErrorCode other than
                // empty or "0": that case is only logged, with no message box and no ChangeErrMsg
                // lookup.
                if (isCheckTradeFlag && !string.IsNullOrEmpty(retString))
                {
                    try
                    {
                        #region 信息提示
                        Action action = null;
                        BasicResponse result = CommonHelper.JsonDeserialize<BasicResponse>(retString);
                        if (result.TradeFlag == "1")//信息提示
                        {
                            if (isCheckTradeFlag1)
                            {
                                WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回TradeFlag为1。");
                                // Only an empty or "0" code shows ErrorMsg; other codes stop after
                                // the log line above.
                                if (string.IsNullOrEmpty(result.ErrorCode) || result.ErrorCode == "0")
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast(result.ErrorMsg);
                                }
                            }
                        }
                        else if (result.TradeFlag == "3")//系统信息
                        {
                            WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回TradeFlag为3。");

                            // TradeFlag 3 still closes every open window, logs out and shows
                            // ErrorMsg, the same as in the other PostWebRequest variants.
                            Dispatcher dispatcherSend = Application.Current.Dispatcher;
                            if (action == null)
                            {
                                action = () =>
                                {
                                    //处理时间过长业务配置处，防止报错发生
                                    var windowList = new List<Window>(GlobalValues.OpenedWindow);
                                    foreach (var window in windowList)
                                    {
                                        if (window == null)
                                        {
                                            continue;
                                        }
                                        window.Close();
                                    }
                                    windowList.Clear();
                                    windowList = null;
                                    GlobalValues.OpenedWindow.Clear();

                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        if (!GlobalValues.IsOverTimeMessageBoxShowing)
                                        {
                                            CommonViewModel.LogoutWithErrorBroadcast(string.Empty);
                                            CommonViewModel.CTSMessageBoxShowBroadcast(result.ErrorMsg);
                                        }
                                    }), DispatcherPriority.ContextIdle);
                                };
                            }
                            dispatcherSend.BeginInvoke(action, DispatcherPriority.ContextIdle);
                        }
                        #endregion
                    }
                    catch
                    {
                        // A parse or handling error returns the reply unchanged, and the outer
                        // finally still closes the reader and response.
                        return retString;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Failures are logged with masked session fields, and the method returns an empty
                // string.
                WriteRuntimeLog("调用服务器请求[PostWebRequest]异常，请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：" + ex.Message);
            }
            finally
            {
                try
                {
                    if (sr != null)
                        sr.Close();
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            return retString;
        }

        /// <summary>
        /// POST Web请求，不需要参数
        /// </summary>
        /// <param name="postUrl">请求链接</param>
        /// <param name="isCheckTradeFlag">是否检查信息代码信息，用于交给交易流水自动记录信息日志</param>
        /// <param name="isCheckTradeFlag1">是否检查信息代码信息1</param>
        /// <returns>返回数据</returns>
        public static string PostWebRequest(string postUrl, bool isCheckTradeFlag, bool isCheckTradeFlag1)
        {
			CommonHelper.CheckDebuggerPresent();

            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            string retString = string.Empty;
            // A fresh dictionary holding only the standard fields and, when decrypting,
            // Credential; this overload sends no business parameters.
            Dictionary<string, string> paramData = new Dictionary<string, string>();
            HttpWebResponse response = null;
            StreamReader sr = null;
            string session = Guid.NewGuid().ToString().Replace("-", string.Empty);
            try
            {
                #region 业务报文加密服务添加

                paramData.Add("TradeVersion", GlobalValues.Version);//客户端版本
                paramData.Add("dse_sessionId", GlobalValues.SessionId);
                // Advances the shared page counter before sending, just as the other form requests
                // do.
                paramData.Add("dse_pageId", (++GlobalValues.PageId).ToString());
                if (DefaultValues.IsDecryptResponse)
                {
                    paramData.Add("Credential", session);//唯一码，用于对Http的Response返回进行加密
                }
                var date = Encoding.UTF8.GetBytes(TransParamData(paramData));
                #endregion

                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Timeout = DefaultValues.RequestOverTime;
                request.ReadWriteTimeout = DefaultValues.RequestOverTime;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = date.Length;
                request.CookieContainer = getCookie();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                retString = sr.ReadToEnd();

                #region 请求返回结果解密处理
                if (DefaultValues.IsDecryptResponse)
                {
                    // Ten times the buffer of the dictionary overloads: 1024 * 10000 = 10,240,000
                    // characters.
                    StringBuilder sbReturnValue = new StringBuilder(1024 * 10000);
                    NativeMethods.GetDecryptContent(retString, session, sbReturnValue);
                    if (string.IsNullOrEmpty(sbReturnValue.ToString()))
                    {
                        WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回报文解密失败。报文为：" + retString);
                        CommonHelper.ShowErrorMessageAndQuit();
                    }
                    else
                    {
                        retString = sbReturnValue.ToString();
                    }
                }
                #endregion

                #region 处理弹出MessageBox事件
                if (isCheckTradeFlag && !string.IsNullOrEmpty(retString))
                {
                    try
                    {
                        #region 信息提示
                        Action action = null;
                        BasicResponse result = CommonHelper.JsonDeserialize<BasicResponse>(retString);
                        if (result.TradeFlag == "1")//信息提示
                        {
                            if (isCheckTradeFlag1)
                            {
                                WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回TradeFlag为1。");
                                // Unlike the dictionary overload, there is no ChangeErrMsg lookup:
                                // a non-zero code is always shown as the code and the message on
                                // two lines.
                                if (string.IsNullOrEmpty(result.ErrorCode) || result.ErrorCode == "0")
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast(result.ErrorMsg);
                                }
                                else
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast("信息代码：" + result.ErrorCode + Environment.NewLine + "提示信息：" + result.ErrorMsg);
                                }
                            }
                        }
                        else if (result.TradeFlag == "3")//系统信息
                        {
                            WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回TradeFlag为3。");

                            Dispatcher dispatcherSend = Application.Current.Dispatcher;
                            if (action == null)
                            {
                                action = () =>
                                {
                                    //处理时间过长业务配置处，防止报错发生
                                    var windowList = new List<Window>(GlobalValues.OpenedWindow);
                                    foreach (var window in windowList)
                                    {
                                        if (window == null)
                                        {
                                            continue;
                                        }
                                        window.Close();
                                    }
                                    windowList.Clear();
                                    windowList = null;
                                    // After the windows are closed, the shared open-window list is
                                    // cleared, as in the other variants.
                                    GlobalValues.OpenedWindow.Clear();

                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        if (!GlobalValues.IsOverTimeMessageBoxShowing)
                                        {
                                            CommonViewModel.LogoutWithErrorBroadcast(string.Empty);
                                            CommonViewModel.CTSMessageBoxShowBroadcast(result.ErrorMsg);
                                        }
                                    }), DispatcherPriority.ContextIdle);
                                };
                            }
                            dispatcherSend.BeginInvoke(action, DispatcherPriority.ContextIdle);
                        }
                        #endregion
                    }
                    catch
                    {
                        // Reply returned unchanged when it cannot be parsed or handled.
                        return retString;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Failure is logged and the empty string is returned.
                WriteRuntimeLog("调用服务器请求[PostWebRequest]异常，请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：" + ex.Message);
            }
            finally
            {
                try
                {
                    if (sr != null)
                        sr.Close();
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            return retString;
        }

        /// <summary>
        /// POST Web请求,专用于网银模拟登录使用
        /// </summary>
        /// <param name="postUrl">url</param>
        /// <param name="isCheckTradeFlag">是否检查信息代码信息，用于交给交易流水自动记录信息日志</param>
        /// <param name="isCheckTradeFlag1">是否检查信息代码信息1</param>
        /// <returns></returns>
        public static string PostWebRequestForSimGame(string postUrl, bool isCheckTradeFlag, bool isCheckTradeFlag1)
        {
			CommonHelper.CheckDebuggerPresent();
            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            string retString = string.Empty;
            Dictionary<string, string> paramData = new Dictionary<string, string>();
            HttpWebResponse response = null;
            StreamReader sr = null;
            string session = Guid.NewGuid().ToString().Replace("-", string.Empty);
            try
            {
                #region 业务报文加密服务添加

                paramData.Add("TradeVersion", GlobalValues.Version);//客户端版本
                paramData.Add("dse_sessionId", GlobalValues.SessionId);
                paramData.Add("dse_pageId", (++GlobalValues.PageId).ToString());
                if (DefaultValues.IsDecryptResponse)
                {
                    paramData.Add("Credential", session);//唯一码，用于对Http的Response返回进行加密
                }
                // simFlag "1" is added after Credential on every call; apart from this field the
                // body matches the parameterless PostWebRequest.
                paramData.Add("simFlag", "1");
                var date = Encoding.UTF8.GetBytes(TransParamData(paramData));
                #endregion

                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Timeout = DefaultValues.RequestOverTime;
                request.ReadWriteTimeout = DefaultValues.RequestOverTime;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = date.Length;
                request.CookieContainer = getCookie();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                retString = sr.ReadToEnd();

                #region 请求返回结果解密处理
                if (DefaultValues.IsDecryptResponse)
                {
                    // Same 10,240,000-character decrypt buffer as the parameterless
                    // PostWebRequest.
                    StringBuilder sbReturnValue = new StringBuilder(1024 * 10000);
                    NativeMethods.GetDecryptContent(retString, session, sbReturnValue);
                    if (string.IsNullOrEmpty(sbReturnValue.ToString()))
                    {
                        WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回报文解密失败。报文为：" + retString);
                        CommonHelper.ShowErrorMessageAndQuit();
                    }
                    else
                    {
                        retString = sbReturnValue.ToString();
                    }
                }
                #endregion


                #region 处理弹出MessageBox事件
                if (isCheckTradeFlag && !string.IsNullOrEmpty(retString))
                {
                    try
                    {
                        #region 信息提示
                        Action action = null;
                        BasicResponse result = CommonHelper.JsonDeserialize<BasicResponse>(retString);
                        if (result.TradeFlag == "1")//信息提示
                        {
                            if (isCheckTradeFlag1)
                            {
                                WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回TradeFlag为1。");
                                // TradeFlag 1 messages are shown the same way as in the
                                // parameterless overload, with no dictionary substitution.
                                if (string.IsNullOrEmpty(result.ErrorCode) || result.ErrorCode == "0")
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast(result.ErrorMsg);
                                }
                                else
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast("信息代码：" + result.ErrorCode + Environment.NewLine + "提示信息：" + result.ErrorMsg);
                                }
                            }
                        }
                        else if (result.TradeFlag == "3")//系统信息
                        {
                            WriteRuntimeLog("调用方法[PostWebRequest]异常,请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：Response返回TradeFlag为3。");

                            Dispatcher dispatcherSend = Application.Current.Dispatcher;
                            if (action == null)
                            {
                                action = () =>
                                {
                                    //处理时间过长业务配置处，防止报错发生
                                    var windowList = new List<Window>(GlobalValues.OpenedWindow);
                                    foreach (var window in windowList)
                                    {
                                        if (window == null)
                                        {
                                            continue;
                                        }
                                        window.Close();
                                    }
                                    windowList.Clear();
                                    windowList = null;
                                    GlobalValues.OpenedWindow.Clear();
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        if (!GlobalValues.IsOverTimeMessageBoxShowing)
                                        {
                                            CommonViewModel.LogoutWithErrorBroadcast(string.Empty);
                                            CommonViewModel.CTSMessageBoxShowBroadcast(result.ErrorMsg);
                                        }
                                    }), DispatcherPriority.ContextIdle);
                                };
                            }
                            dispatcherSend.BeginInvoke(action, DispatcherPriority.ContextIdle);
                        }
                        #endregion
                    }
                    catch
                    {
                        return retString;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Logs the masked parameters, including simFlag, and returns an empty string.
                WriteRuntimeLog("调用服务器请求[PostWebRequest]异常，请求URL：" + postUrl + "，上送参数：" + TransParamDataWithoutEncode(paramData) + "，异常信息：" + ex.Message);
            }
            finally
            {
                try
                {
                    if (sr != null)
                        sr.Close();
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            return retString;
        }
        /// <summary>
        /// POST Web请求，获取验证码图片
        /// </summary>
        /// <param name="postUrl">请求链接</param>
        /// <param name="paramData">参数</param>
        /// <returns>返回数据</returns>
        public static Image PostWebRequestToValidateCodeImage(string postUrl, Dictionary<string, string> paramData)
        {
			CommonHelper.CheckDebuggerPresent();

            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            Image img = null;
            HttpWebResponse response = null;
            try
            {
                // The caller's dictionary is sent as given: no version, session, page id or
                // Credential is added, so it is left unchanged.
                var date = Encoding.UTF8.GetBytes(TransParamData(paramData));
                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Timeout = DefaultValues.RequestOverTime;
                request.ReadWriteTimeout = DefaultValues.RequestOverTime;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = date.Length;
                request.CookieContainer = getCookie();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                // The reply bytes are read as an image; a reply GDI+ cannot decode, such as an
                // error page, throws, and the method returns null.
                img = Image.FromStream(response.GetResponseStream());
            }
            catch (Exception ex)
            {
                // Only the URL is logged; the parameters of this request are not.
                WriteRuntimeLog("调用服务器图片请求[PostWebRequestToValidateCodeImage]异常，请求URL：" + postUrl + "，异常信息：" + ex.Message);
            }
            finally
            {
                try
                {
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            return img;
        }

        /// <summary>
        /// POST Web请求，获取图片
        /// </summary>
        /// <param name="postUrl">请求链接</param>
        /// <returns>返回数据</returns>
        public static Image PostWebRequestToImage(string postUrl)
        {
			CommonHelper.CheckDebuggerPresent();

            //设置使用TLS标准进行HTTPS加密
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            // 指定回调函数，验证服务器证书
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            Image img = null;
            // Carries only the standard fields, and it also advances the shared page id.
            Dictionary<string, string> paramData = new Dictionary<string, string>();
            HttpWebResponse response = null;
            try
            {
                #region 业务报文加密服务添加

                paramData.Add("TradeVersion", GlobalValues.Version);//客户端版本
                paramData.Add("dse_sessionId", GlobalValues.SessionId);
                paramData.Add("dse_pageId", (++GlobalValues.PageId).ToString());
                var date = Encoding.UTF8.GetBytes(TransParamData(paramData));
                #endregion

                var request = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                request.Timeout = DefaultValues.RequestOverTime;
                request.ReadWriteTimeout = DefaultValues.RequestOverTime;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = date.Length;
                request.CookieContainer = getCookie();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(date, 0, date.Length);
                    stream.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                // No decryption step; the reply bytes go straight to Image.FromStream.
                img = Image.FromStream(response.GetResponseStream());
            }
            catch (Exception ex)
            {
                WriteRuntimeLog("调用服务器图片请求[PostWebRequestToImage]异常，请求URL：" + postUrl + "，异常信息：" + ex.Message);
            }
            finally
            {
                try
                {
                    if (response != null)
                        response.Close();
                }
                catch
                { }
            }
            // null on any failure, so callers must check before using the image.
            return img;
        }

        /// <summary>
        /// 证书验证回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // Only a handshake with no chain, name or availability errors is examined further; any
            // other case is logged and rejected without showing the quit dialog.
            if (errors == SslPolicyErrors.None)
            {
                // With IsCheckCertificate off, the platform's standard validation is the only
                // check applied.
                if (!DefaultValues.IsCheckCertificate)
                    return true;
                // The leaf certificate's Subject must contain a fixed organization component; on a
                // mismatch the Subject is logged, ShowErrorMessageAndQuit is called and the
                // connection is refused.
                if (!certificate.Subject.Contains("O=Sample Finance Group"))
                {
                    WriteRuntimeLog("Certificate check false。certificate.Subject为" + certificate.Subject);
                    CommonHelper.ShowErrorMessageAndQuit();
                    return false; // not valid
                }
                //检查根证书公钥
                if (!CheckRootCertPublicKey(chain))
                {
                    // A matching Subject is not enough: the chain's root public key must also be
                    // in the configured list, otherwise the same log, quit and refuse path
                    // follows.
                    WriteRuntimeLog("Certificate check false[bind pubKey]。certificate.Subject为" + certificate.Subject);

                    CommonHelper.ShowErrorMessageAndQuit();
                    return false; // not valid
                }
                return true;
            }
            // Refusing the certificate makes the request fail with a WebException, which the
            // calling method catches and logs, so the caller gets an empty string or a null image.
            WriteRuntimeLog("Certificate error:" + errors);

            return false;
        }

        /// <summary>
        /// 根据根证书的公钥判断是否正确
        /// </summary>
        /// <param name="chain"></param>
        /// <returns></returns>
        private static bool CheckRootCertPublicKey(X509Chain chain)
        {
            // An empty chain gives false.
            if (chain.ChainElements.Count > 0)
            {
                // X509Chain lists its elements from the leaf upward, so the last element is the
                // root, or the topmost certificate that chain building reached.
                var element = chain.ChainElements[chain.ChainElements.Count - 1];
                var cert = element.Certificate;
                // Verify checks that certificate under the default chain policy; if it fails, the
                // key list is never consulted and the result is false.
                if (cert.Verify())
                {
                    // Format(false) renders the encoded key bytes as a single line of text. Each
                    // DefaultValues.rootCertPubkey entry is compared with an exact, case-sensitive
                    // string match, so the stored strings must use this same formatting.
                    var encodedkeyValueOfRootCert = cert.PublicKey.EncodedKeyValue.Format(false);
                    foreach (string s in DefaultValues.rootCertPubkey)
                    {
                        if (s.Equals(encodedkeyValueOfRootCert))
                            return true;
                    }
                }
            }
            // Reached for an empty chain, a failed Verify, or a key that matches no configured
            // entry.
            return false;
        }

        /// <summary>
        /// 转换字典形式的URL加密格式数据
        /// </summary>
        /// <param name="paramDatas"></param>
        /// <returns></returns>
        public static string TransParamData(Dictionary<string, string> paramDatas)
        {
            // Builds key=value pairs joined by &: {a: "x y", b: "1"} gives a=x+y&b=1, and a value
            // of 中 becomes %d6%d0 from its two GBK bytes. Keys are inserted without escaping, and
            // an empty dictionary gives an empty string.
            string retString = string.Empty;
            int iIndex = 0;
            foreach (KeyValuePair<string, string> kvp in paramDatas)
            {
                string key = kvp.Key;
                string jsonValue = kvp.Value;

                // The first pair has no leading &, and each later pair is appended with one.
                if (iIndex == 0)
                    retString = key + "=" + HttpUtility.UrlEncode(jsonValue, Encoding.GetEncoding("gbk"));
                else
                    retString = retString + "&" + key + "=" + HttpUtility.UrlEncode(jsonValue, Encoding.GetEncoding("gbk"));
                iIndex++;
            }
            return retString;
        }

        /// <summary>
        /// 转换字典形式的URL加密格式数据,不编码
        /// </summary>
        /// <param name="paramDatas"></param>
        /// <returns></returns>
        private static string TransParamDataWithoutEncode(Dictionary<string, string> paramDatas)
        {
            // Produces the log form of the parameters: the same key=value&... layout with values
            // left unescaped, e.g. TradeVersion=1.0&dse_sessionId=***.
            string retString = string.Empty;
            int iIndex = 0;
            foreach (KeyValuePair<string, string> kvp in paramDatas)
            {
                string key = kvp.Key;
                string jsonValue = kvp.Value;
                // Masking is by exact key name, so only Credential and dse_sessionId are hidden;
                // every other key, including those the caller adds, is logged with its real value.
                if (key == "Credential" || key == "dse_sessionId")
                    jsonValue = "***";

                if (iIndex == 0)
                    retString = key + "=" + jsonValue;
                else
                    retString = retString + "&" + key + "=" + jsonValue;
                iIndex++;
            }
            return retString;
        }

        /// <summary>
        /// 打印请求异常日志
        /// </summary>
        /// <param name="msg"></param>
        private static void WriteRuntimeLog(string msg)
        {
            // Every entry from this class starts with [RequestHelper], so its lines can be told
            // apart in the shared runtime log.
            LogHelper.WriteRuntimeLog("[RequestHelper] " + msg);
        }

        private static CookieContainer getCookie()
        {
            // Returns a new container on each call that holds one X-Tag cookie: its value is
            // "gray" when GlobalValues.IsGray is the string "1", and "0" otherwise.
            CookieContainer cookie = new CookieContainer();
            Cookie newCookie = new Cookie();
            newCookie.Name = "X-Tag";
            newCookie.Value = "0";
            if (GlobalValues.IsGray == "1")
            {
                newCookie.Value = "gray";
            }
            // Removes the scheme from ServerRoot and keeps the part before the first colon: a root
            // with host srv and port 8443 becomes "srv:8443", and the split leaves "srv" as the
            // cookie domain.
            string serverAddress = DefaultValues.ServerRoot.Replace("http://", "").Replace("https://","");
            string[] serverArray = serverAddress.Split(':');
            newCookie.Domain = serverArray[0].ToString();
            // The container sends this cookie only to requests whose host matches that domain.
            cookie.Add(newCookie);

            return cookie;
        }

}
}
