using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface ILargeScreenEventRepository : IRepositoryBase<TLGS_LargeScreenEvent>
    {
    }

    public class LargeScreenEventRepository : RepositoryBase<TLGS_LargeScreenEvent>, ILargeScreenEventRepository
    {
        public LargeScreenEventRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
