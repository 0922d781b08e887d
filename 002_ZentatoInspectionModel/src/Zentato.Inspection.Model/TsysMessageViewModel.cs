/*
 * Message read models and the attachment entry that goes with them. TsysMessageViewModel adds
 * URLs, a video flag and a list of MessageFileViewModel entries. TsysMessageModel replaces these
 * with an attachment flag and a push message object. Apart from that, the two repeat the same
 * fields instead of sharing a base class. Creator and updater ids are strings here, unlike the
 * Guid audit ids in the product and license models.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Message fields with device and type names, URLs and attached files; its initializers make an
    /// unbound instance read generation type 1, message status 0 and C_Status "1".
    /// </summary>
    public class TsysMessageViewModel : BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_Content { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_DevName { get; set; }

        /// <summary>
        /// MsgTypeCode
        /// </summary>
        public string C_MsgTypeCode { get; set; }
        /// <summary>
        /// MsgTypeName
        /// </summary>
        public string C_MsgTypeName { get; set; }

        /// <summary>
        /// 1:保险著/事项/进度
        /// </summary>
        public string C_Subject { get; set; }
        /// <summary>
        /// 消息生成时间
        /// </summary>
        public DateTime? D_MsgCreateOn { get; set; }
        /// <summary>
        /// 消息生成方式类型代码 1:系统自动产生", 2:手动产生"
        /// </summary>
        public int? I_GenerationType { get; set; } = 1;
        /// <summary>
        /// 消息生成类别代码
        /// </summary>
        public string C_GenerationCode { get; set; }
        /// <summary>
        /// 消息URL
        /// </summary>
        public string C_Url { get; set; }
        /// <summary>
        /// 静态服务器URL
        /// </summary>
        public string C_StaticUrl { get; set; }
        /// <summary>
        /// 消息状态 0：新消息", 1：已读消息", 2：已推送消息", 3：删除消息"
        /// </summary>
        public int? I_MsgStatus { get; set; } = 0;
        /// <summary>
        /// status
        /// </summary>
        public string C_Status { get; set; } = "1";
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public string C_Creator { get; set; }
        /// <summary>
        /// A plain DateTime, so an unset value is DateTime.MinValue, while D_LastUpdatedOn can be
        /// null.
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public string C_Modifier { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public long? IsVideo { get; set; }//内容是否有视频,null:没视频,0.1:有视频

        /// <summary>
        /// Has no initializer, like the explicitly null lists in TsysMessageUpdateModel, so it is
        /// null until set, and callers should check it before iterating.
        /// </summary>
        public List<MessageFileViewModel> fileList { get; set; }
    }

    /// <summary>
    /// Has the same fields as TsysMessageViewModel without the URLs, video flag and files, and adds
    /// IsFile and PushMsg; PushMsg has no initializer and is null unless assigned.
    /// </summary>
    public class TsysMessageModel : BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_Content { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_DevName { get; set; }

        /// <summary>
        /// MsgTypeCode
        /// </summary>
        public string C_MsgTypeCode { get; set; }
        /// <summary>
        /// MsgTypeName
        /// </summary>
        public string C_MsgTypeName { get; set; }

        /// <summary>
        /// 1:保险著/事项/进度
        /// </summary>
        public string C_Subject { get; set; }
        /// <summary>
        /// 消息生成时间
        /// </summary>
        public DateTime? D_MsgCreateOn { get; set; }
        /// <summary>
        /// 消息生成方式类型代码 1:系统自动产生", 2:手动产生"
        /// </summary>
        public int? I_GenerationType { get; set; } = 1;
        /// <summary>
        /// 消息生成类别代码
        /// </summary>
        public string C_GenerationCode { get; set; }
        /// <summary>
        /// 消息状态 0：新消息", 1：已读消息", 2：已推送消息", 3：删除消息"
        /// </summary>
        public int? I_MsgStatus { get; set; } = 0;
        /// <summary>
        /// status
        /// </summary>
        public string C_Status { get; set; } = "1";
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public string C_Creator { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public string C_Modifier { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// 内容是否有附件,null:没有,1:有
        /// </summary>
        public long? IsFile { get; set; }
        /// <summary>
        /// pushMsg
        /// </summary>
        public TpushMsgModel PushMsg { get; set; }
    }
    /// <summary>
    /// One attachment entry, used by TsysMessageViewModel and TsysMessageUpdateModel; C_Status
    /// starts as "1", the same default that the message models use.
    /// </summary>
    public class MessageFileViewModel
    {
        public string C_ID { get; set; }
        public string C_Url { get; set; }
        public string C_Type { get; set; }
        public string C_Text { get; set; }
        public string C_Status { get; set; } = "1";
    }
}
