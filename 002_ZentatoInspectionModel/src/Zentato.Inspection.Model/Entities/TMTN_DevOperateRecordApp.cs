/*
 * Describes one attachment to a device operation record: a required name and URL of up to 255
 * characters each, a one-character type and status, and Guid-based audit stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 设备操作记录附件
    /// </summary>
    public partial class TMTN_DevOperateRecordApp
    {
        /// <summary>
        ///C_ID
        /// </summary>
        [MaxLength(50)]
        [Key]
        public string C_ID { get; set; }

        /// <summary>
        /// Capped at 50 characters and required, but nothing in this class links it to a record
        /// row.
        /// </summary>
        [Required]
        [MaxLength(50)]
        public string C_DevOperateRecordCode { get; set; }

        [Required]
        [MaxLength(255)]
        public string C_Name { get; set; }

        /// <summary>
        /// A URL longer than 255 characters fails MaxLength validation.
        /// </summary>
        [Required]
        [MaxLength(255)]
        public string C_Url { get; set; }

        /// <summary>
        /// Unlike C_Status, C_Type has no default, so it stays null on a new object and fails
        /// Required until it is set.
        /// </summary>
        [Required]
        [MaxLength(1)]
        public string C_Type { get; set; }

        [Required]
        [MaxLength(1)]
        [Display(Name = "状态")]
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
