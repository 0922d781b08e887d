/*
 * Repository for TPRD_ProdSKU with no members of its own; every operation comes from the generic
 * RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITprdProdSKURepository : IRepositoryBase<TPRD_ProdSKU>
    {
    }

    public class TprdProdSKURepository : RepositoryBase<TPRD_ProdSKU>, ITprdProdSKURepository
    {
        public TprdProdSKURepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
