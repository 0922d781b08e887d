using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.VMC.Interface
{
    public interface IVMCDevCameraRepository : IRepositoryBase<TVMC_DevCamera>
    {
    }

    public class VMCDevCameraRepository : RepositoryBase<TVMC_DevCamera>, IVMCDevCameraRepository
    {
        public VMCDevCameraRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
