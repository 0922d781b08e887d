/*
 * Sends template messages to a list of recipients through an HTTP API at the configured base
 * address. Each push first fetches an access token with the configured app id and secret. It then
 * posts one JSON message per recipient with that token and folds the per-recipient outcomes into
 * one flag. All calls are synchronous, and every response body is parsed as a JSON object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 微信公众号模板消息推送。服务地址与凭据取配置 WeChat:BaseAddress、WeChat:AppId、WeChat:AppSecret，
    /// 不指定模板时用 WeChat:TemplateId
    /// </summary>
    public class WeChatHelper
    {
        private readonly IHttpClientFactory _httpClientFactory;

        public WeChatHelper(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// 向用户推送模板消息（配置的模板）
        /// </summary>
        /// <returns>全部发送成功返回 true</returns>
        public bool PushMessageToUser(List<string> openIds, object data, string url)
        {
            // Uses the configured template id and no mini program link.
            return PushGZHMessageToUser(openIds, HelperSettings.Get("WeChat:TemplateId"), url, data, null, null);
        }

        /// <summary>
        /// 向用户推送公众号模板消息，可跳转小程序页面
        /// </summary>
        /// <returns>全部发送成功返回 true</returns>
        public bool PushGZHMessageToUser(List<string> openIds, string templateId, string url, object data, string miniProgramAppId, string miniProgramPagePath)
        {
            var client = _httpClientFactory.CreateClient();
            // A missing base address setting makes the Uri constructor throw here, before any
            // request is sent.
            client.BaseAddress = new Uri(HelperSettings.Get("WeChat:BaseAddress"));

            var token = Send(client, new HttpRequestMessage(HttpMethod.Get, "cgi-bin/token?grant_type=client_credential&appid="
                + Uri.EscapeDataString(HelperSettings.Get("WeChat:AppId") ?? "") + "&secret=" + Uri.EscapeDataString(HelperSettings.Get("WeChat:AppSecret") ?? "")));
            // A fresh token is requested on every push. A response without access_token throws
            // with the returned errmsg, so no message is sent.
            var accessToken = token.Value<string>("access_token");
            if (string.IsNullOrEmpty(accessToken))
            {
                throw new Exception("获取微信access_token失败：" + token.Value<string>("errmsg"));
            }

            var result = true;
            foreach (var openId in openIds)
            {
                var message = new Dictionary<string, object>
                {
                    ["touser"] = openId,
                    ["template_id"] = templateId,
                    ["url"] = url ?? "",
                    ["data"] = data,
                };
                // The miniprogram block is added only when an app id is given, and its page path
                // may be null.
                if (!string.IsNullOrEmpty(miniProgramAppId))
                {
                    message["miniprogram"] = new { appid = miniProgramAppId, pagepath = miniProgramPagePath };
                }
                var request = new HttpRequestMessage(HttpMethod.Post, "cgi-bin/message/template/send?access_token=" + Uri.EscapeDataString(accessToken))
                {
                    Content = new StringContent(JsonConvert.SerializeObject(message), Encoding.UTF8, "application/json"),
                };
                // A recipient counts as sent only when errcode is present and equal to 0, because
                // a missing errcode gives null. Later recipients are still tried after a failure;
                // e.g. codes 0, 40003, 0 give false.
                result &= Send(client, request).Value<int?>("errcode") == 0;
            }
            return result;
        }

        private static JObject Send(HttpClient client, HttpRequestMessage request)
        {
            // The status code is not inspected; only the body decides the result, and a body that
            // is not a JSON object makes JObject.Parse throw.
            using var response = client.Send(request);
            using var reader = new StreamReader(response.Content.ReadAsStream());
            return JObject.Parse(reader.ReadToEnd());
        }
    }
}
