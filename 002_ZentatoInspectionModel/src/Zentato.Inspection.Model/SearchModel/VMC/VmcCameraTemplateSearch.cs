namespace Zentato.Inspection.Model.SearchModel.VMC
{
    /// <summary>
    /// nvic摄像头模板
    /// </summary>
    public class VmcCameraTemplateSearch :BaseSearchModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 状态（0，无效。1，有效
        /// </summary>
        public string C_Status { get; set; }
    }
}
