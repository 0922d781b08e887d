/*
 * Exposes the generic repository operations for TDEV_DevicePart entities behind an injectable
 * interface, with no queries of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevicePartRepository : IRepositoryBase<TDEV_DevicePart>
    {
    }

    public class TdevDevicePartRepository : RepositoryBase<TDEV_DevicePart>, ITdevDevicePartRepository
    {
        public TdevDevicePartRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
