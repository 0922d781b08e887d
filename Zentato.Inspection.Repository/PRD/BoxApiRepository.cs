using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.PRD.Interface
{
    public interface IBoxApiRepository
    {
    }

    public class BoxApiRepository : IBoxApiRepository
    {
        private readonly InspectionDbContext _dbContext;

        public BoxApiRepository(InspectionDbContext dbContext)
        {
            _dbContext = dbContext;
        }
    }
}
