/*
 * Filters by id, name, dev-store code and the previous and current store codes of a move.
 */
namespace Zentato.Inspection.Model
{
    public class TdevDevStoreMigrateSearchModel:BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_LastStoreCode { get; set; }
        public string C_CurrentStoreCode { get; set; }
    }
}
