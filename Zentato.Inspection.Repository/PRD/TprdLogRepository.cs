/*
 * Repository for TPRD_Log with no members of its own, so all access comes from RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITprdLogRepository : IRepositoryBase<TPRD_Log>
    {
    }

    public class TprdLogRepository : RepositoryBase<TPRD_Log>, ITprdLogRepository
    {
        public TprdLogRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
