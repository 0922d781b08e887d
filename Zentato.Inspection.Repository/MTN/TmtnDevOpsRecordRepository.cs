using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsRecordRepository : IRepositoryBase<TMTN_DevOpsRecord>
    {
    }

    public class TmtnDevOpsRecordRepository : RepositoryBase<TMTN_DevOpsRecord>, ITmtnDevOpsRecordRepository
    {
        public TmtnDevOpsRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
