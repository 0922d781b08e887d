/*
 * Declares a repository interface and class for TMTN_AlarmHandleRecordApp that add no members, so
 * the inherited RepositoryBase operations are all they offer.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    public interface ITmtnAlarmOrderRecordAppRepository : IRepositoryBase<TMTN_AlarmHandleRecordApp>
    {
    }

    public class TmtnAlarmOrderRecordAppRepository : RepositoryBase<TMTN_AlarmHandleRecordApp>, ITmtnAlarmOrderRecordAppRepository
    {
        public TmtnAlarmOrderRecordAppRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
