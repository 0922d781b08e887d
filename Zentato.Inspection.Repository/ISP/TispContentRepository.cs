/*
 * Gives inspection content entities the base repository operations and adds no queries of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispContentRepository : IRepositoryBase<TISP_Content>
    {
    }

    public class TispContentRepository : RepositoryBase<TISP_Content>, ITispContentRepository
    {
        public TispContentRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
