/*
 * Update input with the same four fields as the log creation model and no id.
 */
namespace Zentato.Inspection.Model
{
    public class TdevDevStoreLogUpdateModel
    {
        public string C_Type { get; set; }
        public string C_DeviceCode { get; set; }
        public string C_LogMsg { get; set; }
        public string C_Remark { get; set; }
    }
}
