using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreDocRepository : IRepositoryBase<TDEV_DevStoreDoc>
    {
    }

    public class TdevDevStoreDocRepository : RepositoryBase<TDEV_DevStoreDoc>, ITdevDevStoreDocRepository
    {
        public TdevDevStoreDocRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
