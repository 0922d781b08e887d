namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 部件文件配置
    /// </summary>
    public class TdevDevicePartSearchModel : BaseSearchModel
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
        /// 设备型号编码（外键关联tdev_device_template.c_code字段）
        /// </summary>
        public string C_DevTempCode { get; set; }
    }
}
