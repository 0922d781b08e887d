using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispSpotRepository : IRepositoryBase<TISP_Spot>
    {
    }

    public class TispSpotRepository : RepositoryBase<TISP_Spot>, ITispSpotRepository
    {
        public TispSpotRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
