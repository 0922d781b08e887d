/*
 * Pairs C_MaintenancePlanCode with C_DeviceTempOpsContentCode for creation.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenancePlanContentCreateModel
    {
        public string C_MaintenancePlanCode { get; set; }
        public string C_DeviceTempOpsContentCode { get; set; }
    }
}
