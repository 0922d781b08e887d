using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// 设备手持端
    /// </summary>
    public class TDEV_Hand
    {
        /// <summary>
        /// 设备手持端编码
        /// </summary>
        [Key]
        [MaxLength(50)]
        public Guid C_ID { get; set; }

        /// <summary>
        /// 设备手持端名称
        /// </summary>
        [MaxLength(100)]
        [Required]
        public string? C_Name { get; set; }

        /// <summary>
        /// 手持端编号
        /// </summary>
        [MaxLength(50)]
        public string? C_HandNo { get; set; }

        /// <summary>
        /// 序列码
        /// </summary>  
        [MaxLength(255)]
        [Required]
        public string? C_QRCode { get; set; }

        /// <summary>
        /// 出厂编码/产品型号
        /// </summary>
        [MaxLength(255)]
        public string? C_MachineCode { get; set; }

        /// <summary>
        /// 生产日期
        /// </summary>
        [Required]
        public DateTime? D_ProdDate { get; set; }

        /// <summary>
        /// 组织机构编码
        /// </summary>
        [MaxLength(50)]
        [Required]
        public Guid C_OrgCode { get; set; }

        /// <summary>
        /// 出厂标号
        /// </summary>
        public string? C_Marker { get; set; }

        /// <summary>
        /// 生产区域
        /// </summary>
        public string? C_ProdArea { get; set; }

        /// <summary>
        /// 制造商
        /// </summary>
        public string? C_Manufacturer { get; set; }

        /// <summary>
        /// 关联图片路径
        /// </summary>
        public string? C_ImagePath { get; set; }

        /// <summary>
        /// 关联图标路径
        /// </summary>
        public string? C_IconPath { get; set; }

        /// <summary>
        /// 3D路径
        /// </summary>
        public string? C_ThreeDPath { get; set; }

        /// <summary>
        /// 关联参数信息
        /// </summary>
        public string? C_Parameter { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string? C_Contacts { get; set; }

        /// <summary>
        /// 联系人电话
        /// </summary>
        public string? C_ContactPhone { get; set; }

        /// <summary>
        /// 官网地址
        /// </summary>
        public string? C_OfficialWebsiteUrl { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int I_ValiDays { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int I_Sort { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")]
        [MaxLength(1024)]
        public string? C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        [Display(Name = "创建人")]
        [Required]
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Display(Name = "创建时间")]
        [Required]
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 更新者
        /// </summary>
        [Display(Name = "更新者")]
        public Guid? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [Display(Name = "更新时间")]
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [Display(Name = "状态")]
        [Required]
        [MaxLength(1)]
        public string C_Status { get; set; } = "1";
    }
}
