using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispSpotContentRepository : IRepositoryBase<TISP_SpotContent>
    {
    }

    public class TispSpotContentRepository : RepositoryBase<TISP_SpotContent>, ITispSpotContentRepository
    {
        public TispSpotContentRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
