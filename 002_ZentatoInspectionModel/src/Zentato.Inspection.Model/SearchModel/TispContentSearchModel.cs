/*
 * Extends BaseSearchModel with name, store and status filters for content items.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class TispContentSearchModel : BaseSearchModel
    {
        public string C_Name { get; set; }

        public string C_StoreCode { get; set; }

        public string C_Status { get; set; }
    }
}
