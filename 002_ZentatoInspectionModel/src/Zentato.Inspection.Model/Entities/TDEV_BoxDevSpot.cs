/*
 * Links an AI box, by C_BoxCode, to a device spot, by C_DevSpotCode, and gives the spot a Chinese
 * name, an optional English name and a group name. Validation attributes mark the required values
 * and length limits, and the audit fields record the creating user's Guid and the creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations.Schema;
namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// AI盒子-设备位置表
    /// </summary>
    public partial class TDEV_BoxDevSpot
    {
        [Key]
        [MaxLength(50)]
        public string C_ID { get; set; }
        [Required]
        [MaxLength(100)]
        public string C_ChineseName { get; set; }       
        /// <summary>
        /// The only optional name; the Chinese and group names are required.
        /// </summary>
        [MaxLength(100)]
        public string C_EnglishName { get; set; }
        [Required]
        [MaxLength(100)]
        public string C_GroupName { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_BoxCode { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_DevSpotCode { get; set; }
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
        /// Defaults to "1" for a new object and is limited to one character.
        /// </summary>
        [Required]
        [MaxLength(1)]
        [Display(Name = "状态")]
        public string C_Status { get; set; } = "1";
    }
}
