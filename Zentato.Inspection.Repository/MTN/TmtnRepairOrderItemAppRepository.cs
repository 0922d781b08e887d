/*
 * Repository for TMTN_RepairOrderItemApp rows that adds no members of its own, so all access comes
 * from RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnRepairOrderItemAppRepository : IRepositoryBase<TMTN_RepairOrderItemApp>
    {
    }

    public class TmtnRepairOrderItemAppRepository : RepositoryBase<TMTN_RepairOrderItemApp>, ITmtnRepairOrderItemAppRepository
    {
        public TmtnRepairOrderItemAppRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
