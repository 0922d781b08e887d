using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnPushMsgResultRepository : IRepositoryBase<TMTN_PushMsgResult>
    {
    }

    public class TmtnPushMsgResultRepository : RepositoryBase<TMTN_PushMsgResult>, ITmtnPushMsgResultRepository
    {
        public TmtnPushMsgResultRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
