namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维账
    /// </summary>
    public class TdevDevOpeAccountUpdateModel
    {
        /// <summary>
        /// 店铺编号
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 检测项编号
        /// </summary>
        public string C_SpotCode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string C_Status { get; set; }
    }
}
