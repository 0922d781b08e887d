using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispSpotUserRepository : IRepositoryBase<TISP_SpotUser>
    {
    }

    public class TispSpotUserRepository : RepositoryBase<TISP_SpotUser>, ITispSpotUserRepository
    {
        public TispSpotUserRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
