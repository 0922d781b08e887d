namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Carries only the store, the content and the remark, with no config code or status.
    /// </summary>
    public class TdevDevOpeAccountCreateModel
    {
        /// <summary>
        /// 店铺编号
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 运维备忘
        /// </summary>
        public string C_Content { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
    }
}
