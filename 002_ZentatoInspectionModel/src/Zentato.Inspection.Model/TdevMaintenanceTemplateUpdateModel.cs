/*
 * Update input for a template; unlike the creation model it also carries C_DevTempCode, store code
 * and status.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenanceTemplateUpdateModel
    {
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        public string C_Content { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Type { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }
}
