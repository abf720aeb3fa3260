/*
 * Sends the login-phase calls to the server and turns each JSON reply into a typed object. Each
 * method builds its URL from DefaultValues.ServerRoot plus a service path, posts through
 * RequestHelper, and hands the reply to CommonHelper.JsonDeserialize. A null or empty reply, or
 * any exception while deserializing, makes the method return null, so callers must null-check
 * rather than catch. Nothing is stored between calls, since every method is static and works only
 * on its arguments. SendRequest takes FileMap and FileID arguments, the same two fields LoginCheck
 * returns.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using System.Collections.Generic;

namespace CustomerTradingSystem.Login.ViewModels
{
    public class LoginRequest
    {
        /// <summary>
        /// 请求启动参数
        /// </summary>
        /// <returns></returns>
        public static StartInfoResponse GetStartInfoRequest()
        {
            // The start-info request carries no parameters, only the URL and two false flags that
            // are handed to PostWebRequest as they are.
            string responseManager = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + DefaultValues.StartInfoPath, false, false);
            if (string.IsNullOrEmpty(responseManager))
            {
                return null;
            }
            else
            {
                try
                {
                    StartInfoResponse startInfoResponse = CommonHelper.JsonDeserialize<StartInfoResponse>(responseManager);

                    return startInfoResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Posts the key with Interface fixed at 9 and returns the FileMap and FileID pair, or null
        /// on an empty or unreadable reply.
        /// </summary>
        public static LoginCheckResponse LoginCheck(string key)
        {
            //构造参数
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("key", key);
            parameters.Add("Interface", "9");
            //参数格式：Key=Value的格式，默认并多半时&
            string responseManager = RequestHelper.PostWebRequestWithoutInfo(DefaultValues.ServerRoot + DefaultValues.LoginCheckService, parameters);

            if (string.IsNullOrEmpty(responseManager))
            {
                return null;
            }
            else
            {

                try
                {
                    LoginCheckResponse lcr = CommonHelper.JsonDeserialize<LoginCheckResponse>(responseManager);

                    return lcr;
                }
                catch
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// 发送请求
        /// </summary>
        /// <param name="netType"></param>
        /// <param name="_IEVersionFlag"></param>
        /// <param name="randomId"></param>
        /// <param name="logonCardNum"></param>
        /// <param name="RandomKey"></param>
        /// <param name="FileMap"></param>
        /// <param name="FileID"></param>
        /// <param name="safeInfo">安全控件的信息</param>
        /// <returns></returns>
        public static LoginResponse SendRequest(string netType, string _IEVersionFlag, string randomId, string logonCardNum, string RandomKey, string FileMap, string FileID, string safeInfo)
        {
            //构造参数
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            parameters.Add("netType", netType);
            parameters.Add("_IEVersionFlag", _IEVersionFlag);
            //安全控件传过来的随机数
            parameters.Add("randomId", randomId);
            //客户账号
            parameters.Add("logonCardNum", logonCardNum);
            //产生的随机数
            parameters.Add("RandomKey", RandomKey);
            parameters.Add("FileMap", FileMap);
            parameters.Add("FileID", FileID);

            //加载安全控件中的多个参数
            string[] safeInfoArr = safeInfo.Split('&');
            // Each &-separated piece becomes one extra form field; for example "a=1&b=x=y" adds a
            // with value 1 and b with value x=y.
            foreach (string newInfo in safeInfoArr)
            {
                // Empty pieces, such as those from a trailing or doubled &, are skipped; safeInfo
                // itself must not be null or Split throws.
                if (!string.IsNullOrEmpty(newInfo))
                {
                    // The split is at the first '=', so later '=' signs stay in the value; a piece
                    // with no '=' makes IndexOf return -1 and Substring throw.
                    string keyname = newInfo.Substring(0, newInfo.IndexOf('='));
                    string keyvalue = newInfo.Substring(newInfo.IndexOf('=') + 1);
                    // Dictionary.Add throws ArgumentException on a repeated key, so safeInfo must
                    // not repeat a name or reuse any of the seven fixed names added above.
                    parameters.Add(keyname, keyvalue);
                }
            }

            //参数格式：Key=Value的格式，默认并多半时&

            string responseManager = RequestHelper.PostWebRequestWithoutInfo(DefaultValues.ServerRoot + DefaultValues.LoginService, parameters);

            if (string.IsNullOrEmpty(responseManager))
            {
                return null;
            }
            else
            {
                try
                {
                    LoginResponse loginResponse = CommonHelper.JsonDeserialize<LoginResponse>(responseManager);

                    return loginResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Asks the server whether this mac, cino and zoneNo belong to a gray user and returns the
        /// reply flag, or null on failure.
        /// </summary>
        public static GrayBeanOut queryGrayRequest(string mac, string cino, string zoneNo)
        {
            //构造参数
            GrayBeanIn request = new GrayBeanIn();
            request.mac = mac;
            request.cino = cino;
            request.zoneNo = zoneNo;
            // Unlike the other calls, the body is the GrayBeanIn object sent through the JSON post
            // helper instead of a key/value form dictionary.
            string responseManager = RequestHelper.PostWebRequestWithoutInfoByJson(DefaultValues.ServerRoot + DefaultValues.judgeGrayUserService, request);

            if (string.IsNullOrEmpty(responseManager))
            {
                return null;
            }
            else
            {

                try
                {
                    GrayBeanOut response = CommonHelper.JsonDeserialize<GrayBeanOut>(responseManager);

                    return response;
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
