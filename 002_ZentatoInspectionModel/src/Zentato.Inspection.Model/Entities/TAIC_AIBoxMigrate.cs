/*
 * Maps one row of the TAIC_AIBoxMigrate table, which records an AI box, by its code, moving from
 * one store to another. CLastStoreCode holds the store before the move and CCurrentStoreCode the
 * store after it. The Table and Column attributes fix the table name and each column's name and
 * SQL type, so a property's name need not match its column. [Required] marks the values that must
 * be set before validation passes; the rest may stay null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    ///<summary>
    ///TAIC_AIBoxMigrate
    ///</summary>
    [Table("TAIC_AIBoxMigrate")]
    public partial class TaicAiboxMigrate
    {


           /// <summary>
           /// String primary key, at most 50 characters by its varchar(50) type; nothing here
           /// generates it, so the caller must set it.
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
           /// Desc:AI盒子编码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_AIBoxCode", TypeName="varchar(50)")]
           [Required]
           public string CAiboxCode { get; set; }

           /// <summary>
           /// Desc:最后所在门店编码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_LastStoreCode", TypeName="varchar(50)")]
           [Required]
           public string CLastStoreCode { get; set; }

           /// <summary>
           /// Desc:当前门店编码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_CurrentStoreCode", TypeName="varchar(50)")]
           [Required]
           public string CCurrentStoreCode { get; set; }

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
           [Column("D_CreateOn", TypeName="varchar(100)")]
           [Required]
           public string DCreateOn { get; set; }
    }
}
