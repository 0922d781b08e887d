/*
 * Input linking a spot-detail code to a maintenance-content code, with a remark. The update model
 * adds C_Status, which creation does not take, and the Display names only label fields.
 */
using System.ComponentModel.DataAnnotations;
using Basic.Enums;

namespace Zentato.Inspection.Model
{
    public class TmtnSpotDevOpsContentCreateModel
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
    }
}
