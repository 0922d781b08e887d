using System;

namespace Zentato.Inspection.Model.SearchModel.MTN
{
    /// <summary>
    /// Alarm order filters; SendAlarmOrderModel inherits every field here.
    /// </summary>
    public class AlarmOrderSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 运营机构
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 运营机构
        /// </summary>
        public string C_StoreName { get; set; }

        /// <summary>
        /// 设备编号
        /// </summary>
        public string C_DevCode { get; set; }

        /// <summary>
        /// 主键ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 实时消息接口返回
        /// </summary>
        public string C_PushMsgResultCode { get; set; }
        /// <summary>
        /// 阿里云反馈消息IDI
        /// </summary>
        public string C_MessageCode { get; set; }

        /// <summary>
        /// 事件状态
        /// </summary>
        public string C_Status { get; set; }
        /// <summary>
        /// 事件类型
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// Nullable, so a bound that is left out stays null instead of becoming DateTime.MinValue.
        /// No kind or offset conversion is applied.
        /// </summary>
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
    }
}
