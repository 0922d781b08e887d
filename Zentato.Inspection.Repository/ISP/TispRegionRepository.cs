/*
 * Gives TISP_Region the base repository operations and adds no queries of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispRegionRepository : IRepositoryBase<TISP_Region>
    {
    }

    public class TispRegionRepository : RepositoryBase<TISP_Region>, ITispRegionRepository
    {
        public TispRegionRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
