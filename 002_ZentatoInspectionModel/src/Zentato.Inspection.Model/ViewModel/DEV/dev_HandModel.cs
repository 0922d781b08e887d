using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
    /// <summary>
    /// Hand device edit model. Required rejects null, and for strings it also rejects empty text by
    /// default, so C_Name and C_Marker must be non-empty. D_ProdDate is nullable so that Required
    /// can reject a missing date. C_OrgCode is a Guid value type and is never null, so Guid.Empty
    /// passes Required. C_Status defaults to "1".
    /// </summary>
    public class dev_HandModel : BaseViewModel
    {
        /// <summary>
        /// 手持设备ID
        /// </summary>
        public Guid C_ID { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        [Required]
        public string C_Name { get; set; }

        /// <summary>
        /// 设备编号
        /// </summary>
        public string C_HandNo { get; set; }

        /// <summary>
        /// 二维码
        /// </summary>
        public string C_QRCode { get; set; }

        /// <summary>
        /// 机器码
        /// </summary>
        public string C_MachineCode { get; set; }

        /// <summary>
        /// 生产日期
        /// </summary>
        [Required]
        public DateTime? D_ProdDate { get; set; }

        /// <summary>
        /// 运营商机构Code
        /// </summary>
        [Required]
        public Guid C_OrgCode { get; set; }

        /// <summary>
        /// 厂家
        /// </summary>
        [Required]
        public string C_Marker { get; set; }

        /// <summary>
        /// 生产地
        /// </summary>
        public string C_ProdArea { get; set; }

        /// <summary>
        /// 制造商
        /// </summary>
        public string C_Manufacturer { get; set; }

        /// <summary>
        /// 所处路径
        /// </summary>
        public string C_ImagePath { get; set; }

        /// <summary>
        /// 所处路径
        /// </summary>
        public string C_IconPath { get; set; }

        /// <summary>
        /// 3D文件路径
        /// </summary>
        public string C_ThreeDPath { get; set; }

        /// <summary>
        /// 产品参数
        /// </summary>
        public string C_Parameter { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string C_Contacts { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string C_ContactPhone { get; set; }

        /// <summary>
        /// 官方网址
        /// </summary>
        public string C_OfficialWebsiteUrl { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int I_ValiDays { get; set; }

        /// <summary>
        /// 可见距离
        /// </summary>
        public int I_Sort { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 修改用户
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string C_Status { get; set; } = "1";

    }
}
