/*
 * Manages the links between a device store and inspection spots. DeleteByDevIdAsync removes every
 * link of one device store and saves right away. GetList filters and pages the links, then looks
 * up the spot names in a second query and merges them in memory. The merge happens in memory
 * because the link stores the spot code as a string, while the spot's key is a Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevSpotRepository : IRepositoryBase<TDEV_DevSpot>
    {
        /// <summary>
        /// 删除设施的全部点位关联（立即提交）
        /// </summary>
        Task DeleteByDevIdAsync(string devStoreCode);

        /// <summary>
        /// 按条件查询设施与点位的关联（含点位名称）
        /// </summary>
        Task<IEnumerable<TdevDevSpotViewModel>> GetList(TdevDevSpotSearchModel searchModel);
    }

    public class TdevDevSpotRepository : RepositoryBase<TDEV_DevSpot>, ITdevDevSpotRepository
    {
        public TdevDevSpotRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task DeleteByDevIdAsync(string devStoreCode)
        {
            // The rows are loaded, marked removed and saved at once, so this delete does not wait
            // for UnitOfWork.CommitAsync.
            Table.RemoveRange(await Table.Where(x => x.C_DevStoreCode == devStoreCode).ToListAsync());
            await DbContext.SaveChangesAsync();
        }

        public async Task<IEnumerable<TdevDevSpotViewModel>> GetList(TdevDevSpotSearchModel searchModel)
        {
            var query = Table.AsNoTracking();
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                query = query.Where(x => x.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                query = query.Where(x => x.C_DevStoreCode == searchModel.C_DevStoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_SpotCode))
                query = query.Where(x => x.C_SpotCode == searchModel.C_SpotCode);
            // The count is taken after filtering and before ordering and paging, so it reports
            // every matching link.
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderBy(x => x.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            var rows = await query.ToListAsync();

            // Codes that are not valid GUIDs map to Guid.Empty, so the lookup query still builds;
            // Distinct keeps repeated ids out of the Contains list.
            var spotIds = rows.Select(x => Guid.TryParse(x.C_SpotCode, out var id) ? id : Guid.Empty).Distinct().ToList();
            // Keys come from Guid.ToString(), which is lowercase and hyphenated, so a stored code
            // written another way, such as in uppercase, finds no name.
            var spots = (await DbContext.GetDbSet<TISP_Spot>().AsNoTracking().Where(s => spotIds.Contains(s.C_Code)).ToListAsync())
                .ToDictionary(s => s.C_Code.ToString(), s => s.C_Name);
            return rows.Select(x => new TdevDevSpotViewModel
            {
                C_ID = x.C_ID,
                C_DevStoreCode = x.C_DevStoreCode,
                C_SpotCode = x.C_SpotCode,
                C_SpotName = x.C_SpotCode != null ? spots.GetValueOrDefault(x.C_SpotCode) : null,
                C_Remark = x.C_Remark,
                C_CreateBy = x.C_CreateBy,
                D_CreateOn = x.D_CreateOn
            }).ToList();
        }
    }
}
