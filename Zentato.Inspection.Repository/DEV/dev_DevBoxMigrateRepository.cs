using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface Idev_DevBoxMigrateRepository : IRepositoryBase<TDEV_DevBoxMigrate>
    {
    }

    public class dev_DevBoxMigrateRepository : RepositoryBase<TDEV_DevBoxMigrate>, Idev_DevBoxMigrateRepository
    {
        public dev_DevBoxMigrateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
