using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITpntStoreRepository : IRepositoryBase<TPNT_Store>
    {
    }

    public class TpntStoreRepository : RepositoryBase<TPNT_Store>, ITpntStoreRepository
    {
        public TpntStoreRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
