using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface ILicenseLargeScreenTemplateRepository : IRepositoryBase<TSYS_LicenseLargeScreenTemplate>
    {
    }

    public class LicenseLargeScreenTemplateRepository : RepositoryBase<TSYS_LicenseLargeScreenTemplate>, ILicenseLargeScreenTemplateRepository
    {
        public LicenseLargeScreenTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
