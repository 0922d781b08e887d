using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.VMC.Interface
{
    public interface IVmcCameraRepository : IRepositoryBase<TVMC_Camera>
    {
    }

    public class VmcCameraRepository : RepositoryBase<TVMC_Camera>, IVmcCameraRepository
    {
        public VmcCameraRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
