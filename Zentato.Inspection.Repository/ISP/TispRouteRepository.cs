/*
 * Gives TISP_Route the base repository operations and adds no queries of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispRouteRepository : IRepositoryBase<TISP_Route>
    {
    }

    public class TispRouteRepository : RepositoryBase<TISP_Route>, ITispRouteRepository
    {
        public TispRouteRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
