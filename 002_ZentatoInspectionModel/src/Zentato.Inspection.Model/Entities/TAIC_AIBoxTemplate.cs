using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    ///<summary>
    ///TAIC_AIBoxTemplate
    ///</summary>
    [Table("TAIC_AIBoxTemplate")]
    public partial class TaicAiboxTemplate
    {


           /// <summary>
           /// Primary key in C_ID, varchar(50), and not assigned anywhere in this class. CName,
           /// CQrcode, CMarker and CCreateBy are [Required], so they fail validation when null,
           /// empty or whitespace. Every other string may be null. CImagePath, CIconPath and
           /// CThreeDpath take up to 500 characters, CRemark takes 1024, and the remaining optional
           /// strings take 255. Only the column types set these limits; no [MaxLength] is declared
           /// here. IValiDays, I_Sort, DCreateOn and DLastUpdatedOn are nullable, so unlike
           /// TaicAibox a template row may have no creation time. CStatus is a plain int, so its
           /// [Required] always passes and an unset status is stored as 0. TDEV_BoxTemplate holds
           /// the same fields plus I_ProtocolType and a string status. The two classes share no
           /// code, so a length changed here does not change there.
           /// </summary>
           [Column("C_ID", TypeName="varchar(50)")]
           [Key]
           public string CId { get; set; }

           /// <summary>
           /// Desc:名称
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_Name", TypeName="varchar(100)")]
           [Required]
           public string CName { get; set; }

           /// <summary>
           /// Desc:二维码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_QRCode", TypeName="varchar(255)")]
           [Required]
           public string CQrcode { get; set; }

           /// <summary>
           /// Desc:标志
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_Marker", TypeName="varchar(255)")]
           [Required]
           public string CMarker { get; set; }

           /// <summary>
           /// Desc:生产地区
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_ProdArea", TypeName="varchar(255)")]
           public string CProdArea { get; set; }

           /// <summary>
           /// Desc:生产商
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_Manufacturer", TypeName="varchar(255)")]
           public string CManufacturer { get; set; }

           /// <summary>
           /// Desc:图片
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_ImagePath", TypeName="varchar(500)")]
           public string CImagePath { get; set; }

           /// <summary>
           /// Desc:图标
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_IconPath", TypeName="varchar(500)")]
           public string CIconPath { get; set; }

           /// <summary>
           /// Desc:3Dmodel
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_ThreeDPath", TypeName="varchar(500)")]
           public string CThreeDpath { get; set; }

           /// <summary>
           /// Desc:参数
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_Parameter", TypeName="varchar(255)")]
           public string CParameter { get; set; }

           /// <summary>
           /// Desc:联系人
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_Contacts", TypeName="varchar(255)")]
           public string CContacts { get; set; }

           /// <summary>
           /// Desc:联系电话
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_ContactPhone", TypeName="varchar(255)")]
           public string CContactPhone { get; set; }

           /// <summary>
           /// Desc:官网地址
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_OfficialWebsiteUrl", TypeName="varchar(255)")]
           public string COfficialWebsiteUrl { get; set; }

           /// <summary>
           /// Desc:有效天数
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("I_ValiDays", TypeName="int(11)")]
           public int? IValiDays { get; set; }

           /// <summary>
           /// Desc:排序
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("I_Sort", TypeName="int(11)")]
           public int? I_Sort { get; set; }

           /// <summary>
           /// Desc:备注
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_Remark", TypeName="varchar(1024)")]
           public string CRemark { get; set; }

           /// <summary>
           /// Desc:创建人
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_CreateBy", TypeName="varchar(50)")]
           [Required]
           public string CCreateBy { get; set; }

           /// <summary>
           /// Desc:创建时间
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("D_CreateOn", TypeName="datetime")]
           public DateTime? DCreateOn { get; set; }

           /// <summary>
           /// Desc:更新者
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_LastUpdatedBy", TypeName="varchar(50)")]
           public string CLastUpdatedBy { get; set; }

           /// <summary>
           /// Desc:更新时间
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("D_LastUpdatedOn", TypeName="datetime")]
           public DateTime? DLastUpdatedOn { get; set; }

           /// <summary>
           /// Desc:状态
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_Status", TypeName="int(11)")]
           [Required]
           public int CStatus { get; set; }
    }
}
