/*
 * Search filters by id, dev-store code or spot code, extending BaseSearchModel.
 */
namespace Zentato.Inspection.Model
{
    public class TdevDevSpotSearchModel:BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_SpotCode { get; set; }
    }
}
