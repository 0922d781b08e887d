/*
 * Holds one collected reading: a device code, a data configuration item code, the value stored as
 * text, and the collection time. Each of these is required, and the three strings are capped at 50
 * characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_DevData实体
    /// </summary>
    public class TDEV_DevData
    {
        /// <summary>
        /// 设备档案编码
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string? C_DeviceCode { get; set; }

        /// <summary>
        /// 数据配置项编码
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string? C_ConfigCode { get; set; }

        /// <summary>
        /// 数据值
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string? C_Value { get; set; }

        /// <summary>
        /// 数据采集时间
        /// </summary>
        [Required]
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// Each new instance gets a fresh Guid from its initializer, so callers need not assign an
        /// id. Because a Guid is a value type and is never null, the Required check always passes
        /// here.
        /// </summary>
        [Required]
        [Key]
        public Guid C_ID { get; set; } = Guid.NewGuid();
    }
}
