using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevSpotRepository : IRepositoryBase<TDEV_DevSpot>
    {
    }

    public class TdevDevSpotRepository : RepositoryBase<TDEV_DevSpot>, ITdevDevSpotRepository
    {
        public TdevDevSpotRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
