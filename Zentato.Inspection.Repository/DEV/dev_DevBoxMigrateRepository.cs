/*
 * Lists box relocation records newest first, optionally for one box, adding the box's name and
 * number and the names of the previous and current stores. Records are counted and paged in the
 * database. One query then loads the boxes on the page, and
 * TdevDevStoreMigrateRepository.StoreNamesAsync resolves all the store codes at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface Idev_DevBoxMigrateRepository : IRepositoryBase<TDEV_DevBoxMigrate>
    {
        /// <summary>
        /// 盒子移机记录（含盒子名称、盒子号与门店名称）
        /// </summary>
        Task<IEnumerable<dev_DevBoxMigrateModel>> GetConditionAsync(dev_DevBoxMigrateSearchModel searchModel);
    }

    public class dev_DevBoxMigrateRepository : RepositoryBase<TDEV_DevBoxMigrate>, Idev_DevBoxMigrateRepository
    {
        public dev_DevBoxMigrateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<dev_DevBoxMigrateModel>> GetConditionAsync(dev_DevBoxMigrateSearchModel searchModel)
        {
            var query = Table.AsNoTracking();
            // The only filter is an exact box code; when none is given, all relocation records are
            // returned.
            if (!string.IsNullOrEmpty(searchModel.C_DevBoxCode))
                query = query.Where(x => x.C_DevBoxCode == searchModel.C_DevBoxCode);
            // TotalCount is taken before paging, so it reflects all matching records.
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderByDescending(x => x.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            var rows = await query.ToListAsync();

            var boxCodes = rows.Select(x => x.C_DevBoxCode).Distinct().ToList();
            // Whole box entities keyed by C_ID, loaded only for the boxes on this page.
            var boxes = await DbContext.GetDbSet<TDEV_Box>().AsNoTracking().Where(b => boxCodes.Contains(b.C_ID)).ToDictionaryAsync(b => b.C_ID);
            // Reuses the shared helper, so store names resolve only for codes that are valid GUIDs
            // written in the same text form that Guid.ToString produces.
            var stores = await TdevDevStoreMigrateRepository.StoreNamesAsync(DbContext, rows.SelectMany(x => new[] { x.C_LastStoreCode, x.C_CurrentStoreCode }));
            // A relocation whose box no longer exists keeps its row, with C_DevBoxName and C_BoxNo
            // set to null by the null-conditional reads.
            return rows.Select(m => new { m, box = boxes.GetValueOrDefault(m.C_DevBoxCode) }).Select(x => new dev_DevBoxMigrateModel
            {
                C_ID = x.m.C_ID,
                C_Name = x.m.C_Name,
                C_DevBoxCode = x.m.C_DevBoxCode,
                C_DevBoxName = x.box?.C_Name,
                C_BoxNo = x.box?.C_BoxNo,
                C_LastStoreCode = x.m.C_LastStoreCode,
                C_LastStoreName = stores.GetValueOrDefault(x.m.C_LastStoreCode),
                C_CurrentStoreCode = x.m.C_CurrentStoreCode,
                C_CurrentStoreName = stores.GetValueOrDefault(x.m.C_CurrentStoreCode),
                C_Remark = x.m.C_Remark,
                C_CreateBy = x.m.C_CreateBy,
                D_CreateOn = x.m.D_CreateOn
            }).ToList();
        }
    }
}
