using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface IReportRepository : IRepositoryBase<TISP_Report>
    {
    }

    public class ReportRepository : RepositoryBase<TISP_Report>, IReportRepository
    {
        public ReportRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
