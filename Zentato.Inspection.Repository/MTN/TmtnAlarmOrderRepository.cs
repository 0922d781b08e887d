using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    public interface ITmtnAlarmOrderRepository : IRepositoryBase<TMTN_AlarmOrder>
    {
    }

    public class TmtnAlarmOrderRepository : RepositoryBase<TMTN_AlarmOrder>, ITmtnAlarmOrderRepository
    {
        public TmtnAlarmOrderRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
