using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface ITdevWebScadaDevSpotRepository : IRepositoryBase<TDEV_WebScadaDevSpot>
    {
    }

    public class TdevWebScadaDevSpotRepository : RepositoryBase<TDEV_WebScadaDevSpot>, ITdevWebScadaDevSpotRepository
    {
        public TdevWebScadaDevSpotRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
