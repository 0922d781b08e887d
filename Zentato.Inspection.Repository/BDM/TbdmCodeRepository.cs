using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITbdmCodeRepository : IRepositoryBase<TBDM_CodeMain>
    {
    }

    public class TbdmCodeRepository : RepositoryBase<TBDM_CodeMain>, ITbdmCodeRepository
    {
        public TbdmCodeRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
