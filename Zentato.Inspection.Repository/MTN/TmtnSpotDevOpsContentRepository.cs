/*
 * Manages links between spots and device operations content. One method reads a spot's enabled
 * content, and the other deletes all of a spot's links and commits at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnSpotDevOpsContentRepository : IRepositoryBase<TMTN_SpotDevOpsContent>
    {
        /// <summary>
        /// 巡检点关联的运维内容（同步）
        /// </summary>
        IEnumerable<TMTN_DevOpsContent> GetBySpotCodeAsync(string spotCode);

        /// <summary>
        /// 删除巡检点的全部运维内容关联，立即提交
        /// </summary>
        Task DeleteBySpotIdAsync(string spotId);
    }

    public class TmtnSpotDevOpsContentRepository : RepositoryBase<TMTN_SpotDevOpsContent>, ITmtnSpotDevOpsContentRepository
    {
        public TmtnSpotDevOpsContentRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Runs synchronously despite its name. Both the link and the content need status "1", and
        /// content is ordered by I_Sort.
        /// </summary>
        public IEnumerable<TMTN_DevOpsContent> GetBySpotCodeAsync(string spotCode) =>
            (from l in Table.AsNoTracking()
             join c in DbContext.GetDbSet<TMTN_DevOpsContent>().AsNoTracking() on l.C_DevOpsContentCode equals c.C_ID
             where l.C_SpotCode == spotCode && l.C_Status == "1" && c.C_Status == "1"
             orderby c.I_Sort
             select c).ToList();

        public async Task DeleteBySpotIdAsync(string spotId)
        {
            // SaveChangesAsync commits every pending change in this context, not only these
            // removals.
            Table.RemoveRange(await Table.Where(l => l.C_SpotCode == spotId).ToListAsync());
            await DbContext.SaveChangesAsync();
        }
    }
}
