/*
 * Stores one archive entry for a device template code: a name, a type code and a required URL of
 * up to 255 characters. Updater fields stay null until the first change. The status starts as "1".
 * The type is a single char, so each code must be one character.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_DeviceTempArchives实体
    /// </summary>
    public class TDEV_DeviceTempArchives
    {
        /// <summary>
        /// This key is a caller-assigned string of at most 50 characters. The required URL below is
        /// a non-nullable string with no initializer, so it must also be set before validation
        /// succeeds.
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
        /// 设备模板编码
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string? C_DevTempCode { get; set; }

        /// <summary>
        /// 模板档案类型：1:基础信息模板；2:二维码模板；3:三维资料；4:3D模型；5:零配件；0:其它
        /// </summary>
        public char C_Type { get; set; }

        /// <summary>
        /// Url
        /// </summary>
        [MaxLength(255)]
        [Required]
        public string C_Url { get; set; }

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
