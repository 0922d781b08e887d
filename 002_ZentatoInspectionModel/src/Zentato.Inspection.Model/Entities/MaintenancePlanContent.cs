/*
 * Links a maintenance plan to one C_DeviceTempOpsContentCode entry with its own day cycle, and
 * records who created the link and when.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 维护计划内容
    /// </summary>
    public class TDEV_MaintenancePlanContent
    {
        /// <summary>
        /// The key is a caller-supplied string of up to 50 characters with no default, so it is
        /// null until set.
        /// </summary>
        [Key] //添加主键
        [MaxLength(50)]
        public string C_ID { get; set; }
        [MaxLength(50)]
        [Required]
        public string C_MaintenancePlanCode { get; set; }
        [MaxLength(50)]
        [Required]
        public string C_DeviceTempOpsContentCode { get; set; }
        /// <summary>
        /// 执行周期 （天)
        /// </summary>
        [Required]
        public int I_Cycle { get; set; }
        [Display(Name = "创建人")]
        [Required]
        public Guid C_CreateBy { get; set; }
        [Display(Name = "创建时间")]
        [Required]
        public DateTime D_CreateOn { get; set; }
    }
}
