/*
 * Assigns one content item to a spot by pairing a spot code with a content code, each required and
 * at most 50 characters. It also holds a status that defaults to "1", a remark and Guid audit
 * stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 营业点维保内容表
    /// </summary>
    public partial class TMTN_SpotDevOpsContent
    {
        /// <summary>
        ///C_ID
        /// </summary>
        [Key]
        [MaxLength(50)]
        public string C_ID { get; set; }

        /// <summary>
        /// No attribute here makes the pair of spot code and content code unique, so duplicate
        /// pairs pass validation.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string C_SpotCode { get; set; }

        /// <summary>
        /// Has the same 50-character limit as the C_ID of TMTN_DevOpsContent, so any such key fits.
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string C_DevOpsContentCode { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [Display(Name = "状态")]
        [Required]
        [MaxLength(1)]
        public string C_Status { get; set; } = "1";

        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")]
        [MaxLength(1024)]
        public string C_Remark { get; set; }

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

    }
}
