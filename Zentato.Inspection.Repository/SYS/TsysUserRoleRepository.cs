using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsysUserRoleRepository : IRepositoryBase<TSYS_UserRole>
    {
    }

    public class TsysUserRoleRepository : RepositoryBase<TSYS_UserRole>, ITsysUserRoleRepository
    {
        public TsysUserRoleRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
