using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsecRecordItemRepository : IRepositoryBase<TISP_SecurityItem>
    {
    }

    public class TsecRecordItemRepository : RepositoryBase<TISP_SecurityItem>, ITsecRecordItemRepository
    {
        public TsecRecordItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
