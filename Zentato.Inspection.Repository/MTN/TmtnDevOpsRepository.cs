using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsRepository : IRepositoryBase<TMTN_DevOps>
    {
    }

    public class TmtnDevOpsRepository : RepositoryBase<TMTN_DevOps>, ITmtnDevOpsRepository
    {
        public TmtnDevOpsRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
