/*
 * Binds the generic repository base to TMTN_DevOpsRecordApp without adding queries of its own.
 * TmtnDevOpsRecordRepository reads the same table directly to find record images.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsRecordAppRepository : IRepositoryBase<TMTN_DevOpsRecordApp>
    {
    }

    public class TmtnDevOpsRecordAppRepository : RepositoryBase<TMTN_DevOpsRecordApp>, ITmtnDevOpsRecordAppRepository
    {
        public TmtnDevOpsRecordAppRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
