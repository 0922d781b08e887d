/*
 * Repository for TSYS_LicenseTypePriv rows, with only the members inherited from RepositoryBase
 * and a constructor that hands the context to the base.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsysLicenseTypePrivRepository : IRepositoryBase<TSYS_LicenseTypePriv>
    {
    }

    public class TsysLicenseTypePrivRepository : RepositoryBase<TSYS_LicenseTypePriv>, ITsysLicenseTypePrivRepository
    {
        public TsysLicenseTypePrivRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
