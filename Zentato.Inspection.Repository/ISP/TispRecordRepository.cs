using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispRecordRepository : IRepositoryBase<TISP_Record>
    {
    }

    public class TispRecordRepository : RepositoryBase<TISP_Record>, ITispRecordRepository
    {
        public TispRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
