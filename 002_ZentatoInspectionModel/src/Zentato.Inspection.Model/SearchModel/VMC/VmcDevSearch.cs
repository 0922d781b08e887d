namespace Zentato.Inspection.Model.SearchModel.VMC
{
    /// <summary>
    /// 设备查询类
    /// </summary>
    public class VmcDevSearch : BaseSearchModel
    {
        /// <summary>
        /// Status code as a string; null when not filtered.
        /// </summary>
        public string C_Status { get; set; }

        /// <summary>
        /// 摄像头编码
        /// </summary>
        public string C_CameraCode { get; set; }

        /// <summary>
        /// 设备运营商编码
        /// </summary>
        public string C_DevStoreCode { get; set; }
    }
}
