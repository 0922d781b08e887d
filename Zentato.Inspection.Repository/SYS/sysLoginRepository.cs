/*
 * Gives TSYS_Login rows the operations inherited from RepositoryBase, with no extra queries or
 * state of its own.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface IsysLoginRepository : IRepositoryBase<TSYS_Login>
    {
    }

    public class sysLoginRepository : RepositoryBase<TSYS_Login>, IsysLoginRepository
    {
        public sysLoginRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
