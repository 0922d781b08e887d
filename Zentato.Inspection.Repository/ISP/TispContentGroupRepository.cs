using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispContentGroupRepository : IRepositoryBase<TISP_ContentGroup>
    {
    }

    public class TispContentGroupRepository : RepositoryBase<TISP_ContentGroup>, ITispContentGroupRepository
    {
        public TispContentGroupRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
