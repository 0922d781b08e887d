/*
 * Repository for box-to-device-spot link rows; it has no queries of its own and offers only the
 * generic base operations.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevBoxDevSpotRepository : IRepositoryBase<TDEV_BoxDevSpot>
    {
    }

    public class TdevBoxDevSpotRepository : RepositoryBase<TDEV_BoxDevSpot>, ITdevBoxDevSpotRepository
    {
        public TdevBoxDevSpotRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
