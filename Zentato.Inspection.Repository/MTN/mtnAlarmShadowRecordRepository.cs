using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    public interface ImtnAlarmShadowRecordRepository : IRepositoryBase<TMTN_AlarmShadowRecord>
    {
    }

    public class mtnAlarmShadowRecordRepository : RepositoryBase<TMTN_AlarmShadowRecord>, ImtnAlarmShadowRecordRepository
    {
        public mtnAlarmShadowRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
