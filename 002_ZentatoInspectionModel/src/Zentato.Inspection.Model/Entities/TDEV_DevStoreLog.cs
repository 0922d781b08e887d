/*
 * Logs one event against a device code. A one-character type code says what kind of log it is, and
 * the message is optional and may be up to 1024 characters. The creator and creation time are
 * required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_DevStoreLog实体
    /// </summary>
    public class TDEV_DevStoreLog
    {
        /// <summary>
        /// The caller must set this key, because it has no initializer. Validation checks only that
        /// it is at most 50 characters.
        /// </summary>
        [Key]
        [MaxLength(50)]
        public string? C_ID { get; set; }

        /// <summary>
        /// 日志类型： 1、台账二维码的操作日志 2、
        /// </summary>
        [MaxLength(1)]
        [Required]
        public string C_Type { get; set; }

        /// <summary>
        /// 台账编码
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string? C_DeviceCode { get; set; }

        /// <summary>
        /// 日志信息
        /// </summary>
        [MaxLength(1024)]
        public string? C_LogMsg { get; set; }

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
