/*
 * Turns a message type code into a display name, an initial message status, and the mini-program
 * page path plus AppId. The three methods are independent. Any code missing from the tables is
 * treated as a device alarm: it gets the default name, status 1 and the generic message page. For
 * example, MSG_TYPE_024 has its own name, but because it is not a notice type it gets status 1 and
 * the generic page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 消息类型（MSG_TYPE_xxx）的名称、消息状态与小程序跳转页面。小程序 AppId 取配置 WeChat:MiniProgramAppId
    /// </summary>
    public static class DataDictionaryHelper
    {
        /// <summary>
        /// 有专门含义的消息类型；其余类型为设备报警消息
        /// </summary>
        private static readonly Dictionary<string, string> MsgTypeNames = new Dictionary<string, string>
        {
            ["MSG_TYPE_003"] = "巡检异常",   // 巡检记录有异常项
            ["MSG_TYPE_004"] = "异常确认",   // 确认警报（警报→未确认）
            ["MSG_TYPE_005"] = "异常处理",   // 取消异常、恢复整改
            ["MSG_TYPE_009"] = "维保工单",   // 维保单状态：ITC衰减=5，报警=7
            ["MSG_TYPE_012"] = "检验报告",   // 检验类报告，另发 RabbitMQ 给接受结果内网服务
            ["MSG_TYPE_024"] = "AI报警",     // AI项目报警
        };

        /// <summary>
        /// 只作通知的消息类型
        /// </summary>
        private static readonly string[] NoticeTypes = { "MSG_TYPE_003", "MSG_TYPE_004", "MSG_TYPE_005", "MSG_TYPE_009", "MSG_TYPE_012" };

        /// <summary>
        /// 消息类型的名称
        /// </summary>
        public static string GetValNameByCode(string code)
        {
            // Dictionary.TryGetValue throws on a null key, so the null check sends a null code to
            // the default name. "MSG_TYPE_024" returns "AI报警", and any unlisted code returns
            // "设备报警".
            return code != null && MsgTypeNames.TryGetValue(code, out var name) ? name : "设备报警";
        }

        /// <summary>
        /// 新消息的状态 0:推送;1:处理中;2:已处理;3:不处理。通知类消息为推送，报警类消息待处理
        /// </summary>
        public static int GetMsgStatus(string msgTypeCode)
        {
            // Contains returns false for null or any code not in NoticeTypes, so those messages
            // start at 1, and only the five notice types start at 0.
            return NoticeTypes.Contains(msgTypeCode) ? 0 : 1;
        }

        /// <summary>
        /// 消息在小程序中打开的页面及小程序 AppId
        /// </summary>
        /// <param name="msgTypeCode">消息类型</param>
        /// <param name="messageId">消息ID（TSYS_Message）</param>
        /// <param name="paramId">维保/点检 消息ID（巡检内容记录或巡检记录、维保单）</param>
        /// <param name="devStoreCode">设备</param>
        /// <param name="storeCode">门店</param>
        /// <param name="qrCode">点位二维码</param>
        /// <param name="status">状态</param>
        /// <param name="title">页面标题</param>
        public static (string miniProgramPagePath, string miniProgramAppId) GetXCXPage(string msgTypeCode, string messageId, string paramId,
            string devStoreCode, string storeCode, string qrCode, string status, string title)
        {
            string page;
            // The paramId argument fills a different query key per type: recordItemId for 003 and
            // 004, recordId for 005 and id for 009. The report page uses only messageId, and the
            // other arguments are ignored.
            switch (msgTypeCode)
            {
                case "MSG_TYPE_003":
                case "MSG_TYPE_004":
                    page = Page("pages/inspection/alarmDetail", ("recordItemId", paramId), ("storeCode", storeCode), ("qrCode", qrCode), ("status", status), ("title", title));
                    break;
                case "MSG_TYPE_005":
                    page = Page("pages/inspection/recordDetail", ("recordId", paramId), ("storeCode", storeCode), ("qrCode", qrCode), ("title", title));
                    break;
                case "MSG_TYPE_009":
                    page = Page("pages/maintenance/orderDetail", ("id", paramId), ("devStoreCode", devStoreCode), ("status", status), ("title", title));
                    break;
                case "MSG_TYPE_012":
                    page = Page("pages/report/detail", ("messageId", messageId));
                    break;
                default:
                    page = Page("pages/message/detail", ("messageId", messageId), ("devStoreCode", devStoreCode), ("storeCode", storeCode));
                    break;
            }
            // The AppId is the same for every message type. Only the page path varies.
            return (page, HelperSettings.Get("WeChat:MiniProgramAppId"));
        }

        private static string Page(string path, params (string name, string value)[] query)
        {
            // Each value is escaped and a null value becomes empty, while names are not escaped.
            // For example, Page("p", ("a", "x y"), ("b", null)) gives "p?a=x%20y&b=". Every caller
            // passes at least one pair, so the result never ends in a bare "?".
            return path + "?" + string.Join("&", query.Select(q => q.name + "=" + Uri.EscapeDataString(q.value ?? "")));
        }
    }
}
