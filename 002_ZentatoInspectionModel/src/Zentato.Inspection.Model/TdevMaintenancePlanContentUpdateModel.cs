/*
 * Update input with both codes plus I_Cycle, which the creation model lacks.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenancePlanContentUpdateModel
    {
        public string C_MaintenancePlanCode { get; set; }
        public string C_DeviceTempOpsContentCode { get; set; }
        public string I_Cycle { get; set; }
    }
}
