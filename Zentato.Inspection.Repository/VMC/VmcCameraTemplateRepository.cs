using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.VMC.Interface
{
    public interface IVmcCameraTemplateRepository : IRepositoryBase<TVMC_CameraTemplate>
    {
    }

    public class VmcCameraTemplateRepository : RepositoryBase<TVMC_CameraTemplate>, IVmcCameraTemplateRepository
    {
        public VmcCameraTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
