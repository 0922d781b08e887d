/*
 * Holds spot-region filters by region name, spot id and region id, all as strings.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class TispSpotRegionSearchModel : BaseSearchModel
    {
        public string RegionName { get; set; }

        public string SpotId { get; set; }

        public string RegionId { get; set; }
    }
}
