using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevInstructionRepository : IRepositoryBase<TDEV_Instruction>
    {
    }

    public class DevInstructionRepository : RepositoryBase<TDEV_Instruction>, IDevInstructionRepository
    {
        public DevInstructionRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
