using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsysOrganizeRepository : IRepositoryBase<TSYS_Org>
    {
    }

    public class TsysOrganizeRepository : RepositoryBase<TSYS_Org>, ITsysOrganizeRepository
    {
        public TsysOrganizeRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
