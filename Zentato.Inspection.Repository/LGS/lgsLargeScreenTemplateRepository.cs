using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface IlgsLargeScreenTemplateRepository : IRepositoryBase<TLGS_LargeScreenTemplate>
    {
    }

    public class lgsLargeScreenTemplateRepository : RepositoryBase<TLGS_LargeScreenTemplate>, IlgsLargeScreenTemplateRepository
    {
        public lgsLargeScreenTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
