/*
 * Stores a Scada page template for a device: a name, a C_DevCode, unbounded C_Content text, and
 * create and update audit fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// Scada页面模版
    /// </summary>
    public class TDEV_WebScada
    {
        /// <summary>
        /// The key is a caller-supplied string of up to 50 characters.
        /// </summary>
        [Key] //添加主键
        [MaxLength(50)]
        public string C_ID { get; set; }
        [MaxLength(100)]
        [Required]
        public string C_Name { get; set; }
        [MaxLength(50)]
        [Required]
        public string C_DevCode { get; set; }
        public string C_Content { get; set; }
        [Display(Name = "备注")]
        [MaxLength(1024)]
        public string C_Remark { get; set; }
        [Display(Name = "创建人")]
        [Required]
        public Guid C_CreateBy { get; set; }
        [Display(Name = "创建时间")]
        [Required]
        public DateTime D_CreateOn { get; set; }
        [Display(Name = "更新者")]
        public Guid? C_LastUpdatedBy { get; set; }
        [Display(Name = "更新时间")]
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// C_Status has no default here, so it is null on a new template and fails the Required
        /// check until it is set.
        /// </summary>
        [Display(Name = "状态")]
        [Required]
        [MaxLength(1)]
        public string C_Status { get; set; }

    }
}
