/*
 * Describes an AI box template: identity, QR code and marker, maker details, media paths,
 * parameters and contact data, plus validity days, protocol type, sort order and audit fields.
 * Validation attributes give each string its length limit. Besides the key, only the name, QR
 * code, marker, protocol type, creator, creation time and status carry [Required].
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
    /// AI盒子模板表
    /// </summary>
    public partial class TDEV_BoxTemplate
    {
           [Key]
           [MaxLength(50)]
           public string C_ID { get; set; }
           [Required]
           [MaxLength(100)]
           public string C_Name { get; set; }
           [Required]
           [MaxLength(255)]
           public string C_QRCode { get; set; }
           [Required]
           [MaxLength(255)]
           public string C_Marker { get; set; }
           [MaxLength(255)]
           public string C_ProdArea { get; set; }
           [MaxLength(255)]
           public string C_Manufacturer { get; set; }
           /// <summary>
           /// Image, icon and 3D paths allow up to 500 characters, longer than the 255 used by the
           /// other descriptive strings.
           /// </summary>
           [MaxLength(500)]
           public string C_ImagePath { get; set; }
           [MaxLength(500)]
           public string C_IconPath { get; set; }
           [MaxLength(500)]
           public string C_ThreeDPath { get; set; }
           [MaxLength(255)]
           public string C_Parameter { get; set; }
           [MaxLength(255)]
           public string C_Contacts { get; set; }
           [MaxLength(255)]
           public string C_ContactPhone { get; set; }
           [MaxLength(255)]
           public string C_OfficialWebsiteUrl { get; set; }
           /// <summary>
           /// Null when no validity period in days is set.
           /// </summary>
           public int? I_ValiDays { get; set; }
           /// <summary>
           /// Non-nullable int, so it always holds a value; a new object starts at 0.
           /// </summary>
           [Required]
           public int I_ProtocolType { get; set; }       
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
           [Required]
           [MaxLength(1)]
           [Display(Name = "状态")]
           public string C_Status { get; set; } = "1";
    }
}
