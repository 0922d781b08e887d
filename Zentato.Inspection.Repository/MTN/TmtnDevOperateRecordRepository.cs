using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOperateRecordRepository : IRepositoryBase<TMTN_DevOperateRecord>
    {
    }

    public class TmtnDevOperateRecordRepository : RepositoryBase<TMTN_DevOperateRecord>, ITmtnDevOperateRecordRepository
    {
        public TmtnDevOperateRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
