using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface ILGSLargeScreenRepository : IRepositoryBase<TLGS_LargeScreen>
    {
    }

    public class LGSLargeScreenRepository : RepositoryBase<TLGS_LargeScreen>, ILGSLargeScreenRepository
    {
        public LGSLargeScreenRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
