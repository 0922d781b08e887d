using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispSpotRouteRepository : IRepositoryBase<TISP_SpotRoute>
    {
    }

    public class TispSpotRouteRepository : RepositoryBase<TISP_SpotRoute>, ITispSpotRouteRepository
    {
        public TispSpotRouteRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
