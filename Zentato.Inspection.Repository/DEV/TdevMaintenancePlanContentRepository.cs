/*
 * Exposes the generic repository operations for TDEV_MaintenancePlanContent entities behind an
 * injectable interface, adding no queries, filters or behaviour of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevMaintenancePlanContentRepository : IRepositoryBase<TDEV_MaintenancePlanContent>
    {
    }

    public class TdevMaintenancePlanContentRepository : RepositoryBase<TDEV_MaintenancePlanContent>, ITdevMaintenancePlanContentRepository
    {
        public TdevMaintenancePlanContentRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
