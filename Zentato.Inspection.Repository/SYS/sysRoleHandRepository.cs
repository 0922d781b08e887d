using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface IsysRoleHandRepository : IRepositoryBase<TSYS_RoleHand>
    {
    }

    public class sysRoleHandRepository : RepositoryBase<TSYS_RoleHand>, IsysRoleHandRepository
    {
        public sysRoleHandRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
