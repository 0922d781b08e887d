using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreRepository : IRepositoryBase<TDEV_DevStore>
    {
    }

    public class TdevDevStoreRepository : RepositoryBase<TDEV_DevStore>, ITdevDevStoreRepository
    {
        public TdevDevStoreRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
