/*
 * Lists regions with status '1' together with their linked spots, and removes a region's spot
 * links. Both public page queries share GetPageAsync, whose linkedOnly flag decides whether
 * regions without any link are dropped. Regions are filtered, counted, ordered and paged in the
 * database. A second query then loads the spots of just the page's regions, and each row picks out
 * its own spots in memory. DeleteByRegionIdAsync only marks links for removal; they stay in the
 * database until the context is saved.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public interface ITispSpotRegionRepository : IRepositoryBase<TISP_SpotRegion>
    {
        /// <summary>
        /// 登记删除片区的全部点位关联，由 SaveAsync 提交
        /// </summary>
        Task DeleteByRegionIdAsync(Guid regionId);

        /// <summary>
        /// 分页：已关联点位的片区，各带其点位
        /// </summary>
        Task<PageData<TispSpotsRegionViewModel>> GetSpotRegionsAsyncByPage(TispSpotRegionSearchModel searchModel);

        /// <summary>
        /// 分页：全部有效片区，各带其点位（没有则为空）
        /// </summary>
        Task<PageData<TispSpotsRegionViewModel>> GetSpotsRegionAsyncByPage(TispSpotRegionSearchModel searchModel);
    }

    public class TispSpotRegionRepository : RepositoryBase<TISP_SpotRegion>, ITispSpotRegionRepository
    {
        public TispSpotRegionRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task DeleteByRegionIdAsync(Guid regionId)
        {
            // Rows are loaded so that RemoveRange has tracked entities to mark as deleted.
            Table.RemoveRange(await Table.Where(l => l.C_RegionCode == regionId).ToListAsync());
        }

        public Task<PageData<TispSpotsRegionViewModel>> GetSpotRegionsAsyncByPage(TispSpotRegionSearchModel searchModel) =>
            GetPageAsync(searchModel, true);

        public Task<PageData<TispSpotsRegionViewModel>> GetSpotsRegionAsyncByPage(TispSpotRegionSearchModel searchModel) =>
            GetPageAsync(searchModel, false);

        private async Task<PageData<TispSpotsRegionViewModel>> GetPageAsync(TispSpotRegionSearchModel searchModel, bool linkedOnly)
        {
            var links = Table.AsNoTracking();
            // Region status is a char compared with '1'; it is turned into a string for the view
            // model.
            var regions = DbContext.GetDbSet<TISP_Region>().AsNoTracking().Where(r => r.C_Status == '1');
            // Contains becomes a substring match on the region name.
            if (!string.IsNullOrEmpty(searchModel.RegionName))
                regions = regions.Where(r => r.C_Name.Contains(searchModel.RegionName));
            if (!string.IsNullOrEmpty(searchModel.RegionId))
            {
                // An unparsable id leaves regionId as Guid.Empty, so the filter then looks for a
                // region with that id.
                Guid.TryParse(searchModel.RegionId, out var regionId);
                regions = regions.Where(r => r.C_ID == regionId);
            }
            if (!string.IsNullOrEmpty(searchModel.SpotId))
            {
                Guid.TryParse(searchModel.SpotId, out var spotId);
                // A spot filter already requires a link to that spot, so linkedOnly is not checked
                // then. With SpotId set, both public methods return the same regions.
                regions = regions.Where(r => links.Any(l => l.C_RegionCode == r.C_ID && l.C_SpotCode == spotId));
            }
            else if (linkedOnly)
                regions = regions.Where(r => links.Any(l => l.C_RegionCode == r.C_ID));

            // Totals counts every matching region before paging.
            var page = new PageData<TispSpotsRegionViewModel> { Totals = await regions.CountAsync() };
            // Sorted by name, then newest first. The creator join is a left join, so a region
            // whose creator has no user row gets a null UserName.
            var query = from r in regions.OrderBy(r => r.C_Name).ThenByDescending(r => r.D_CreateOn)
                        join u in DbContext.GetDbSet<TSYS_User>().AsNoTracking() on r.C_CreateBy equals u.C_UserID into users
                        from u in users.DefaultIfEmpty()
                        select new { r, UserName = u.C_Name };
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            var rows = await query.ToListAsync();

            var ids = rows.Select(x => x.r.C_ID).ToList();
            // Only spots with status "1" are loaded. A region whose links all point to other spots
            // still appears, with an empty spot list.
            var spots = await (from l in links
                               join s in DbContext.GetDbSet<TISP_Spot>().AsNoTracking() on l.C_SpotCode equals s.C_Code
                               where ids.Contains(l.C_RegionCode) && s.C_Status == "1"
                               orderby s.C_Number, s.C_Name
                               select new { l.C_RegionCode, s.C_Code, s.C_Name, s.C_GPS, s.C_Status }).ToListAsync();

            // Where keeps the C_Number, C_Name order of the loaded spots, so each region's list
            // stays sorted.
            page.Rows = rows.Select(x => new TispSpotsRegionViewModel
            {
                C_RegionID = x.r.C_ID,
                C_RegionName = x.r.C_Name,
                C_RegionImageUrl = x.r.C_ImageUrl,
                D_CreateOn = x.r.D_CreateOn,
                C_UserName = x.UserName,
                C_Remark = x.r.C_Remark,
                C_Status = x.r.C_Status.ToString(),
                RegionSpotList = spots.Where(s => s.C_RegionCode == x.r.C_ID)
                    .Select(s => new RegionSpot { C_SpotID = s.C_Code, C_SpotName = s.C_Name, C_SpotGPS = s.C_GPS, C_SpotStatus = s.C_Status })
                    .ToList()
            }).ToList();
            return page;
        }
    }
}
