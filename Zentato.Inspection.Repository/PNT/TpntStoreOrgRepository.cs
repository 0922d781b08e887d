using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITpntStoreOrgRepository : IRepositoryBase<TPNT_StoreOrg>
    {
    }

    public class TpntStoreOrgRepository : RepositoryBase<TPNT_StoreOrg>, ITpntStoreOrgRepository
    {
        public TpntStoreOrgRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
