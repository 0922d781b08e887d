namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 部件文件配置
    /// </summary>
    public class TdevDevicePartCreateModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 设备型号编码（外键关联tdev_device_template.c_code字段）
        /// </summary>
        public string C_DevTempCode { get; set; }
        /// <summary>
        /// 路径
        /// </summary>
        public string C_Url { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string C_Content { get; set; }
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
