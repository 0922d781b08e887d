using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDeviceTemplateRepository : IRepositoryBase<TDEV_DeviceTemplate>
    {
    }

    public class TdevDeviceTemplateRepository : RepositoryBase<TDEV_DeviceTemplate>, ITdevDeviceTemplateRepository
    {
        public TdevDeviceTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
