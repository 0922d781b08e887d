/*
 * Holds spot-route filters by route name, spot id, route id and store, all held as strings.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class TispSpotRouteSearchModel : BaseSearchModel
    {
        public string RouteName { get; set; }

        public string SpotId { get; set; }

        public string RouteId { get; set; }
        public string C_StoreCode { get; set; }
    }
}
