using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnSpotDevOpsContentRepository : IRepositoryBase<TMTN_SpotDevOpsContent>
    {
    }

    public class TmtnSpotDevOpsContentRepository : RepositoryBase<TMTN_SpotDevOpsContent>, ITmtnSpotDevOpsContentRepository
    {
        public TmtnSpotDevOpsContentRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
