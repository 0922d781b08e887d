/*
 * Links a device store code to a spot code as a single record. Both codes are required and capped
 * at 50 characters. The creator and creation time are also required, and the remark is optional.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// 点信息
    /// </summary>
    public class TDEV_DevSpot
    {
        /// <summary>
        /// The caller supplies this id, since there is no default. Only its 50-character limit is
        /// validated.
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
        /// 点编码
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string? C_SpotCode { get; set; }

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
