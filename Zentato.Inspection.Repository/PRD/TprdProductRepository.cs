using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITprdProductRepository : IRepositoryBase<TPRD_Product>
    {
    }

    public class TprdProductRepository : RepositoryBase<TPRD_Product>, ITprdProductRepository
    {
        public TprdProductRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
