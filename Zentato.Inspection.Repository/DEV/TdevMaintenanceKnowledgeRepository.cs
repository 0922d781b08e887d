/*
 * Exposes the generic repository operations for TDEV_MaintenanceKnowledge entities behind an
 * injectable interface, adding no queries or behaviour of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevMaintenanceKnowledgeRepository : IRepositoryBase<TDEV_MaintenanceKnowledge>
    {
    }

    public class TdevMaintenanceKnowledgeRepository : RepositoryBase<TDEV_MaintenanceKnowledge>, ITdevMaintenanceKnowledgeRepository
    {
        public TdevMaintenanceKnowledgeRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
