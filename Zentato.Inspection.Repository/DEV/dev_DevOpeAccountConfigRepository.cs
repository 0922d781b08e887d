/*
 * Exposes the generic repository operations for TDEV_DevOpeAccountConfig entities behind an
 * injectable interface, adding no queries, filters or behaviour of its own.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface Idev_DevOpeAccountConfigRepository : IRepositoryBase<TDEV_DevOpeAccountConfig>
    {
    }

    public class dev_DevOpeAccountConfigRepository : RepositoryBase<TDEV_DevOpeAccountConfig>, Idev_DevOpeAccountConfigRepository
    {
        public dev_DevOpeAccountConfigRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
