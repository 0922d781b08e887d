/*
 * Output shape of a plan-content link: both codes, the cycle string and creation audit, over
 * BaseViewModel.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TdevMaintenancePlanContentViewModel:BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_MaintenancePlanCode { get; set; }
        public string C_DeviceTempOpsContentCode { get; set; }
        /// <summary>
        /// A string-typed cycle, as in the update model.
        /// </summary>
        public string I_Cycle { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
