/*
 * Device data gateway helpers for WebScada points. The live value path reads a box's point values
 * through GetDevSpotValue and lines them up with the requested points by name and group. It then
 * deserializes each point's formula and passes both lists to the CalFormula.js Node script, and
 * finally stamps each result with its point's name and group by position. The history path builds
 * a gateway query with optional time bounds and returns the response body as received.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.NodeServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zentato.Inspection.Model;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// WebScada测点的计算公式、变色与报警灯规则（C_CalFormula 的 JSON 元素）
    /// </summary>
    public class CalFormula
    {
        public string Name { get; set; }
        public Queue<string> Value { get; set; }
    }

    /// <summary>
    /// 设备数据网关：WebScada 测点的实时值（经 Node.js 公式脚本计算）与历史数据
    /// </summary>
    public static partial class FanyiHelper
    {
        /// <summary>
        /// 随 Common 发布的公式脚本
        /// </summary>
        private static readonly string CalFormulaScript = Path.Combine(AppContext.BaseDirectory, "Helper", "CalFormula.js");

        /// <summary>
        /// 设备各测点的当前值：从网关读取盒子的点位值（按名称与分组对应），按每个测点自己的公式（calFormulaJson，无公式为 null）计算并给出变色、报警灯标记；
        /// 返回与测点同序的 JSON 数组 [{name, groupName, value, changecolour?, minchangecolour?, alarmlight?}]
        /// </summary>
        public static async Task<string> GetWebScadaDevSpotValue(string devId, string boxNo, string storeCode, List<string> names, List<string> groupNames,
            List<string> calFormulaJson, INodeServices nodeServices, List<List<CalFormula>> calFormulas)
        {
            var spots = (await GetDevSpotValue(boxNo, names, groupNames))?.ToList() ?? new List<DevSpotValue>();
            // A null group matches an empty one, and the first matching reading wins. A point with
            // no reading gets null in its slot, so order is kept. groupNames needs an entry for
            // every name. For example, names ["T1","T2"] with groups [null,"A"] and one reading
            // T2/A give values [null, that reading].
            var values = names.Select((n, i) => spots.FirstOrDefault(s => s.name == n && (s.group ?? "") == (groupNames[i] ?? ""))?.value).ToList();
            // A null list gives null, which is serialized as "null". A null entry stays null, so
            // formulas stay aligned with values.
            var formulas = calFormulaJson?.Select(f => f == null ? null : JsonConvert.DeserializeObject<List<CalFormula>>(f)).ToList();
            // The script receives values as a list and formulas as a JSON string. It must return
            // no more results than there are names, because the loop below indexes names by result
            // position.
            var results = await nodeServices.InvokeAsync<List<JObject>>(CalFormulaScript, values, JsonConvert.SerializeObject(formulas));
            for (var i = 0; i < results.Count; i++)
            {
                results[i]["name"] = names[i];
                results[i]["groupName"] = groupNames[i];
            }
            return JsonConvert.SerializeObject(results);
        }

        /// <summary>
        /// 设备测点的历史数据（网关记录的全部值，按时间先后）；start、end 为空时不限
        /// </summary>
        public static async Task<string> GetWebScadaDevSpotHisData(string devId, DateTime? start, DateTime? end)
        {
            // A null devId becomes an empty device parameter. Bounds use the sortable "s" format,
            // with no offset, and are added only when given. A non-success response throws from
            // EnsureSuccessStatusCode.
            var query = "history?device=" + Uri.EscapeDataString(devId ?? "");
            if (start.HasValue)
                query += "&start=" + Uri.EscapeDataString(start.Value.ToString("s"));
            if (end.HasValue)
                query += "&end=" + Uri.EscapeDataString(end.Value.ToString("s"));
            var response = await Client.GetAsync(GatewayUri(query));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
    }
}
