/*
 * One instruction line tied to a command by C_CmdCode; I_ExeOrder is the number by which a
 * command's instructions can be put in execution order.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations.Schema;
namespace Zentato.Inspection.Model.Entities
{
    public partial class TDEV_CmdInstruction
    {
           [Key]
           public string C_ID { get; set; }
           public string C_CmdCode { get; set; }
           public string C_Instruction { get; set; }
           /// <summary>
           /// Plain int, so an instruction created without an order reads as 0.
           /// </summary>
           public int I_ExeOrder { get; set; }
           public string C_Remark { get; set; }
           public string C_CreateBy { get; set; }
           public System.DateTime D_CreateOn { get; set; }
           public string C_Creator { get; set; }
    }
}
