using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevCmdRepository : IRepositoryBase<TDEV_Cmd>
    {
    }

    public class DevCmdRepository : RepositoryBase<TDEV_Cmd>, IDevCmdRepository
    {
        public DevCmdRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
