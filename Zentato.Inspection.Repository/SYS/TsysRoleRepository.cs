using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsysRoleRepository : IRepositoryBase<TSYS_Role>
    {
    }

    public class TsysRoleRepository : RepositoryBase<TSYS_Role>, ITsysRoleRepository
    {
        public TsysRoleRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
