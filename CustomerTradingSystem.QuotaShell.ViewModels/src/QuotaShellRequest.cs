/*
 * Sends unlock, area-change and help-text requests to URLs built on DefaultValues.ServerRoot, and
 * turns the replies into response objects or shared global data. UnlockRequest and
 * AreaChangeRequest post a small form through RequestHelper.PostWebRequest and deserialize the
 * JSON reply. They return null when the reply is empty or cannot be parsed, so callers must treat
 * null as a failed call. EntrustTradeHelpIntrosRequest returns nothing: it writes help entries
 * into the shared GlobalValues.EntrustTradeHelpIntros dictionary, using an embedded text resource
 * when the service gives nothing usable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows;

using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.QuotaShell.ViewModels
{
    public class QuotaShellRequest
    {
        /// <summary>
        /// 解锁请求
        /// </summary>
        /// <param name="randomId"></param>
        /// <param name="logonCardNum"></param>
        /// <param name="safeInfo"></param>
        /// <returns></returns>
        public static UnlockResponse UnlockRequest(string randomId, string logonCardNum, string safeInfo)
        {
            var parameters = new Dictionary<string, string>();

            parameters.Add("randomId", randomId);
            parameters.Add("logonCardNum", logonCardNum);

            // safeInfo is read as '&'-separated key=value items, each split at its first '=', so
            // "a=1&b=x=y" adds a→"1" and b→"x=y". Empty items from "&&" or a trailing '&' are
            // skipped. Each kept item must contain '=', or Substring gets -1 and throws. No key
            // may repeat or equal randomId or logonCardNum, because Dictionary.Add throws on a
            // duplicate key.
            string[] safeInfoArr = safeInfo.Split('&');
            foreach (string item in safeInfoArr)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    string key = item.Substring(0, item.IndexOf('='));
                    string value = item.Substring(item.IndexOf('=') + 1);
                    parameters.Add(key, value);
                }
            }

            string responseStr = RequestHelper.PostWebRequest(Common.Models.DefaultValues.ServerRoot + Common.Models.GlobalValues.UnLockUrl, parameters, true, true);
            // An empty reply and an unparseable reply both end in null, and OnUnlock in the unlock
            // view model treats null as a network error.
            if (string.IsNullOrEmpty(responseStr))
            {
                return null;
            }
            var response = new UnlockResponse();
            try
            {
                response = CommonHelper.JsonDeserialize<UnlockResponse>(responseStr);
            }
            catch
            {
                response =  null;
            }
            return response;
        }

        /// <summary>
        /// 机构切换
        /// </summary>
        /// <param name="areacode"></param>
        /// <returns></returns>
        public static AreaChangeResponse AreaChangeRequest(string areacode)
        {
            var parameters = new Dictionary<string, string>();

            parameters.Add("areacode", areacode);

            string responseStr = RequestHelper.PostWebRequest(Common.Models.DefaultValues.ServerRoot + Common.Models.GlobalValues.AreaChangeUrl, parameters, true, true);
            if (string.IsNullOrEmpty(responseStr))
            {
                return null;
            }
            AreaChangeResponse response;
            try
            {
                response = CommonHelper.JsonDeserialize<AreaChangeResponse>(responseStr);
            }
            catch
            {
                response = null;
            }
            return response;
        }

        /// <summary>
        /// 委托交易手工委托帮助信息
        /// </summary>
        public static void EntrustTradeHelpIntrosRequest()
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("Interface", "8");

            var responseStr = RequestHelper.PostWebRequestWithoutDecrypt(Common.Models.DefaultValues.ServerRoot + Common.Models.DefaultValues.EntrustTradeHelpService, parameters, Encoding.GetEncoding("GBK"));

            // 服务调用失败时，从本地拿去，暂定所有端都使用和P端相同的帮助信息
            if (string.IsNullOrEmpty(responseStr))
            {
                // The fallback is the EntrustHelpIntro.txt resource of the Common.Models assembly,
                // read with the system default encoding rather than GBK.
                var reader = new StreamReader(Application.GetResourceStream(new Uri("pack://application:,,,/CustomerTradingSystem.Common.Models;component/EntrustHelpIntro.txt")).Stream, Encoding.Default); 
                responseStr = reader.ReadToEnd();
            }
            else
            {
                // The deserialize inside this try only tests whether the reply is a JSON list of
                // EntrustHelpIntro; its result is discarded, and a failure swaps in the local
                // resource text.
                try
                {
                    // 判断服务返回值，不是json格式
                    CommonHelper.JsonDeserialize<List<Common.Models.EntrustHelpIntro>>(responseStr);
                }
                catch
                {
                    var reader = new StreamReader(Application.GetResourceStream(new Uri("pack://application:,,,/CustomerTradingSystem.Common.Models;component/EntrustHelpIntro.txt")).Stream, Encoding.Default); 
                    responseStr = reader.ReadToEnd();
                }
            }
            // Entries are upserted by Id: an Id already in the global dictionary gets its text
            // replaced, and an Id repeated within the list keeps its last text. Any exception
            // here, including one from the fallback text, is swallowed and leaves the entries
            // written before it in place.
            try
            {
                List<Common.Models.EntrustHelpIntro> helpIds = CommonHelper.JsonDeserialize<List<Common.Models.EntrustHelpIntro>>(responseStr);
                foreach (Common.Models.EntrustHelpIntro info in helpIds)
                {
                    if (Common.Models.GlobalValues.EntrustTradeHelpIntros.ContainsKey(info.Id))
                    {
                        Common.Models.GlobalValues.EntrustTradeHelpIntros[info.Id] = info.Intro;
                    }
                    else
                    {
                        Common.Models.GlobalValues.EntrustTradeHelpIntros.Add(info.Id, info.Intro);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
