/*
 * Gives record image entities the base repository operations; it adds no queries of its own.
 */
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispRecordImageRepository : IRepositoryBase<TISP_RecordImage>
    {
    }

    public class TispRecordImageRepository : RepositoryBase<TISP_RecordImage>, ITispRecordImageRepository
    {
        public TispRecordImageRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }
    }
}
