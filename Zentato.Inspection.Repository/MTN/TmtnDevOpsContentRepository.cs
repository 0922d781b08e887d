/*
 * Binds the generic repository base to TMTN_DevOpsContent without adding any queries; every
 * operation comes from RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsContentRepository : IRepositoryBase<TMTN_DevOpsContent>
    {
    }

    public class TmtnDevOpsContentRepository : RepositoryBase<TMTN_DevOpsContent>, ITmtnDevOpsContentRepository
    {
        public TmtnDevOpsContentRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
