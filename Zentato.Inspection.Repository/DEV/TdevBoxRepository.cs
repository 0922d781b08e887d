using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevBoxRepository : IRepositoryBase<TDEV_Box>
    {
    }

    public class TdevBoxRepository : RepositoryBase<TDEV_Box>, ITdevBoxRepository
    {
        public TdevBoxRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
