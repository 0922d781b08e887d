using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispContentGroupItemRepository : IRepositoryBase<TISP_ContentGroupItem>
    {
    }

    public class TispContentGroupItemRepository : RepositoryBase<TISP_ContentGroupItem>, ITispContentGroupItemRepository
    {
        public TispContentGroupItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
