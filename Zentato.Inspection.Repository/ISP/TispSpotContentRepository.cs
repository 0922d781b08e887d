/*
 * Reads and removes the links between spots and inspection contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITispSpotContentRepository : IRepositoryBase<TISP_SpotContent>
    {
        /// <summary>
        /// 巡检点关联的（有效）巡检内容（同步）
        /// </summary>
        IEnumerable<TISP_Content> GetBySpotCodeAsync(Guid spotCode);

        /// <summary>
        /// 删除巡检点的全部巡检内容关联，立即提交
        /// </summary>
        Task DeleteBySpotIdAsync(Guid spotId);
    }

    public class TispSpotContentRepository : RepositoryBase<TISP_SpotContent>, ITispSpotContentRepository
    {
        public TispSpotContentRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Runs synchronously through ToList. Contents are matched by id, kept only with status
        /// "1", and sorted by I_Sort.
        /// </summary>
        public IEnumerable<TISP_Content> GetBySpotCodeAsync(Guid spotCode) =>
            (from l in Table.AsNoTracking()
             join c in DbContext.GetDbSet<TISP_Content>().AsNoTracking() on l.C_ContentCode equals c.C_ID
             where l.C_SpotCode == spotCode && c.C_Status == "1"
             orderby c.I_Sort
             select c).ToList();

        public async Task DeleteBySpotIdAsync(Guid spotId)
        {
            // The links are loaded first so RemoveRange has tracked entities to mark. The save
            // that follows also commits any other pending changes on the same context.
            Table.RemoveRange(await Table.Where(l => l.C_SpotCode == spotId).ToListAsync());
            await DbContext.SaveChangesAsync();
        }
    }
}
