/*
 * Exposes the generic repository operations for TDEV_DeviceTempArchives entities behind an
 * injectable interface, adding no queries or behaviour of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDeviceTempArchivesRepository : IRepositoryBase<TDEV_DeviceTempArchives>
    {
    }

    public class TdevDeviceTempArchivesRepository : RepositoryBase<TDEV_DeviceTempArchives>, ITdevDeviceTempArchivesRepository
    {
        public TdevDeviceTempArchivesRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
