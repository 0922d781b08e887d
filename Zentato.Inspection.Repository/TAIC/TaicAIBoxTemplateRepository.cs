/*
 * Gives TaicAiboxTemplate rows the operations inherited from RepositoryBase, with no queries or
 * members of its own.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.TAIC.Interface
{
    public interface ITaicAIBoxTemplateRepository : IRepositoryBase<TaicAiboxTemplate>
    {
    }

    public class TaicAIBoxTemplateRepository : RepositoryBase<TaicAiboxTemplate>, ITaicAIBoxTemplateRepository
    {
        public TaicAIBoxTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
