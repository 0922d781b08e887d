using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Inherits GetInspectionContentoptions from BaseViewModel. C_CreateBy and D_CreateOn are
    /// non-nullable, so a row without them shows Guid.Empty and DateTime.MinValue. C_LastUpdatedBy
    /// and D_LastUpdatedOn are nullable and can be null. I_ValiDays is a plain int, so a missing
    /// validity period shows as 0. C_CreateBy is a Guid, while AiBoxModel keeps CCreateBy as a
    /// string.
    /// </summary>
    public class TdevDeviceTemplateViewModel : BaseViewModel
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
        /// 标记
        /// </summary>
        public string C_Marker { get; set; }

        /// <summary>
        /// 出产日期
        /// </summary>
        public DateTime D_ProdDate { get; set; }

        /// <summary>
        /// 生产区域
        /// </summary>
        public string C_ProdArea { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public string C_PerformanceParameter { get; set; }

        /// <summary>
        /// 设备类别，（字典表）
        /// </summary>
        public string C_Category { get; set; }

        /// <summary>
        /// 生产厂家
        /// </summary>
        public string C_Manufacturer { get; set; }

        /// <summary>
        /// 图片地址
        /// </summary>
        public string C_ImagePath { get; set; }

        /// <summary>
        /// 图标地址
        /// </summary>
        public string C_IconPath { get; set; }

        /// <summary>
        /// 3D地址
        /// </summary>
        public string C_ThreeDPath { get; set; }

        /// <summary>
        /// 设备参数
        /// </summary>
        public string C_Parameter { get; set; }

        /// <summary>
        /// 厂家联系人
        /// </summary>
        public string C_Contacts { get; set; }

        /// <summary>
        /// 联系人电话
        /// </summary>
        public string C_ContactPhone { get; set; }

        /// <summary>
        /// 官网地址
        /// </summary>
        public string C_OfficialWebsiteUrl { get; set; }

        /// <summary>
        /// 有效期(年)
        /// </summary>
        public int I_ValiDays { get; set; }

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
        public string C_Status { get; set; }

    }
}
