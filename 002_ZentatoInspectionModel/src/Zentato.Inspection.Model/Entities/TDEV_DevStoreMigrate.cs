/*
 * Records one move of a device store record, storing both the previous and the current
 * organization codes alongside the device store code and a name. All four strings are required and
 * capped at 50 or 100 characters. The creator and creation time are also required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// 设备迁移记录档案管理
    /// </summary>
    public class TDEV_DevStoreMigrate
    {
        /// <summary>
        /// Each migration row needs an id set by the caller. Only the 50-character limit is
        /// validated, since Key itself enforces nothing.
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
        /// 上一级机构
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string? C_LastStoreCode { get; set; }

        /// <summary>
        /// 当前机构
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string? C_CurrentStoreCode { get; set; }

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
    }
}
