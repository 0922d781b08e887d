/*
 * Exposes the generic repository operations for TDEV_MaintenanceTemplate entities behind an
 * injectable interface, adding no queries or behaviour of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevMaintenanceTemplateRepository : IRepositoryBase<TDEV_MaintenanceTemplate>
    {
    }

    public class TdevMaintenanceTemplateRepository : RepositoryBase<TDEV_MaintenanceTemplate>, ITdevMaintenanceTemplateRepository
    {
        public TdevMaintenanceTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
