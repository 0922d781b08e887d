/*
 * AI box record checked by data-annotation attributes: [Key] marks C_ID, [Required] lists the
 * mandatory values and [MaxLength] caps string lengths, so oversize or missing strings fail
 * validation. Audit fields keep the creating user as a Guid and leave the updater and update time
 * nullable until a change is made.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations.Schema;
namespace Zentato.Inspection.Model.Entities
{
    public partial class TDEV_Box
    {
        [Key]
        [MaxLength(50)]
        public string C_ID { get; set; }
        [Required]
        [MaxLength(100)]
        public string C_Name { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_BoxNo { get; set; }
        [Required]
        [MaxLength(255)]
        public string C_QRCode { get; set; }
        [Required]
        [MaxLength(255)]
        public string C_MachineCode { get; set; }
        [Required]
        public System.DateTime D_ProdDate { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_BoxTempCode { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_StoreCode { get; set; }       
        /// <summary>
        /// Optional sort position; null when no order is given.
        /// </summary>
        public int? I_Sort { get; set; }
        [Display(Name = "备注")]
        [MaxLength(1024)]
        public string C_Remark { get; set; }
        [Required]
        [Display(Name = "创建人")]
        public System.Guid C_CreateBy { get; set; }
        [Display(Name = "创建时间")]
        [Required]
        public System.DateTime D_CreateOn { get; set; }
        [Display(Name = "更新者")]
        public Guid? C_LastUpdatedBy { get; set; }
        [Display(Name = "更新时间")]
        public System.DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// Both status strings default to "1" on a new object and allow one character, so any
        /// status value must be a single-character code.
        /// </summary>
        [Required]
        [MaxLength(1)]
        [Display(Name = "运行状态")]
        public string C_RunStatus { get; set; } = "1";
        [Required]
        [MaxLength(1)]
        [Display(Name = "状态")]
        public string C_Status { get; set; } = "1";
    }
}
