using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface ILargeScreenControlRepository : IRepositoryBase<TLGS_LargeScreenControl>
    {
    }

    public class LargeScreenControlRepository : RepositoryBase<TLGS_LargeScreenControl>, ILargeScreenControlRepository
    {
        public LargeScreenControlRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
