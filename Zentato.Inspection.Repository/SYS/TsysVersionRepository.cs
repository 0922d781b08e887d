/*
 * Gives TSYS_Version rows the operations inherited from RepositoryBase, adding no members of its
 * own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsysVersionRepository : IRepositoryBase<TSYS_Version>
    {
    }

    public class TsysVersionRepository : RepositoryBase<TSYS_Version>, ITsysVersionRepository
    {
        public TsysVersionRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
