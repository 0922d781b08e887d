/*
 * Records one content entry for a device store code. The content is required and may be up to 2048
 * characters. It can optionally point to an entry configuration code. The creator and creation
 * time are required, while the remark is optional and capped at 1024 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_DevOpeAccount实体
    /// </summary>
    public class TDEV_DevOpeAccount
    {
        /// <summary>
        /// This string key has no default, unlike the Guid ids on some other entities, so the
        /// caller must set it before saving. Key is not a validation attribute, so only the
        /// 50-character limit is checked: a 51-character id fails, and a null id passes that check.
        /// </summary>
        [Key]
        [MaxLength(50)]
        public string? C_ID { get; set; }

        /// <summary>
        /// 设备仓档编码
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string? C_DevStoreCode { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        [MaxLength(2048)]
        [Required]
        public string? C_Content { get; set; }

        /// <summary>
        /// 台帐配置编码
        /// </summary>
        [MaxLength(50)]
        public string? C_DevOpeAccountConfigCode { get; set; }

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
