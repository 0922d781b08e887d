/*
 * Exposes the generic repository operations for TDEV_MaintenancePlan entities behind an injectable
 * interface, adding no queries or behaviour of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevMaintenancePlanRepository : IRepositoryBase<TDEV_MaintenancePlan>
    {
    }

    public class TdevMaintenancePlanRepository : RepositoryBase<TDEV_MaintenancePlan>, ITdevMaintenancePlanRepository
    {
        public TdevMaintenancePlanRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
