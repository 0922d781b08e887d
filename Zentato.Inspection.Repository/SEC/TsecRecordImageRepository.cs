/*
 * Repository for TISP_SecurityImage with no members of its own; every operation comes from the
 * generic RepositoryBase.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsecRecordImageRepository : IRepositoryBase<TISP_SecurityImage>
    {
    }

    public class TsecRecordImageRepository : RepositoryBase<TISP_SecurityImage>, ITsecRecordImageRepository
    {
        public TsecRecordImageRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
