using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnRepairOrderRepository : IRepositoryBase<TMTN_RepairOrder>
    {
    }

    public class TmtnRepairOrderRepository : RepositoryBase<TMTN_RepairOrder>, ITmtnRepairOrderRepository
    {
        public TmtnRepairOrderRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
