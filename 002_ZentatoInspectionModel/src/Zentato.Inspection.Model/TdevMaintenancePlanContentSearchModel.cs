/*
 * Search filters by id, plan code or content code, on top of BaseSearchModel.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenancePlanContentSearchModel : BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_MaintenancePlanCode { get; set; }
        public string C_DeviceTempOpsContentCode { get; set; }
    }
}
