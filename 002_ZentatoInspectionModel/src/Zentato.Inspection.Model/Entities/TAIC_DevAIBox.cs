/*
 * Maps a TAIC_DevAIBox row that pairs one AI box code with one camera code, plus who created the
 * pairing and when. Column attributes give the database column names and types, and [Required]
 * marks the values that must be present.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    ///<summary>
    ///TAIC_DevAIBox
    ///</summary>
    [Table("TAIC_DevAIBox")]
    public partial class TaicDevAibox
    {


           /// <summary>
           /// Key of the pairing row. Each row holds a single camera code, so a box linked to
           /// several cameras needs one row, with its own distinct CId, per camera.
           /// </summary>
           [Column("C_ID", TypeName="varchar(50)")]
           [Key]
           public string CId { get; set; }

           /// <summary>
           /// Desc:AI盒子编码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_AIBoxCode", TypeName="varchar(50)")]
           [Required]
           public string CAiboxCode { get; set; }

           /// <summary>
           /// Desc:摄像头编码
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_CameraCode", TypeName="varchar(50)")]
           [Required]
           public string CCameraCode { get; set; }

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
           /// Desc:创建人
           /// Default:
           /// Nullable:False
           /// </summary>
           [Column("C_Creator", TypeName="varchar(50)")]
           [Required]
           public string CCreator { get; set; }
    }
}
