using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface Idev_HandRepository : IRepositoryBase<TDEV_Hand>
    {
    }

    public class dev_HandRepository : RepositoryBase<TDEV_Hand>, Idev_HandRepository
    {
        public dev_HandRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
