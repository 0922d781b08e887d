using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsysUserRepository : IRepositoryBase<TSYS_User>
    {
    }

    public class TsysUserRepository : RepositoryBase<TSYS_User>, ITsysUserRepository
    {
        public TsysUserRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
