/*
 * Update input for a plan: the creation fields plus status and a string list of plan contents.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TdevMaintenancePlanUpdateModel
    {
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        /// <summary>
        /// The cycle is a free string here, as in the create and view models.
        /// </summary>
        public string I_Cycle { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        /// <summary>
        /// 保养内容列表
        /// </summary>
        public IList<string> MaintenancePlanContentList { get; set; }
    }
}
