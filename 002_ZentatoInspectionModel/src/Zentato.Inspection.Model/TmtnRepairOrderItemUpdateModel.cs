using System.ComponentModel.DataAnnotations;
using Basic.Enums;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Changes only the text, remark and status of an entry. The parent order of an entry cannot be
    /// changed through this model.
    /// </summary>
    public class TmtnRepairOrderItemUpdateModel
    {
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

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        [Display(Name = "记录状态")]
        public string C_Status { get; set; }

    }
}
