/*
 * Records one move of a device box between stores: C_LastStoreCode is where the box was and
 * C_CurrentStoreCode is where it went, both required and at most 50 characters. The key C_ID is a
 * string the caller sets.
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
    /// AI盒子迁移表
    /// </summary>
    public partial class TDEV_DevBoxMigrate
    {
        [Key]
        [MaxLength(50)]
        public string C_ID { get; set; }
        [Required]
        [MaxLength(100)]
        public string C_Name { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_DevBoxCode { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_LastStoreCode { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_CurrentStoreCode { get; set; }
        [Display(Name = "备注")]
        [MaxLength(1024)]
        public string C_Remark { get; set; }
        /// <summary>
        /// Only creation is recorded: the class has no updater or update-time fields.
        /// </summary>
        [Required]
        [Display(Name = "创建人")]
        public System.Guid C_CreateBy { get; set; }
        [Display(Name = "创建时间")]
        [Required]
        public System.DateTime D_CreateOn { get; set; }
    }
}
