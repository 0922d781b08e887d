using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispRecordItemRepository : IRepositoryBase<TISP_RecordItem>
    {
    }

    public class TispRecordItemRepository : RepositoryBase<TISP_RecordItem>, ITispRecordItemRepository
    {
        public TispRecordItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
