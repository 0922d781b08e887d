/*
 * Command record with name, number, description, type, C_OrgCode, a rollback flag and audit
 * fields. Only [Key] is applied, so this class carries no length or required-value checks.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations.Schema;
namespace Zentato.Inspection.Model.Entities
{
    public partial class TDEV_Cmd
    {
           [Key]
           public string C_ID { get; set; }
           public string C_Name { get; set; }
           public string C_Number { get; set; }
           public string C_Description { get; set; }
           public string C_Type { get; set; }
           public string C_OrgCode { get; set; }
           public bool B_RollBack { get; set; }
           public string C_Remark { get; set; }
           public string C_CreateBy { get; set; }
           public System.DateTime D_CreateOn { get; set; }
           public string C_Creator { get; set; }
           public string C_LastUpdatedBy { get; set; }
           public System.DateTime? D_LastUpdatedOn { get; set; }
           public string C_Modifier { get; set; }
           /// <summary>
           /// Status defaults to "1" on a new object; the update fields stay null until set.
           /// </summary>
           public string C_Status { get; set; } = "1";
    }
}
