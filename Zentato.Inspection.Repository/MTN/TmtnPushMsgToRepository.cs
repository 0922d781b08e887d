using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnPushMsgToRepository : IRepositoryBase<TMTN_PushMsgTo>
    {
    }

    public class TmtnPushMsgToRepository : RepositoryBase<TMTN_PushMsgTo>, ITmtnPushMsgToRepository
    {
        public TmtnPushMsgToRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
