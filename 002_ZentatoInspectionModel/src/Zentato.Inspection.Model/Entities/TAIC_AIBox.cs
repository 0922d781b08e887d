using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    ///<summary>
    ///TAIC_AIBox
    ///</summary>
    [Table("TAIC_AIBox")]
    public partial class TaicAibox
    {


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
           /// Desc:AI盒子编码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_AIBoxNo", TypeName="varchar(50)")]
           [Required]
           public string CAiboxNo { get; set; }

           /// <summary>
           /// Desc:二维码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_QRCode", TypeName="varchar(255)")]
           [Required]
           public string CQrcode { get; set; }

           /// <summary>
           /// Desc:机器码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_MachineCode", TypeName="varchar(255)")]
           [Required]
           public string CMachineCode { get; set; }

           /// <summary>
           /// Desc:出厂日期
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("D_ProdDate", TypeName="datetime")]
           public DateTime? DProdDate { get; set; }

           /// <summary>
           /// Desc:AI盒子模板编码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_AIBoxTemplateCode", TypeName="varchar(50)")]
           [Required]
           public string CAiboxTemplateCode { get; set; }

           /// <summary>
           /// Desc:门店编码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_StoreCode", TypeName="varchar(50)")]
           [Required]
           public string CStoreCode { get; set; }

           /// <summary>
           /// Desc:配置文件URL
           /// Default:
           /// Nullable:True
           /// </summary>
           [Column("C_CfgUrl", TypeName="varchar(1024)")]
           public string CCfgUrl { get; set; }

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
           public DateTime DCreateOn { get; set; }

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
           /// Desc:运行状态
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_RunStatus", TypeName="int(11)")]
           public int CRunStatus { get; set; }

           /// <summary>
           /// Desc:状态
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_Status", TypeName="int(11)")]
           public int CStatus { get; set; }
    }
}
