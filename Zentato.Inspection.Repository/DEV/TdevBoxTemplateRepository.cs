/*
 * Repository for box templates; it adds nothing to the generic base, so all reads and writes go
 * through RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevBoxTemplateRepository : IRepositoryBase<TDEV_BoxTemplate>
    {
    }

    public class TdevBoxTemplateRepository : RepositoryBase<TDEV_BoxTemplate>, ITdevBoxTemplateRepository
    {
        public TdevBoxTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
