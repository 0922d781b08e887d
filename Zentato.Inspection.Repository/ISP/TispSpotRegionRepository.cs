using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispSpotRegionRepository : IRepositoryBase<TISP_SpotRegion>
    {
    }

    public class TispSpotRegionRepository : RepositoryBase<TISP_SpotRegion>, ITispSpotRegionRepository
    {
        public TispSpotRegionRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
