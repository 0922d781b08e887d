using System.ComponentModel.DataAnnotations;
using Basic.Enums;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Can reassign both codes of an existing link and change its status. The status is held as the
    /// strings "1", "0" or "-1".
    /// </summary>
    public class TmtnSpotDevOpsContentUpdateModel
    {
        /// <summary>
        /// 巡检点明细CODE
        /// </summary>
        [Display(Name = "巡检点明细CODE")]
        public string C_SpotCode { get; set; }

        /// <summary>
        /// 维护明细CODE
        /// </summary>
        [Display(Name = "维护明细CODE")]
        public string C_DevOpsContentCode { get; set; }
            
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
