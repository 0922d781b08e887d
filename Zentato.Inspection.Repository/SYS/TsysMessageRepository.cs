using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsysMessageRepository : IRepositoryBase<TSYS_Message>
    {
    }

    public class TsysMessageRepository : RepositoryBase<TSYS_Message>, ITsysMessageRepository
    {
        public TsysMessageRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
