using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Also the base of SendMessageToEmailModel, so any filter added here reaches the mail request
    /// too.
    /// </summary>
    public class TsysMessageSearchModel : BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_PushMsgToCode { get; set; }
        /// <summary>
        /// 监察点代码
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 设备代码
        /// </summary>
        public string C_DevCode { get; set; }
        /// <summary>
        /// 消息类别代码
        /// </summary>
        public string C_MsgTypeCode { get; set; }
        /// <summary>
        /// 消息类别代码列表
        /// </summary>
        public List<string> MsgTypeList { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string C_Content { get; set; }
        /// <summary>
        /// Nullable, with codes as in the update model: 1 automatic, 2 manual.
        /// </summary>
        public int? I_GenerationType { get; set; }
        /// <summary>
        /// 状态 0：新消息", 1：已读消息", 2：已推送消息", 3：删除消息"
        /// </summary>
        public List<int> MsgStatus { get; set; } = null;
        /// <summary>
        /// C_Status is a string status separate from the numeric MsgStatus list.
        /// </summary>
        public string C_Status { get; set; }
        /// <summary>
        /// 时间筛选:开始时间
        /// </summary>
        public DateTime? BeginTime { get; set; }
        /// <summary>
        /// 时间筛选:结束时间
        /// </summary>
        public DateTime? EndTime { get; set; }
    }
}
