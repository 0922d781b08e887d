/*
 * Output shape of a plan: the creation fields, id, status, creation audit, optional update audit
 * and the content list.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TdevMaintenancePlanViewModel : BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        public string I_Cycle { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
        /// <summary>
        /// The same IList&lt;string&gt; type as the update model, so a view's content list fits an
        /// update without conversion.
        /// </summary>
        public IList<string> MaintenancePlanContentList { get; set; }
    }
}
