/*
 * Wraps calls to the trading server: each method appends a service path to
 * DefaultValues.ServerRoot and posts it through RequestHelper. The result is handled in one of
 * three ways: returned as a raw string, re-encoded from an image into a GIF MemoryStream, or
 * deserialized from JSON into one of the small response classes declared below. Failures are
 * reported as null rather than thrown: an empty response and a deserialization exception both
 * produce null. The risk-status query and update methods send only GlobalValues.SessionId. The
 * heartbeat path comes from GlobalValues.HeartbeatUrl, so those globals must hold current values
 * before these methods are called.
 */
using System;
using System.Collections.Generic;

using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common;
using System.IO;
using System.Drawing;

namespace CustomerTradingSystem.Common.ViewModels
{
    public class CommonRequest
    {
        /// <summary>
        /// 获取随机码
        /// </summary>
        /// <returns></returns>
        public static String GetRandomId()
        {
            // The response is passed back untouched; unlike the JSON methods below there is no
            // empty check or parsing, so callers get exactly what RequestHelper returns.
            string responseStr = RequestHelper.PostWebRequestWithoutDecrypt(DefaultValues.ServerRoot + DefaultValues.LoginRandomIdService);
            return responseStr;
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="randomId">随机码</param>
        /// <returns></returns>
        public static MemoryStream GetValidateCodeStream(string randomId)
        {
            // The caller's randomId goes out as the randomKey form field, next to a fixed disFlag
            // value.
            Dictionary<String, String> paramDic = new Dictionary<String, String>();
            paramDic.Add("randomKey", randomId);
            paramDic.Add("disFlag", "2");
            Image validateCodeImage = RequestHelper.PostWebRequestToValidateCodeImage(DefaultValues.ServerRoot + DefaultValues.LoginValidateCodeService, paramDic);
            // A null image yields null rather than an empty stream, so callers must null-check
            // before reading.
            if (validateCodeImage == null)
            {
                return null;
            }

            // Position is not reset after Save, so a reader must seek to 0 or use ToArray before
            // consuming the bytes.
            MemoryStream memStream = new MemoryStream();
            // The image is re-encoded as GIF whatever format the server sent.
            validateCodeImage.Save(memStream, System.Drawing.Imaging.ImageFormat.Gif);
            return memStream;
        }

        /// <summary>
        /// 获取图片的数据流
        /// </summary>
        /// <returns></returns>
        public static MemoryStream GetImageStream(string imageUrl)
        {
            // imageUrl is concatenated onto ServerRoot as-is, with no separator added, so it must
            // already be a path relative to that root.
            Image image = RequestHelper.PostWebRequestToImage(DefaultValues.ServerRoot + imageUrl);
            if (image == null)
            {
                return null;
            }

            MemoryStream memStream = new MemoryStream();
            image.Save(memStream, System.Drawing.Imaging.ImageFormat.Gif);
            return memStream;
        }

        /// <summary>
        /// 登出
        /// </summary>
        /// <returns></returns>
        public static LogoutResponse LogoutRequest()
        {
            // The two flags are both false here, while the heartbeat call passes true for both;
            // the same PostWebRequest serves both calls.
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + DefaultValues.LogoutService, false, false);

            // An empty reply gives the same null as a parse failure, so the caller cannot tell the
            // two apart.
            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }

            // The bare catch swallows any exception from deserialization and turns it into null.
            try
            {
                LogoutResponse logoutResponse = CommonHelper.JsonDeserialize<LogoutResponse>(jsonString);
                return logoutResponse;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 心跳
        /// </summary>
        /// <returns></returns>
        public static HeartbeatResponse HeartbeatRequest()
        {
            // The URL path is read from GlobalValues at each call rather than from DefaultValues,
            // so changing HeartbeatUrl redirects later heartbeats.
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + GlobalValues.HeartbeatUrl, true, true);

            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }

            try
            {
                HeartbeatResponse heartbeatResponse = CommonHelper.JsonDeserialize<HeartbeatResponse>(jsonString);
                return heartbeatResponse;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 在线客服
        /// </summary>
        /// <returns></returns>
        public static OnLineServiceResponse OnLineCustomerService()
        {
            // Same empty-or-exception-to-null pattern as LogoutRequest, with the same flag values.
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + DefaultValues.OnLineCustomerService, false, false);

            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }

