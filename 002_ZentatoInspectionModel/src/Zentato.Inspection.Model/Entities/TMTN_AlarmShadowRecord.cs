using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 报警截图
    /// </summary>
    public partial class TMTN_AlarmShadowRecord
    {
        /// <summary>
        ///C_ID
        /// </summary>
        [Key]
        public string C_ID { get; set; }
        /// <summary>
        /// 消息推送结果
        /// </summary>
        public string C_PushMsgResultCode { get; set; }
        /// <summary>
        /// 截图路径
        /// </summary>
        public string C_RecordUrl { get; set; }
        /// <summary>
        /// Optional and unbounded: no Required, no MaxLength and no default value, so it stays null
        /// unless set.
        /// </summary>
        public string C_Type { get; set; }
        /// <summary>
        /// 设备类型
        /// </summary>
        public string C_CameraServiceType { get; set; }
        /// <summary>
        /// 设备编码
        /// </summary>
        public string C_CameraCode { get; set; }
        /// <summary>
        /// 营业点
        /// </summary>
        public string C_DevStoreCode { get; set; }
    }
}
