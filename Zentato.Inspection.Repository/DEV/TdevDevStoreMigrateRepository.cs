/*
 * Reads facility relocation records page by page and adds to each the facility's number code, the
 * names of its previous and current stores, and the creator's name. GetDevStoreMigrateList
 * filters, counts and pages the relocation table first. It then runs one batched lookup per
 * related table for just the loaded rows, so the number of queries stays fixed whatever the page
 * size. StoreNamesAsync turns string store codes into Guid keys and back, and
 * dev_DevBoxMigrateRepository calls it as well.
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
    public interface ITdevDevStoreMigrateRepository : IRepositoryBase<TDEV_DevStoreMigrate>
    {
        /// <summary>
        /// 设施搬迁记录（含设施编号、门店名称、操作人）
        /// </summary>
        Task<IEnumerable<TdevDevStoreMigrateViewModel>> GetDevStoreMigrateList(TdevDevStoreMigrateSearchModel searchModel);
    }

    public class TdevDevStoreMigrateRepository : RepositoryBase<TDEV_DevStoreMigrate>, ITdevDevStoreMigrateRepository
    {
        public TdevDevStoreMigrateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<TdevDevStoreMigrateViewModel>> GetDevStoreMigrateList(TdevDevStoreMigrateSearchModel searchModel)
        {
            // Each optional filter applies only when its search field is non-empty; C_Name matches
            // by substring, the codes by equality.
            var query = Table.AsNoTracking();
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                query = query.Where(x => x.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                query = query.Where(x => x.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                query = query.Where(x => x.C_DevStoreCode == searchModel.C_DevStoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_LastStoreCode))
                query = query.Where(x => x.C_LastStoreCode == searchModel.C_LastStoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_CurrentStoreCode))
                query = query.Where(x => x.C_CurrentStoreCode == searchModel.C_CurrentStoreCode);
            // Counted before ordering and paging, so TotalCount covers every matching record, not
            // just the returned page.
            searchModel.TotalCount = await query.CountAsync();
            // Newest first; the order is set before paging so each page slices the same sequence.
            query = query.OrderByDescending(x => x.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            var rows = await query.ToListAsync();

            // Only the codes on the loaded page are looked up, each once because of Distinct.
            var devStoreCodes = rows.Select(x => x.C_DevStoreCode).Distinct().ToList();
            // Maps facility id to its number code; a facility that no longer exists leaves
            // C_NumberCode null through GetValueOrDefault.
            var numbers = await DbContext.GetDbSet<TDEV_DevStore>().AsNoTracking().Where(s => devStoreCodes.Contains(s.C_ID))
                .ToDictionaryAsync(s => s.C_ID, s => s.C_NumberCode);
            // Previous and current store codes share one lookup, so resolving both names costs a
            // single query.
            var stores = await StoreNamesAsync(DbContext, rows.SelectMany(x => new[] { x.C_LastStoreCode, x.C_CurrentStoreCode }));
            // Creator names are keyed by C_UserID; a creator missing from the user table yields a
            // null C_UserName.
            var userIds = rows.Select(x => x.C_CreateBy).Distinct().ToList();
            var users = await DbContext.GetDbSet<TSYS_User>().AsNoTracking().Where(u => userIds.Contains(u.C_UserID))
                .ToDictionaryAsync(u => u.C_UserID, u => u.C_Name);
            return rows.Select(x => new TdevDevStoreMigrateViewModel
            {
                C_ID = x.C_ID,
                C_Name = x.C_Name,
                C_DevStoreCode = x.C_DevStoreCode,
                C_NumberCode = numbers.GetValueOrDefault(x.C_DevStoreCode),
                C_LastStoreCode = x.C_LastStoreCode,
                C_LastStoreName = stores.GetValueOrDefault(x.C_LastStoreCode),
                C_CurrentStoreCode = x.C_CurrentStoreCode,
                C_CurrentStoreName = stores.GetValueOrDefault(x.C_CurrentStoreCode),
                C_CreateBy = x.C_CreateBy,
                C_UserName = users.GetValueOrDefault(x.C_CreateBy),
                D_CreateOn = x.D_CreateOn,
                C_Remark = x.C_Remark
            }).ToList();
        }

        /// <summary>
        /// 门店编码（TPNT_Store.C_ID 的字符串形式）到门店名称
        /// </summary>
        internal static async Task<Dictionary<string, string>> StoreNamesAsync(InspectionDbContext dbContext, IEnumerable<string> storeCodes)
        {
            // Codes that are not valid GUIDs all become Guid.Empty, and Distinct collapses them
            // into one id; TryParse never throws here, even on null.
            var ids = storeCodes.Select(c => Guid.TryParse(c, out var id) ? id : Guid.Empty).Distinct().ToList();
            var stores = await dbContext.GetDbSet<TPNT_Store>().AsNoTracking().Where(s => ids.Contains(s.C_ID)).ToListAsync();
            // Keys are rebuilt with Guid.ToString(), the lowercase hyphenated form, so a caller's
            // lookup by raw code finds a name only when the code is stored in that same form; an
            // upper-case code finds no entry and its name comes out null.
            return stores.ToDictionary(s => s.C_ID.ToString(), s => s.C_Name);
        }
    }
}
