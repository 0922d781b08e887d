/*
 * Holds spot-user filters by spot id and user id.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class TispSpotUserSearchModel : BaseSearchModel
    {
        public string SpotId { get; set; }
        public string UserId { get; set; }
    }
}
