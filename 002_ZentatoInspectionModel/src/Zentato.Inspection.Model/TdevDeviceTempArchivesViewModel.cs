using System;
namespace Zentato.Inspection.Model
{
    /// <summary>
    /// C_Type and C_Status are chars here, while the update model sends C_Status as a string. A
    /// view can therefore hold only a one-character status, and an unset one is '\0'.
    /// </summary>
    public class TdevDeviceTempArchivesViewModel : BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        /// <summary>
        /// 设备型号编码（外键关联tdev_device_template.c_code字段）
        /// </summary>
        public string C_DevTempCode { get; set; }
        /// <summary>
        /// 模板类型（P：位置线，B：检查项，Z：方案）
        /// </summary>
        public char C_Type { get; set; }
        /// <summary>
        /// 路径
        /// </summary>
        public string C_Url { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// 更新人
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public char C_Status { get; set; }


    }
}
