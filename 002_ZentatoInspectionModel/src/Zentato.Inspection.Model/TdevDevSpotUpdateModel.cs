/*
 * Update input repeating the create model's fields plus a status; it carries no id field.
 */
namespace Zentato.Inspection.Model
{
    public class TdevDevSpotUpdateModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_SpotCode { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }
}
