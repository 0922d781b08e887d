/*
 * Repository for TPRD_Type with no members of its own; every operation comes from the generic
 * RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITprdTypeRepository : IRepositoryBase<TPRD_Type>
    {
    }

    public class TprdTypeRepository : RepositoryBase<TPRD_Type>, ITprdTypeRepository
    {
        public TprdTypeRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
