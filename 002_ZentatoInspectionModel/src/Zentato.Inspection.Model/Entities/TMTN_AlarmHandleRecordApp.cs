/*
 * Describes one attachment belonging to an alarm handling record: a name, a URL and a
 * one-character type, with a status, a remark and a creation stamp but no update fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// 报警处理记录附件
    /// </summary>
    public partial class TMTN_AlarmHandleRecordApp
    {
        /// <summary>
        ///C_ID
        /// </summary>
        [MaxLength(50)]
        [Key]
        public string C_ID { get; set; }
        [Required]
        public string C_AlarmHandleRecordCode { get; set; }
        [Required]
        public string C_Name { get; set; }

        [Required]
        public string C_Url { get; set; }

        /// <summary>
        /// C_Type and C_Status both default to "1" and are each one character long, so a freshly
        /// built attachment passes validation on these two fields as it stands.
        /// </summary>
        [Required]
        [MaxLength(1)]
        public string C_Type { get; set; } = "1";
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
    }
}
