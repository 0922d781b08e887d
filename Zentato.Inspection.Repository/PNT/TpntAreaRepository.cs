/*
 * Repository for TPNT_Area rows with no members of its own; all access comes from RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITpntAreaRepository : IRepositoryBase<TPNT_Area>
    {
    }

    public class TpntAreaRepository : RepositoryBase<TPNT_Area>, ITpntAreaRepository
    {
        public TpntAreaRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
