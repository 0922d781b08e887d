using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    public interface ITmtnAlarmOrderRecordRepository : IRepositoryBase<TMTN_AlarmHandleRecord>
    {
    }

    public class TmtnAlarmOrderRecordRepository : RepositoryBase<TMTN_AlarmHandleRecord>, ITmtnAlarmOrderRecordRepository
    {
        public TmtnAlarmOrderRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
