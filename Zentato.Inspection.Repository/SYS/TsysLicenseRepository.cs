using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsysLicenseRepository : IRepositoryBase<TSYS_License>
    {
    }

    public class TsysLicenseRepository : RepositoryBase<TSYS_License>, ITsysLicenseRepository
    {
        public TsysLicenseRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
