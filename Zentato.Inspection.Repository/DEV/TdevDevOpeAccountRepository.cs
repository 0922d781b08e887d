using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevOpeAccountRepository : IRepositoryBase<TDEV_DevOpeAccount>
    {
    }

    public class TdevDevOpeAccountRepository : RepositoryBase<TDEV_DevOpeAccount>, ITdevDevOpeAccountRepository
    {
        public TdevDevOpeAccountRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
