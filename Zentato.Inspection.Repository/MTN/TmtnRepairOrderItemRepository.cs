/*
 * Repository for TMTN_RepairOrderItem rows that adds no members of its own, so all access comes
 * from RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnRepairOrderItemRepository : IRepositoryBase<TMTN_RepairOrderItem>
    {
    }

    public class TmtnRepairOrderItemRepository : RepositoryBase<TMTN_RepairOrderItem>, ITmtnRepairOrderItemRepository
    {
        public TmtnRepairOrderItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
