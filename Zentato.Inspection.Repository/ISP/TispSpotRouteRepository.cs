/*
 * Lists routes with status '1' together with their linked spots, and removes a route's spot links.
 * Both public page queries go through GetPageAsync, whose linkedOnly flag decides whether routes
 * without any link are dropped. Routes are filtered, counted, ordered and paged in the database. A
 * second query then loads the active spots of just the page's routes, and each row picks out its
 * own spots in memory. DeleteByRouteIdAsync only marks links for removal, leaving the save to the
 * caller.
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
    public interface ITispSpotRouteRepository : IRepositoryBase<TISP_SpotRoute>
    {
        /// <summary>
        /// 登记删除路线的全部点位关联，由 SaveAsync 提交
        /// </summary>
        Task DeleteByRouteIdAsync(Guid routeId);

        /// <summary>
        /// 分页：已关联点位的路线，各带其点位
        /// </summary>
        Task<PageData<TispSpotsRouteViewModel>> GetSpotRoutesAsyncByPage(TispSpotRouteSearchModel searchModel);

        /// <summary>
        /// 分页：全部有效路线，各带其点位（没有则为空）
        /// </summary>
        Task<PageData<TispSpotsRouteViewModel>> GetSpotsRouteAsyncByPage(TispSpotRouteSearchModel searchModel);
    }

    public class TispSpotRouteRepository : RepositoryBase<TISP_SpotRoute>, ITispSpotRouteRepository
    {
        public TispSpotRouteRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task DeleteByRouteIdAsync(Guid routeId)
        {
            // Rows are loaded so RemoveRange has tracked entities to mark. The database keeps them
            // until the context is saved.
            Table.RemoveRange(await Table.Where(l => l.C_RouteCode == routeId).ToListAsync());
        }

        public Task<PageData<TispSpotsRouteViewModel>> GetSpotRoutesAsyncByPage(TispSpotRouteSearchModel searchModel) =>
            GetPageAsync(searchModel, true);

        public Task<PageData<TispSpotsRouteViewModel>> GetSpotsRouteAsyncByPage(TispSpotRouteSearchModel searchModel) =>
            GetPageAsync(searchModel, false);

        private async Task<PageData<TispSpotsRouteViewModel>> GetPageAsync(TispSpotRouteSearchModel searchModel, bool linkedOnly)
        {
            var links = Table.AsNoTracking();
            // Route status is a char compared with '1'; it is turned into a string for the view
            // model.
            var routes = DbContext.GetDbSet<TISP_Route>().AsNoTracking().Where(r => r.C_Status == '1');
            // An empty store code leaves routes of every store.
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
                routes = routes.Where(r => r.C_StoreCode == searchModel.C_StoreCode);
            // Contains becomes a substring match on the route name.
            if (!string.IsNullOrEmpty(searchModel.RouteName))
                routes = routes.Where(r => r.C_Name.Contains(searchModel.RouteName));
            if (!string.IsNullOrEmpty(searchModel.RouteId))
            {
                // An unparsable id leaves routeId as Guid.Empty, and the filter then looks for a
                // route with that id.
                Guid.TryParse(searchModel.RouteId, out var routeId);
                routes = routes.Where(r => r.C_ID == routeId);
            }
            if (!string.IsNullOrEmpty(searchModel.SpotId))
            {
                Guid.TryParse(searchModel.SpotId, out var spotId);
                // A spot filter already requires a link to that spot, so linkedOnly is not checked
                // then. With SpotId set, both public methods return the same routes.
                routes = routes.Where(r => links.Any(l => l.C_RouteCode == r.C_ID && l.C_SpotCode == spotId));
            }
            else if (linkedOnly)
                routes = routes.Where(r => links.Any(l => l.C_RouteCode == r.C_ID));

            // Totals counts every matching route before paging.
            var page = new PageData<TispSpotsRouteViewModel> { Totals = await routes.CountAsync() };
            // Sorted by name, then newest first. The creator join is a left join, so a missing
            // user row gives a null UserName.
            var query = from r in routes.OrderBy(r => r.C_Name).ThenByDescending(r => r.D_CreateOn)
                        join u in DbContext.GetDbSet<TSYS_User>().AsNoTracking() on r.C_CreateBy equals u.C_UserID into users
                        from u in users.DefaultIfEmpty()
                        select new { r, UserName = u.C_Name };
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            var rows = await query.ToListAsync();

            var ids = rows.Select(x => x.r.C_ID).ToList();
            // Only spots with status "1" are loaded, and only their code and name. A route whose
            // links all point elsewhere keeps an empty list.
            var spots = await (from l in links
                               join s in DbContext.GetDbSet<TISP_Spot>().AsNoTracking() on l.C_SpotCode equals s.C_Code
                               where ids.Contains(l.C_RouteCode) && s.C_Status == "1"
                               orderby s.C_Number, s.C_Name
                               select new { l.C_RouteCode, s.C_Code, s.C_Name }).ToListAsync();

            // Where keeps the loaded C_Number, C_Name order, so each route's spot list stays
            // sorted.
            page.Rows = rows.Select(x => new TispSpotsRouteViewModel
            {
                C_RouteID = x.r.C_ID,
                C_RouteName = x.r.C_Name,
                C_RouteImageUrl = x.r.C_ImageUrl,
                D_CreateOn = x.r.D_CreateOn,
                C_UserName = x.UserName,
                C_Remark = x.r.C_Remark,
                C_Status = x.r.C_Status.ToString(),
                RouteSpotList = spots.Where(s => s.C_RouteCode == x.r.C_ID)
                    .Select(s => new RouteSpot { C_SpotID = s.C_Code, C_SpotName = s.C_Name })
                    .ToList()
            }).ToList();
            return page;
        }
    }
}
