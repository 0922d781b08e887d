using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsysMessageFileRepository : IRepositoryBase<TSYS_MessageFile>
    {
    }

    public class TsysMessageFileRepository : RepositoryBase<TSYS_MessageFile>, ITsysMessageFileRepository
    {
        public TsysMessageFileRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
