/*
 * Holds spot-record filters by store, area and device store, plus a map flag that defaults to
 * false.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class AllSpotRecordSearchModel: BaseSearchModel
    {
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
        public bool bMapShow { get; set; } = false;
        public string C_DevStoreCode { get; set; }
    }
}
