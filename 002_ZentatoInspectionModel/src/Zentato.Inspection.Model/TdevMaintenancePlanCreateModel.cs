/*
 * Creation input for a maintenance plan: name, C_DevTempCode, cycle string, store code and remark.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenancePlanCreateModel
    {
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        public string I_Cycle { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Remark { get; set; }
    }
}
