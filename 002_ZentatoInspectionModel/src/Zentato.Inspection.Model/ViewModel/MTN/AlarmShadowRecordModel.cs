namespace Zentato.Inspection.Model.ViewModel.MTN
{
    /// <summary>
    /// Recording or snapshot entry for an alarm message, linked through C_PushMsgResultCode. C_Type
    /// and C_CameraServiceType are string codes, not numbers.
    /// </summary>
    public class AlarmShadowRecordModel : BaseViewModel
    {
		/// <summary> 主键Id </summary>
		public string C_ID { get; set; }
		/// <summary> 信息Code </summary>
		public string C_PushMsgResultCode { get; set; }
		/// <summary> 影子录像地址 </summary>
		public string C_RecordUrl { get; set; }
		/// <summary> 类型，1是定时拍照，2是报警拍照 </summary>
		public string C_Type { get; set; }
		/// <summary> 场景类型，1仓库巡检，2排面巡检，3资质巡检 </summary>
		public string C_CameraServiceType { get; set; }
        /// <summary>
        /// Display text for C_CameraServiceType, filled separately from the code.
        /// </summary>
        public string C_CameraServiceTypeName { get; set; }
        /// <summary> 门店编码 </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary> 摄像头编码 </summary>
        public string C_CameraCode { get; set; }
        /// <summary> 摄像头名称 </summary>
        public string C_CameraName { get; set; }
		/// <summary> 摄像头编号 </summary>
		public string C_Value { get; set; }
    }
}
