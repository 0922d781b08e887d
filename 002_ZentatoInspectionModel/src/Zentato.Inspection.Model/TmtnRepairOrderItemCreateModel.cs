/*
 * Input for adding one record line to a repair order, linked through C_RepairCode. Unlike the item
 * update and view models, it carries no status and no file list.
 */
using System.ComponentModel.DataAnnotations;
using Basic.Enums;

namespace Zentato.Inspection.Model
{
    public class TmtnRepairOrderItemCreateModel
    {
        /// <summary>
        /// 维修单ID
        /// </summary>
        [Display(Name = "维修单ID")]
        public string C_RepairCode { get; set; }

        /// <summary>
        /// 维修记录
        /// </summary>
        [Display(Name = "维修记录")]
        public string C_RepairRecord { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")]
        public string C_Remark { get; set; }
    }
}
