/*
 * Exposes the generic repository operations for TDEV_DevStoreLog entities behind an injectable
 * interface, with no queries of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreLogRepository : IRepositoryBase<TDEV_DevStoreLog>
    {
    }

    public class TdevDevStoreLogRepository : RepositoryBase<TDEV_DevStoreLog>, ITdevDevStoreLogRepository
    {
        public TdevDevStoreLogRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
