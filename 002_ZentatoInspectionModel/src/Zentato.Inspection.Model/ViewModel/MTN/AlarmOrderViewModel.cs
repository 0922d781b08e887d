using Zentato.Inspection.Model.ViewModel.VMC;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.ViewModel.MTN
{
    /// <summary>
    /// Alarm work order with its follow-up records and message files. C_Status starts as "1" on a
    /// new instance. Both lists start null, not empty, so check them before iterating.
    /// </summary>
    public class AlarmOrderViewModel : BaseViewModel
    {
		/// <summary> 主键Id </summary>
		public string C_ID { get; set; }
		/// <summary> 标题 </summary>
		public string C_Name { get; set; }
		/// <summary> 信息Code </summary>
		public string C_PushMsgResultCode { get; set; }
		/// <summary> 报警唯一标识 </summary>
		public string C_MessageCode { get; set; }
		/// <summary> 报警类型 </summary>
		public string C_MsgTypeCode { get; set; }
		/// <summary> 设备编码 </summary>
		public string C_DevStoreCode { get; set; }
		/// <summary> 设备名字 </summary>
		public string C_DevName { get; set; }
		/// <summary> 门店编码 </summary>
		public string C_StoreCode { get; set; }
		/// <summary> 审批人Code </summary>
		public string C_ExamineBy { get; set; }
		/// <summary> 审批人 </summary>
		public string C_ExamineName { get; set; }
		/// <summary> 审批时间 </summary>
		public DateTime? D_ExamineOn { get; set; }
		/// <summary> 备注 </summary>
		public string C_Remark { get; set; }
		/// <summary> 创建人Code </summary>
		public string C_CreateBy { get; set; }
		/// <summary> 创建人 </summary>
		public string C_CreateName { get; set; }
		/// <summary> 创建时间 </summary>
		public DateTime D_CreateOn { get; set; }
		/// <summary> 修改人Code </summary>
		public string C_LastUpdatedBy { get; set; }
		/// <summary> 修改时间 </summary>
		public DateTime? D_LastUpdatedOn { get; set; }
		/// <summary> 描述 </summary>
		public string C_Content { get; set; }
		/// <summary> 状态(0=启用，1=禁用，2=已删除) </summary>
		public string C_Status { get; set; } = "1";
		/// <summary> 工单跟进人 </summary>
		public List<AlarmOrderRecordViewModel> historyRecord { get; set; }
		/// <summary>
		/// Files tied to the alarm message. Null until assigned.
		/// </summary>
		public List<MessageFileViewModel> messageFile { get; set; }
	}


    /// <summary>
    /// One follow-up entry on an alarm order, linked back through C_AlarmOrderCode. C_Status starts
    /// as "1" and D_CreateOn reads as DateTime.MinValue until set.
    /// </summary>
    public class AlarmOrderRecordViewModel : BaseViewModel
    {
        /// <summary> 记录Id </summary>
        public string C_ID { get; set; }
        /// <summary> 父Code </summary>
        public string C_AlarmOrderCode { get; set; }
        /// <summary> 父名称 </summary>
        public string C_AlarmOrderName { get; set; }
        /// <summary> 记录 </summary>
        public string C_Record { get; set; }
        /// <summary> 备注 </summary>
        public string C_Remark { get; set; }
        /// <summary> 状态(0=启用，1=禁用，2=已删除) </summary>
        public string C_Status { get; set; } = "1";
        /// <summary> 创建人Code </summary>
        public string C_CreateBy { get; set; }
        /// <summary> 创建人 </summary>
        public string C_CreateName { get; set; }
        /// <summary> 创建时间 </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// Attachments of this record. Null when none were loaded or sent.
        /// </summary>
        public List<AlarmOrderFile> fileList { get; set; }

    }

    /// <summary>
    /// Input for creating an alarm order. It has no C_ID, so the key has to be assigned where the
    /// order is saved. C_Status defaults to "1" when the caller leaves it out.
    /// </summary>
    public class AddAlarmOrderViewModel
    {
        /// <summary> 标题 </summary>
        public string C_Name { get; set; }
        /// <summary> 信息Code </summary>
        public string C_PushMsgResultCode { get; set; }
        /// <summary> 报警唯一标识 </summary>
        public string C_MessageCode { get; set; }
        /// <summary> 审批人Code </summary>
        public string C_ExamineBy { get; set; }
        /// <summary> 审批时间 </summary>
        public DateTime? D_ExamineOn { get; set; }
        /// <summary> 备注 </summary>
        public string C_Remark { get; set; }
        /// <summary> 创建人Code </summary>
        public string C_CreateBy { get; set; }
        /// <summary> 创建时间 </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary> 修改人Code </summary>
        public string C_LastUpdatedBy { get; set; }
        /// <summary> 修改时间 </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// 记录
        /// </summary>
        public string C_Record { get; set; }
        /// <summary>
        /// 描述状态(0=已完成，1=待完成，2=已取消)
        /// </summary>
        public string C_Status { get; set; } = "1";

        /// <summary>
        /// Files sent with the new order. May be null.
        /// </summary>
        public List<AlarmOrderFile> fileList { get; set; }

    }

    /// <summary>
    /// Input for changing an order's remark, record and status, keyed by C_ID. C_Status defaults to
    /// "1", so a body that omits it still ends up with "1" rather than leaving the status
    /// untouched.
    /// </summary>
    public class UpdateAlarmOrderViewModel
    {
        /// <summary> 主键Id </summary>
        public string C_ID { get; set; }
        /// <summary> 备注 </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 记录
        /// </summary>
        public string C_Record { get; set; }
        /// <summary>
        /// 描述状态(0=已完成，1=待完成，2=已取消)
        /// </summary>
        public string C_Status { get; set; } = "1";

        /// <summary>
        /// Files for the update. Null if none were sent.
        /// </summary>
        public List<AlarmOrderFile> fileList { get; set; }

    }

    /// <summary>
    /// Attachment reference as name, URL and type, all plain strings with no format enforced here.
    /// </summary>
    public class AlarmOrderFile
    {
        public string C_Name { get; set; }
        public string C_Url { get; set; }
        public string C_Type { get; set; }
    }

    /// <summary>
    /// Input for editing one follow-up record, keyed by C_ID. An omitted C_Status becomes "1".
    /// </summary>
    public class UpdateAlarmOrderRecord
    {
        public string C_ID { get; set; }
        /// <summary> 记录 </summary>
        public string C_Record { get; set; }
        /// <summary> 备注 </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// Null when no files are sent.
        /// </summary>
        public List<AlarmOrderFile> fileList { get; set; }
        /// <summary>
        /// 描述状态(0=已完成，1=待完成，2=已取消)
        /// </summary>
        public string C_Status { get; set; } = "1";
    }

    /// <summary>
    /// Counts per order state. Each is typed object, so readers must convert the value rather than
    /// cast it to a fixed numeric type.
    /// </summary>
    public class AlarmOrderStatistics
    { 
        /// <summary>
        /// 待审批
        /// </summary>
        public object Approval { get; set; }
        /// <summary>
        /// 待确认
        /// </summary>
        public object Confirm { get; set; }
        /// <summary>
        /// 待维修
        /// </summary>
        public object RepairOn { get; set; }
        /// <summary>
        /// 已完成
        /// </summary>
        public object Complete { get; set; }
        /// <summary>
        /// 已取消
        /// </summary>
        public object Cancel { get; set; }
        /// <summary>
        /// 维修返修
        /// </summary>
        public object RepairRework { get; set; }
        /// <summary>
        /// 维修中
        /// </summary>
        public object RepairCompleted { get; set; }
    }
}
