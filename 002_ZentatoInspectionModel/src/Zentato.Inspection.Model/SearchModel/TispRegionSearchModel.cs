/*
 * Extends BaseSearchModel with a single name filter for regions.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class TispRegionSearchModel : BaseSearchModel
    {
        public string C_Name { get; set; }
    }
}
