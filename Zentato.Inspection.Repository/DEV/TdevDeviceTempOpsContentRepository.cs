/*
 * Exposes the generic repository operations for TDEV_DeviceTempOpsContent entities behind an
 * injectable interface, adding no queries or behaviour of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDeviceTempOpsContentRepository : IRepositoryBase<TDEV_DeviceTempOpsContent>
    {
    }

    public class TdevDeviceTempOpsContentRepository : RepositoryBase<TDEV_DeviceTempOpsContent>, ITdevDeviceTempOpsContentRepository
    {
        public TdevDeviceTempOpsContentRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
