/*
 * Extends BaseSearchModel with store and name filters for routes.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class TispRouteSearchModel : BaseSearchModel
    {
        public string C_StoreCode { get; set; }
        public string C_Name { get; set; }
    }
}
