/*
 * Stores one block of configuration text for a device store code. The text is required and may be
 * up to 5000 characters, so it fits larger serialized settings than the 2048-character content
 * entries. The creator and creation time are required; the remark is optional and capped at 1024
 * characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>                                                                                                                                                   
    /// TDEV_DevOpeAccountConfig实体                                                                                                                                
    /// </summary>                                                                                                                                                  
    public class TDEV_DevOpeAccountConfig
    {
        /// <summary>
        /// The caller must assign this id, because it has no initializer. Validation only enforces
        /// its 50-character limit, since Key itself checks nothing. Keep it unique among
        /// configuration records, because it is the primary key.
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
        /// 配置
        /// </summary>
        [MaxLength(5000)]
        [Required]
        public string? C_Config { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [MaxLength(1024)]
        public string? C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        [Required]
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Required]
        public DateTime D_CreateOn { get; set; }
    }
}
