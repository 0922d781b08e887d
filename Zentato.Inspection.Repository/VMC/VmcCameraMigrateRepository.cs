using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.VMC.Interface
{
    public interface IVmcCameraMigrateRepository : IRepositoryBase<TVMC_CameraMigrate>
    {
    }

    public class VmcCameraMigrateRepository : RepositoryBase<TVMC_CameraMigrate>, IVmcCameraMigrateRepository
    {
        public VmcCameraMigrateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
