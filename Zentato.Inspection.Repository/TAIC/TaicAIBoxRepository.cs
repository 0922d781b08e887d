using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.TAIC.Interface
{
    public interface ITaicAIBoxRepository : IRepositoryBase<TaicAibox>
    {
    }

    public class TaicAIBoxRepository : RepositoryBase<TaicAibox>, ITaicAIBoxRepository
    {
        public TaicAIBoxRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
