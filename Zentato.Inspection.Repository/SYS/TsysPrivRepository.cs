using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface ITsysPrivRepository : IRepositoryBase<TSYS_Priv>
    {
    }

    public class TsysPrivRepository : RepositoryBase<TSYS_Priv>, ITsysPrivRepository
    {
        public TsysPrivRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
