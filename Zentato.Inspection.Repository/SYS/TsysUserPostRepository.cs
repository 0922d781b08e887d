using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsysUserPostRepository : IRepositoryBase<TSYS_UserPost>
    {
    }

    public class TsysUserPostRepository : RepositoryBase<TSYS_UserPost>, ITsysUserPostRepository
    {
        public TsysUserPostRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
