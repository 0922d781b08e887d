using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevCmdInstructionRepository : IRepositoryBase<TDEV_CmdInstruction>
    {
    }

    public class DevCmdInstructionRepository : RepositoryBase<TDEV_CmdInstruction>, IDevCmdInstructionRepository
    {
        public DevCmdInstructionRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