            try
            {
                OnLineServiceResponse onLineServiceResponse = CommonHelper.JsonDeserialize<OnLineServiceResponse>(jsonString);
                return onLineServiceResponse;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 账户贵金属风险状态查询
        /// </summary>
        /// <returns></returns>
        public static AcctMetalRiskStatusResultResponse queryTipFlagRequest()
        {
            // The session id is the only value sent in the request body.
            AcctMetalRiskStatusIn AcctMetalRiskStatusIn = new AcctMetalRiskStatusIn();
            AcctMetalRiskStatusIn.dse_sessionId = GlobalValues.SessionId;

            string responseStr = RequestHelper.PostWebRequestWithoutInfoByJson(DefaultValues.ServerRoot + DefaultValues.queryTipFlagService, AcctMetalRiskStatusIn);

            if (string.IsNullOrEmpty(responseStr))
            {
                return null;
            }

            try
            {
                // result stays a raw string; its meaning is left to the caller.
                AcctMetalRiskStatusResultResponse metalRiskResultResponse = CommonHelper.JsonDeserialize<AcctMetalRiskStatusResultResponse>(responseStr);
                return metalRiskResultResponse;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 账户外汇风险状态查询
        /// </summary>
        /// <returns></returns>
        public static AcctFXRiskStatusResultResponse queryAcctFXTipFlagRequest()
        {
            // Mirrors queryTipFlagRequest, differing only in service path and types.
            AcctFXRiskStatusIn AcctFXRiskStatusIn = new AcctFXRiskStatusIn();
            AcctFXRiskStatusIn.dse_sessionId = GlobalValues.SessionId;

            string responseStr = RequestHelper.PostWebRequestWithoutInfoByJson(DefaultValues.ServerRoot + DefaultValues.queryAcctFXTipFlagService, AcctFXRiskStatusIn);

            if (string.IsNullOrEmpty(responseStr))
            {
                return null;
            }

            try
            {
                AcctFXRiskStatusResultResponse fxRiskResultResponse = CommonHelper.JsonDeserialize<AcctFXRiskStatusResultResponse>(responseStr);
                return fxRiskResultResponse;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 账户贵金属风险状态设置
        /// </summary>
        public static void updateTipFlagRequest()
        {
            // The response is discarded, so a failed update goes unnoticed here.
            AcctMetalRiskStatusIn AcctMetalRiskStatusIn = new AcctMetalRiskStatusIn();
            AcctMetalRiskStatusIn.dse_sessionId = GlobalValues.SessionId;
            RequestHelper.PostWebRequestWithoutInfoByJson(DefaultValues.ServerRoot + DefaultValues.updateTipFlaService, AcctMetalRiskStatusIn);
        }

        /// <summary>
        /// 账户外汇风险状态设置
        /// </summary>
        public static void updateAcctFXTipFlagRequest()
        {
            AcctFXRiskStatusIn AcctFXRiskStatusIn = new AcctFXRiskStatusIn();
            AcctFXRiskStatusIn.dse_sessionId = GlobalValues.SessionId;
            RequestHelper.PostWebRequestWithoutInfoByJson(DefaultValues.ServerRoot + DefaultValues.updateAcctFXTipFlagService, AcctFXRiskStatusIn);
        }
    }

    /// <summary>
    /// 登出返回
    /// </summary>
    public class LogoutResponse
    {
        /// <summary>
        /// These four fields match BasicResponse; JsonDeserialize fills them from the server reply.
        /// </summary>
        public String TradeFlag { get; set; }
        public String ErrorCode { get; set; }
        public String ErrorMsg { get; set; }
        public String ActionPage { get; set; }
    }

    /// <summary>
    /// 心跳返回
    /// </summary>
    public class HeartbeatResponse
    {
        public String TradeFlag { get; set; }
        public String ErrorCode { get; set; }
        public String ErrorMsg { get; set; }
        public String ActionPage { get; set; }
        /// <summary>
        /// Both times stay strings; nothing here parses them.
        /// </summary>
        public String ServerTime { get; set; }
        public String HeartbeatTime { get; set; }
    }

    /// <summary>
    /// 基本返回
    /// </summary>
    public class BasicResponse
    {
        public String TradeFlag { get; set; }
        public String ErrorCode { get; set; }
        public String ErrorMsg { get; set; }
        public String ActionPage { get; set; }
    }

    /// <summary>
    /// 在线客服返回
    /// </summary>
    public class OnLineServiceResponse
    {
        public String TradeFlag { get; set; }
        public String ErrorCode { get; set; }
        public String ErrorMsg { get; set; }
        public String ActionPage { get; set; }
        /// <summary>
        /// ResultPage is the only field beyond the BasicResponse set.
        /// </summary>
        public String ResultPage { get; set; }
    }

    /// <summary>
    /// 账户贵金属风险入参
    /// </summary>
    public class AcctMetalRiskStatusIn
    {
        /// <summary>
        /// Filled from GlobalValues.SessionId by both the query and the update methods.
        /// </summary>
        public String dse_sessionId { get; set; }
    }
    /// <summary>
    /// 账户贵金属风险返回
    /// </summary>
    public class AcctMetalRiskStatusResultResponse
    {
        public String result { get; set; }
    }

    /// <summary>
    /// 账户外汇风险入参
    /// </summary>
    public class AcctFXRiskStatusIn
    {
        public String dse_sessionId { get; set; }
    }
    /// <summary>
    /// 账户外汇风险返回
    /// </summary>
    public class AcctFXRiskStatusResultResponse
    {
        public String result { get; set; }
    }
}
