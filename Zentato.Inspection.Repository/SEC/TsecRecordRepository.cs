/*
 * Repository for TSEC_Record with no members of its own; every operation comes from the generic
 * RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsecRecordRepository : IRepositoryBase<TSEC_Record>
    {
    }

    public class TsecRecordRepository : RepositoryBase<TSEC_Record>, ITsecRecordRepository
    {
        public TsecRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
