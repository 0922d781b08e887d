/*
 * Manages the links between spots and users and builds several views of them. Spots yields only
 * spots with status "1" and is shared by the grouped listing and the per-user lookup. The grouped
 * listing pages spots in SQL, then loads all users of that page's spots in one query and groups
 * them in memory. The flat listings go through GetViewModelsAsync, which left-joins spot and user
 * and then fills in store names from StoreNamesAsync. Both delete methods only mark rows; saving
 * is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public interface ITispSpotUserRepository : IRepositoryBase<TISP_SpotUser>
    {
        /// <summary>
        /// 登记删除巡检点的全部人员关联，由 SaveAsync 提交
        /// </summary>
        Task DeleteBySpotIdAsync(Guid spotId);

        /// <summary>
        /// 登记删除人员的全部巡检点关联，由 SaveAsync 提交
        /// </summary>
        Task DeleteByUserIdAsync(Guid userId);

        /// <summary>
        /// 分页：已关联人员的巡检点，各带其人员
        /// </summary>
        Task<IEnumerable<TispSpotUsersViewModel>> GetGroupBySpotAsyncByPage(int pageSize, int pageIndex);

        /// <summary>
        /// 分页：已关联人员的巡检点，各带其人员（可按巡检点、人员过滤）
        /// </summary>
        Task<PageData<TispSpotUsersViewModel>> GetGroupBySpotAsyncByPage(TispSpotUserSearchModel searchModel);

        /// <summary>
        /// 分页：巡检点人员关联
        /// </summary>
        Task<IEnumerable<TispSpotUserViewModel>> GetAsyncByPage(int pageSize, int pageIndex);

        /// <summary>
        /// 巡检点关联的人员
        /// </summary>
        Task<IEnumerable<TispSpotUserViewModel>> GetBySpotIdAsync(Guid spotId);

        /// <summary>
        /// 人员关联的巡检点，按门店分组
        /// </summary>
        Task<IEnumerable<TispUserStoreRouteSpotViewModel>> GetByUserIdAsync(Guid userId);
    }

    public class TispSpotUserRepository : RepositoryBase<TISP_SpotUser>, ITispSpotUserRepository
    {
        public TispSpotUserRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Builds a fresh query on each access, so callers can compose on it freely.
        /// </summary>
        private IQueryable<TISP_Spot> Spots => DbContext.GetDbSet<TISP_Spot>().AsNoTracking().Where(s => s.C_Status == "1");

        public async Task DeleteBySpotIdAsync(Guid spotId)
        {
            // Marks the spot's links as removed; nothing is deleted until the context is saved.
            Table.RemoveRange(await Table.Where(l => l.C_SpotCode == spotId).ToListAsync());
        }

        public async Task DeleteByUserIdAsync(Guid userId)
        {
            // Marks the user's links as removed; nothing is deleted until the context is saved.
            Table.RemoveRange(await Table.Where(l => l.C_UserCode == userId).ToListAsync());
        }

        /// <summary>
        /// Returns only the rows. IsPagination is not set here, so it keeps whatever default
        /// TispSpotUserSearchModel gives it.
        /// </summary>
        public async Task<IEnumerable<TispSpotUsersViewModel>> GetGroupBySpotAsyncByPage(int pageSize, int pageIndex) =>
            (await GetGroupBySpotAsyncByPage(new TispSpotUserSearchModel { PageSize = pageSize, PageIndex = pageIndex })).Rows;

        public async Task<PageData<TispSpotUsersViewModel>> GetGroupBySpotAsyncByPage(TispSpotUserSearchModel searchModel)
        {
            var links = Table.AsNoTracking();
            // Starts from spots that have at least one link, so spots without users are never
            // listed.
            var spots = Spots.Where(s => links.Any(l => l.C_SpotCode == s.C_Code));
            if (!string.IsNullOrEmpty(searchModel.SpotId))
            {
                // An unparsable id becomes Guid.Empty, which the filter then compares against.
                Guid.TryParse(searchModel.SpotId, out var spotId);
                spots = spots.Where(s => s.C_Code == spotId);
            }
            if (!string.IsNullOrEmpty(searchModel.UserId))
            {
                Guid.TryParse(searchModel.UserId, out var userId);
                // Keeps spots linked to this user, but each row still lists every user of its
                // spot, because the user query below is not filtered by user.
                spots = spots.Where(s => links.Any(l => l.C_SpotCode == s.C_Code && l.C_UserCode == userId));
            }

            // Totals counts the matching spots before paging.
            var page = new PageData<TispSpotUsersViewModel> { Totals = await spots.CountAsync() };
            // C_Code as the last key makes the order deterministic even when number and name tie,
            // so paging slices one fixed sequence.
            var query = spots.OrderBy(s => s.C_Number).ThenBy(s => s.C_Name).ThenBy(s => s.C_Code).AsQueryable();
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            var rows = await query.ToListAsync();

            var ids = rows.Select(s => s.C_Code).ToList();
            // The left join keeps links whose user row is missing; their C_Name is null. Links
            // come oldest first.
            var users = await (from l in links
                               join u in DbContext.GetDbSet<TSYS_User>().AsNoTracking() on l.C_UserCode equals u.C_UserID into us
                               from u in us.DefaultIfEmpty()
                               where ids.Contains(l.C_SpotCode)
                               orderby l.D_CreateOn
                               select new { l.C_SpotCode, l.C_UserCode, l.C_Remark, u.C_Name }).ToListAsync();

            page.Rows = rows.Select(s => new TispSpotUsersViewModel
            {
                C_SpotID = s.C_Code,
                C_SpotName = s.C_Name,
                C_Number = s.C_Number,
                C_GPS = s.C_GPS,
                C_Position = s.C_Position,
                C_QRCode = s.C_QRCode,
                C_Remark = users.FirstOrDefault(u => u.C_SpotCode == s.C_Code)?.C_Remark,
                SpotUserList = users.Where(u => u.C_SpotCode == s.C_Code)
                    .Select(u => new SpotUser { C_UserID = u.C_UserCode, C_UserName = u.C_Name }).ToList()
            }).ToList();
            return page;
        }

        public async Task<IEnumerable<TispSpotUserViewModel>> GetAsyncByPage(int pageSize, int pageIndex) =>
            await GetViewModelsAsync(Table.AsNoTracking().OrderByDescending(l => l.D_CreateOn)
                .Skip((Math.Max(pageIndex, 1) - 1) * pageSize).Take(pageSize));

        public async Task<IEnumerable<TispSpotUserViewModel>> GetBySpotIdAsync(Guid spotId) =>
            await GetViewModelsAsync(Table.AsNoTracking().Where(l => l.C_SpotCode == spotId).OrderBy(l => l.D_CreateOn));

        public async Task<IEnumerable<TispUserStoreRouteSpotViewModel>> GetByUserIdAsync(Guid userId)
        {
            // The inner join with Spots drops links to spots without status "1".
            var spots = await (from l in Table.AsNoTracking()
                               join s in Spots on l.C_SpotCode equals s.C_Code
                               where l.C_UserCode == userId
                               orderby s.C_Number, s.C_Name
                               select new { s.C_StoreCode, s.C_Code, s.C_Name }).ToListAsync();
            // Store names are looked up in one query for all distinct store codes.
            var stores = await StoreNamesAsync(spots.Select(s => s.C_StoreCode));
            // GroupBy keeps the order in which stores first appear and the spot order inside each
            // group. A null store code is looked up as empty text, which matches no key, so
            // StoreName is null.
            return spots.GroupBy(s => s.C_StoreCode).Select(g => new TispUserStoreRouteSpotViewModel
            {
                StoreCode = g.Key,
                StoreName = stores.GetValueOrDefault(g.Key ?? string.Empty),
                SpotUserList = g.Select(s => new SimSpot { C_SpotCode = s.C_Code, C_SpotName = s.C_Name }).ToList()
            }).ToList();
        }

        /// <summary>
        /// 关联行连同人员、巡检点、门店名称
        /// </summary>
        private async Task<List<TispSpotUserViewModel>> GetViewModelsAsync(IQueryable<TISP_SpotUser> links)
        {
            // Left joins keep links whose spot or user row is missing; StoreCode and the names are
            // then null.
            var rows = await (from l in links
                              join s in DbContext.GetDbSet<TISP_Spot>().AsNoTracking() on l.C_SpotCode equals s.C_Code into ss
                              from s in ss.DefaultIfEmpty()
                              join u in DbContext.GetDbSet<TSYS_User>().AsNoTracking() on l.C_UserCode equals u.C_UserID into us
                              from u in us.DefaultIfEmpty()
                              select new TispSpotUserViewModel
                              {
                                  C_ID = l.C_ID,
                                  C_UserCode = l.C_UserCode,
                                  C_SpotCode = l.C_SpotCode,
                                  C_Remark = l.C_Remark,
                                  StoreCode = s.C_StoreCode,
                                  C_UserName = u.C_Name,
                                  C_SpotName = s.C_Name
                              }).ToListAsync();
            // Stores are keyed by Guid while spots hold the store code as text, so names are
            // matched in memory through StoreNamesAsync.
            var stores = await StoreNamesAsync(rows.Select(r => r.StoreCode));
            rows.ForEach(r => r.StoreName = stores.GetValueOrDefault(r.StoreCode ?? string.Empty));
            return rows;
        }

        /// <summary>
        /// 门店编码（门店 C_ID）对应的门店名称
        /// </summary>
        private async Task<Dictionary<string, string>> StoreNamesAsync(IEnumerable<string> storeCodes)
        {
            // Codes that don't parse, or parse to Guid.Empty, are dropped, and duplicates are
            // removed before the IN query.
            var ids = storeCodes.Select(c => Guid.TryParse(c, out var id) ? id : Guid.Empty).Where(id => id != Guid.Empty).Distinct().ToList();
            var stores = await DbContext.GetDbSet<TPNT_Store>().AsNoTracking().Where(s => ids.Contains(s.C_ID))
                .Select(s => new { s.C_ID, s.C_Name }).ToListAsync();
            // Keys use Guid's default text form and are compared ignoring case, so an upper-case
            // store code still finds its name.
            return stores.ToDictionary(s => s.C_ID.ToString(), s => s.C_Name, StringComparer.OrdinalIgnoreCase);
        }
    }
}
