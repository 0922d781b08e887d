using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 点检/巡检异常记录详情（推送消息用）
    /// </summary>
    public class TispRecordItemAlarmDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// 巡检内容记录ID
        /// </summary>
        public Guid C_ID { get; set; }
        /// <summary>
        /// 巡检记录ID
        /// </summary>
        public Guid C_RecordCode { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 点位二维码
        /// </summary>
        public string C_QRCode { get; set; }
        /// <summary>
        /// 状态 0:异常;1:正常;2:恢复;3:确认异常;4:取消异常
        /// </summary>
        public string SecurityStatus { get; set; }
        /// <summary>
        /// 点位名称
        /// </summary>
        public string SpotName { get; set; }
        /// <summary>
        /// 点位编号
        /// </summary>
        public string SpotNumber { get; set; }
    }
}
