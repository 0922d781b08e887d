using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevBoxRepository : IRepositoryBase<TDEV_DevBox>
    {
    }

    public class DevBoxRepository : RepositoryBase<TDEV_DevBox>, IDevBoxRepository
    {
        public DevBoxRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
