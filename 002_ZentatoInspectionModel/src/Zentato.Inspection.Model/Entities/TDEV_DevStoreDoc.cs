using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// 档案管理
    /// </summary>
    public class TDEV_DevStoreDoc
    {
        /// <summary>
        /// The key is a caller-assigned string of at most 50 characters. C_Type and C_Status each
        /// hold exactly one character, so type and status codes must stay single-character. New
        /// documents start with status "1". C_Url is capped at 255.
        /// </summary>
        [Key]
        [MaxLength(50)]
        public string? C_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [MaxLength(100)]
        [Required]
        public string? C_Name { get; set; }

        /// <summary>
        /// 设备仓档编码
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string? C_DevStoreCode { get; set; }

        /// <summary>
        /// Url
        /// </summary>
        [MaxLength(255)]
        public string? C_Url { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        [MaxLength(1)]
        public string? C_Type { get; set; }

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
