/*
 * Stores one handling note against an alarm order, with a status, a remark and audit stamps. The
 * creator and updater are strings here rather than Guids.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 报警处理记录
    /// </summary>
    public partial class TMTN_AlarmHandleRecord
    {
        /// <summary>
        ///C_ID
        /// </summary>
        [MaxLength(50)]
        [Key]
        public string C_ID { get; set; }
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings during validation, but no
        /// length cap applies to this field or to C_Record.
        /// </summary>
        [Required]
        public string C_AlarmOrderCode { get; set; }

        [Required]
        public string C_Record { get; set; }
        /// <summary>
        /// Defaults to "1" on construction, so a new object already meets Required and MaxLength(1)
        /// unless the value is overwritten.
        /// </summary>
        [Required]
        [MaxLength(1)]
        public string C_Status { get; set; } = "1";
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        [Required]
        public string C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Required]
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// 更新者
        /// </summary>
        public string C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
    }
}
