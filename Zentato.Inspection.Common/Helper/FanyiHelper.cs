/*
 * Fetches the current point values of one box from the device data gateway. GetDevSpotValue builds
 * a GET URL under the configured base address, with the escaped box number as a path segment and
 * one repeated name= or group= query parameter per requested entry. It then deserializes the JSON
 * array into DevSpotValue items. A missing box number or a non-success status yields null rather
 * than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Zentato.Inspection.Model;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 网关点位值（group 为点位分组）
    /// </summary>
    public class DevSpotValue : Option
    {
        public string group { get; set; }
    }

    /// <summary>
    /// 设备数据网关（Fanyi:BaseAddress）：读取盒子点位的当前值
    /// </summary>
    public static partial class FanyiHelper
    {
        /// <summary>
        /// One client is shared by every call for the life of the process.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// The relative path resolves against the base address, so a base without a trailing slash
        /// loses its last segment.
        /// </summary>
        private static Uri GatewayUri(string relative) => new Uri(new Uri(HelperSettings.Get("Fanyi:BaseAddress") ?? "http://localhost:5102/"), relative);

        /// <summary>
        /// 获取盒子的点位当前值（name 为点位名，group 为分组，value 为当前值）；没有盒子号时返回 null
        /// </summary>
        public static async Task<IEnumerable<DevSpotValue>> GetDevSpotValue(string boxNo, List<string> devSpotNames, List<string> groupNames)
        {
            if (string.IsNullOrEmpty(boxNo))
                return null;
            // Null lists count as empty and null entries become empty values; e.g. names ["a b"]
            // and groups ["g"] give name=a%20b&group=g.
            var query = (devSpotNames ?? new List<string>()).Select(n => "name=" + Uri.EscapeDataString(n ?? ""))
                .Concat((groupNames ?? new List<string>()).Select(g => "group=" + Uri.EscapeDataString(g ?? "")));
            var response = await Client.GetAsync(GatewayUri("boxes/" + Uri.EscapeDataString(boxNo) + "/points?" + string.Join("&", query)));
            if (!response.IsSuccessStatusCode)
                return null;
            return JsonConvert.DeserializeObject<List<DevSpotValue>>(await response.Content.ReadAsStringAsync());
        }
    }
}
