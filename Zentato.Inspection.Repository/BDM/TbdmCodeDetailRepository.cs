/*
 * Gives TBDM_CodeDetail the generic add, update, delete, lookup and paging operations of
 * RepositoryBase, with nothing added.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITbdmCodeDetailRepository : IRepositoryBase<TBDM_CodeDetail>
    {
    }

    public class TbdmCodeDetailRepository : RepositoryBase<TBDM_CodeDetail>, ITbdmCodeDetailRepository
    {
        public TbdmCodeDetailRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
