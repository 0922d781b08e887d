using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITbdmProvRepository : IRepositoryBase<TBDM_Prov>
    {
    }

    public class TbdmProvRepository : RepositoryBase<TBDM_Prov>, ITbdmProvRepository
    {
        public TbdmProvRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
