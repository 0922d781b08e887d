using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreMigrateRepository : IRepositoryBase<TDEV_DevStoreMigrate>
    {
    }

    public class TdevDevStoreMigrateRepository : RepositoryBase<TDEV_DevStoreMigrate>, ITdevDevStoreMigrateRepository
    {
        public TdevDevStoreMigrateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
