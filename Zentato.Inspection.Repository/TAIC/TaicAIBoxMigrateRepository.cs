/*
 * Gives TaicAiboxMigrate rows the operations inherited from RepositoryBase; the interface and
 * class declare nothing further.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.TAIC.Interface
{
    public interface ITaicAIBoxMigrateRepository : IRepositoryBase<TaicAiboxMigrate>
    {
    }

    public class TaicAIBoxMigrateRepository : RepositoryBase<TaicAiboxMigrate>, ITaicAIBoxMigrateRepository
    {
        public TaicAIBoxMigrateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
