namespace Zentato.Inspection.Model
{
    /// <summary>
    /// C_Status is a string with no default, whereas TaicTemplateSearchModel starts its CStatus at
    /// 1.
    /// </summary>
    public class TdevDeviceTemplateSearchModel : BaseSearchModel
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
        /// 机器码
        /// </summary>
        public string C_MachineCode { get; set; }

        /// <summary>
        /// 二维码
        /// </summary>
        public string C_QRCode { get; set; }

        /// <summary>
        /// 设备类别，（字典表）
        /// </summary>
        public string C_Category { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string C_Status { get; set; }

    }
}
