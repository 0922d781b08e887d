/*
 * Serves the maintenance-record and maintenance-order screens. GetRecordsConditionAsync and
 * GetDevOpsAsync follow one pattern: join the order to its spot, the spot's device link, the
 * device and the users, then apply only the search fields that are set. Each writes the unpaged
 * count to TotalCount, orders newest first, pages through the shared Page helper and projects.
 * GetRecordItemsByRecordIdAsync loads one order's records in creation order, fetches their images
 * in a second query, and attaches images and solid-waste data in memory.
 * GetRecordItemsGroupByRecordIdAsync reuses that result and splits it by record status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsRecordRepository : IRepositoryBase<TMTN_DevOpsRecord>
    {
        /// <summary>
        /// 运维记录及其工单的巡检点、设备、创建人与更新人
        /// </summary>
        Task<IEnumerable<TmtnDevOpsRecordDetailViewModel>> GetRecordsConditionAsync(TmtnDevOpsRecordDetailSearchModel searchModel);

        /// <summary>
        /// 运维工单及其设备、巡检点、创建人
        /// </summary>
        Task<IEnumerable<TmtnDevOpsDetailViewModel>> GetDevOpsAsync(TmtnDevOpsDetailSearchModel searchModel);

        /// <summary>
        /// 工单的运维记录按状态（处理阶段）分组
        /// </summary>
        Task<List<List<TmtnDevOpsRecordDetailWithImageViewModel>>> GetRecordItemsGroupByRecordIdAsync(string recordId);

        /// <summary>
        /// 工单的运维记录及其运维内容、图片、固废
        /// </summary>
        Task<IEnumerable<TmtnDevOpsRecordDetailWithImageViewModel>> GetRecordItemsByRecordIdAsync(string recordId);
    }

    public class TmtnDevOpsRecordRepository : RepositoryBase<TMTN_DevOpsRecord>, ITmtnDevOpsRecordRepository
    {
        public TmtnDevOpsRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Wrapper that makes both list queries apply the search model's paging fields the same
        /// way. Callers pass it an already ordered query, so the page contents follow creation
        /// time.
        /// </summary>
        private static IQueryable<T> Page<T>(IQueryable<T> query, BaseSearchModel searchModel) =>
            query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);

        /// <summary>
        /// The order and spot joins are inner, so records whose order or spot is missing are never
        /// listed; the device link, device and users are left joins. A spot linked to several
        /// devices through TDEV_DevSpot yields one row per device, so a record can appear more than
        /// once and TotalCount counts each copy. The last-updated-user join casts the user id to
        /// Guid? because C_LastUpdatedBy is nullable.
        /// </summary>
        public async Task<IEnumerable<TmtnDevOpsRecordDetailViewModel>> GetRecordsConditionAsync(TmtnDevOpsRecordDetailSearchModel searchModel)
        {
            var query = from r in Table.AsNoTracking()
                        join d in DbContext.GetDbSet<TMTN_DevOps>() on r.C_DevOpsCode equals d.C_ID
                        join s in DbContext.GetDbSet<TISP_Spot>() on d.C_SpotCode equals s.C_Code.ToString()
                        join ds in DbContext.GetDbSet<TDEV_DevSpot>() on d.C_SpotCode equals ds.C_SpotCode into devSpots
                        from ds in devSpots.DefaultIfEmpty()
                        join dev in DbContext.GetDbSet<TDEV_DevStore>() on ds.C_DevStoreCode equals dev.C_ID into devStores
                        from dev in devStores.DefaultIfEmpty()
                        join cu in DbContext.GetDbSet<TSYS_User>() on r.C_CreateBy equals cu.C_UserID into createUsers
                        from cu in createUsers.DefaultIfEmpty()
                        join lu in DbContext.GetDbSet<TSYS_User>() on r.C_LastUpdatedBy equals (Guid?)lu.C_UserID into updateUsers
                        from lu in updateUsers.DefaultIfEmpty()
                        where r.C_Status != "0"
                        select new { r, s, ds, dev, cu, lu };
            if (!string.IsNullOrEmpty(searchModel.C_DevOpsCode)) query = query.Where(x => x.r.C_DevOpsCode == searchModel.C_DevOpsCode);
            if (!string.IsNullOrEmpty(searchModel.C_UserID))
            {
                // Guid.Parse throws FormatException when C_UserID is set but is not a valid Guid.
                // Callers must pass a well-formed id or leave the field empty.
                var userId = Guid.Parse(searchModel.C_UserID);
                query = query.Where(x => x.r.C_CreateBy == userId);
            }
            // The spot id is compared as text against the spot code converted with ToString.
            if (!string.IsNullOrEmpty(searchModel.C_SpotID)) query = query.Where(x => x.s.C_Code.ToString() == searchModel.C_SpotID);
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode)) query = query.Where(x => x.s.C_AreaCode == searchModel.C_AreaCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.s.C_StoreCode == searchModel.C_StoreCode);
            // This filters on the left-joined device link, so once C_DevStoreCode is set, records
            // whose spot has no device drop out.
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode)) query = query.Where(x => x.ds.C_DevStoreCode == searchModel.C_DevStoreCode);
            // Start and End are ignored while they hold their default value; otherwise both bounds
            // are inclusive.
            if (searchModel.Start != default) query = query.Where(x => x.r.D_CreateOn >= searchModel.Start);
            if (searchModel.End != default) query = query.Where(x => x.r.D_CreateOn <= searchModel.End);
            // When bSolidWaste is true, only records whose C_SolidWaste is neither null nor empty
            // are kept. When it is false, no solid-waste filter is applied at all.
            if (searchModel.bSolidWaste) query = query.Where(x => x.r.C_SolidWaste != null && x.r.C_SolidWaste != "");
            searchModel.TotalCount = await query.CountAsync();
            query = Page(query.OrderByDescending(x => x.r.D_CreateOn), searchModel);
            // The nullable update fields are flattened so the view never carries nulls there. A
            // missing updater becomes Guid.Empty, and a missing update time falls back to the
            // creation time.
            return await query.Select(x => new TmtnDevOpsRecordDetailViewModel
            {
                C_DevStoreCode = x.ds.C_DevStoreCode,
                DevStoreName = x.dev.C_Name,
                DevStoreNumberCode = x.dev.C_NumberCode,
                C_ID = x.r.C_ID,
                C_SpotCode = x.s.C_Code,
                C_CreateBy = x.r.C_CreateBy,
                D_CreateOn = x.r.D_CreateOn,
                C_LastUpdatedBy = x.r.C_LastUpdatedBy ?? Guid.Empty,
                C_CreateByName = x.cu.C_Name,
                D_LastUpdatedOn = x.r.D_LastUpdatedOn ?? x.r.D_CreateOn,
                C_LastUpdatedByName = x.lu.C_Name,
                C_Status = x.r.C_Status,
                C_Number = x.s.C_Number,
                C_Name = x.s.C_Name,
                C_Position = x.s.C_Position,
                C_QRCode = x.s.C_QRCode,
                C_GPS = x.s.C_GPS,
                C_Remark = x.r.C_Remark,
                C_ImageUrl = x.s.C_ImageUrl,
                C_SolidWaste = x.r.C_SolidWaste
            }).ToListAsync();
        }

        /// <summary>
        /// Unlike the record query, the spot join here is a left join, so orders with no spot still
        /// appear with empty spot fields. An order whose spot links to several devices again
        /// produces one row per device.
        /// </summary>
        public async Task<IEnumerable<TmtnDevOpsDetailViewModel>> GetDevOpsAsync(TmtnDevOpsDetailSearchModel searchModel)
        {
            var query = from d in DbContext.GetDbSet<TMTN_DevOps>().AsNoTracking()
                        join s in DbContext.GetDbSet<TISP_Spot>() on d.C_SpotCode equals s.C_Code.ToString() into spots
                        from s in spots.DefaultIfEmpty()
                        join ds in DbContext.GetDbSet<TDEV_DevSpot>() on d.C_SpotCode equals ds.C_SpotCode into devSpots
                        from ds in devSpots.DefaultIfEmpty()
                        join dev in DbContext.GetDbSet<TDEV_DevStore>() on ds.C_DevStoreCode equals dev.C_ID into devStores
                        from dev in devStores.DefaultIfEmpty()
                        join u in DbContext.GetDbSet<TSYS_User>() on d.C_CreateBy equals u.C_UserID into users
                        from u in users.DefaultIfEmpty()
                        select new { d, s, dev, u };
            // DevOpsStatus filters the order's own status and hides status "0" when empty.
            // C_Status further down filters the device's status instead.
            query = string.IsNullOrEmpty(searchModel.DevOpsStatus)
                ? query.Where(x => x.d.C_Status != "0")
                : query.Where(x => x.d.C_Status == searchModel.DevOpsStatus);
            if (!string.IsNullOrEmpty(searchModel.C_DevOpsCode)) query = query.Where(x => x.d.C_ID == searchModel.C_DevOpsCode);
            if (!string.IsNullOrEmpty(searchModel.C_UserID))
            {
                var userId = Guid.Parse(searchModel.C_UserID);
                query = query.Where(x => x.d.C_CreateBy == userId);
            }
            // Here the spot id is compared directly with the order's C_SpotCode string.
            if (!string.IsNullOrEmpty(searchModel.C_SpotID)) query = query.Where(x => x.d.C_SpotCode == searchModel.C_SpotID);
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode)) query = query.Where(x => x.s.C_AreaCode == searchModel.C_AreaCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.s.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode)) query = query.Where(x => x.dev.C_ID == searchModel.C_DevStoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_Status)) query = query.Where(x => x.dev.C_Status == searchModel.C_Status);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) query = query.Where(x => x.d.C_Name.Contains(searchModel.C_Name));
            if (searchModel.Start != default) query = query.Where(x => x.d.D_CreateOn >= searchModel.Start);
            if (searchModel.End != default) query = query.Where(x => x.d.D_CreateOn <= searchModel.End);
            searchModel.TotalCount = await query.CountAsync();
            query = Page(query.OrderByDescending(x => x.d.D_CreateOn), searchModel);
            // In the result, C_Status carries the device's status and DevOpsStatus the order's
            // status, matching the two filters above.
            return await query.Select(x => new TmtnDevOpsDetailViewModel
            {
                C_DevOpsCode = x.d.C_ID,
                C_DevStoreCode = x.dev.C_ID,
                DevStoreName = x.dev.C_Name,
                DevStoreNumberCode = x.dev.C_NumberCode,
                C_OpsTempCode = x.dev.C_OpsTempCode,
                C_PlanTempCode = x.dev.C_PlanTempCode,
                C_RepairTempCode = x.dev.C_RepairTempCode,
                C_RunTempCode = x.dev.C_RunTempCode,
                C_Name = x.s.C_Name,
                C_Number = x.s.C_Number,
                C_Position = x.s.C_Position,
                C_ImageUrl = x.s.C_ImageUrl,
                C_CreateByName = x.u.C_Name,
                D_CreateOn = x.d.D_CreateOn,
                C_Status = x.dev.C_Status,
                DevOpsName = x.d.C_Name,
                DevOpsStatus = x.d.C_Status
            }).ToListAsync();
        }

        /// <summary>
        /// This relies on GetRecordItemsByRecordIdAsync returning records in creation order.
        /// GroupBy keeps groups in the order of their first appearance, so the groups are ordered
        /// by each status's earliest record. For example, statuses "1","1","2","1" in time order
        /// give [[1,1,1],[2]]. An order with no records yields an empty outer list.
        /// </summary>
        public async Task<List<List<TmtnDevOpsRecordDetailWithImageViewModel>>> GetRecordItemsGroupByRecordIdAsync(string recordId)
        {
            var items = await GetRecordItemsByRecordIdAsync(recordId);
            return items.GroupBy(x => x.C_Status).Select(g => g.ToList()).ToList();
        }

        /// <summary>
        /// recordId is matched against each record's C_DevOpsCode, so it selects all non-"0"
        /// records of one maintenance order. The content, order and reporting-user joins are left
        /// joins, and those names stay null when the row is missing.
        /// </summary>
        public async Task<IEnumerable<TmtnDevOpsRecordDetailWithImageViewModel>> GetRecordItemsByRecordIdAsync(string recordId)
        {
            var rows = await (from r in Table.AsNoTracking()
                              join d in DbContext.GetDbSet<TMTN_DevOps>() on r.C_DevOpsCode equals d.C_ID into devOps
                              from d in devOps.DefaultIfEmpty()
                              join c in DbContext.GetDbSet<TMTN_DevOpsContent>() on r.C_SpotDevOpsContentCode equals c.C_ID into contents
                              from c in contents.DefaultIfEmpty()
                              join u in DbContext.GetDbSet<TSYS_User>() on r.C_CreateBy equals u.C_UserID into users
                              from u in users.DefaultIfEmpty()
                              where r.C_DevOpsCode == recordId && r.C_Status != "0"
                              orderby r.D_CreateOn
                              select new { r, c.C_AlarmLevel, c.C_Name, ReportUserName = u.C_Name, DevOpsName = d.C_Name }).ToListAsync();
            // Images for all record ids are fetched at once in a single second query. An empty id
            // list finds no images.
            var ids = rows.Select(x => x.r.C_ID).ToList();
            // An image's C_DevOpsContentCode holds the id of the record it belongs to, as the
            // match below shows. Images with status "0" are skipped, and the rest keep their
            // creation order.
            var images = await DbContext.GetDbSet<TMTN_DevOpsRecordApp>().AsNoTracking()
                .Where(a => ids.Contains(a.C_DevOpsContentCode) && a.C_Status != "0")
                .OrderBy(a => a.D_CreateOn).ToListAsync();
            // This projection runs in memory, and each record scans the loaded image list for its
            // own images. Solid waste is deserialized from the stored JSON only when the text is
            // non-empty; malformed JSON makes JsonConvert throw.
            return rows.Select(x => new TmtnDevOpsRecordDetailWithImageViewModel
            {
                C_ID = x.r.C_ID,
                C_SpotDevOpsContentCode = x.r.C_SpotDevOpsContentCode,
                C_Record = x.r.C_Record,
                C_Remark = x.r.C_Remark,
                C_CreateBy = x.r.C_CreateBy,
                D_CreateOn = x.r.D_CreateOn,
                C_LastUpdatedBy = x.r.C_LastUpdatedBy,
                D_LastUpdatedOn = x.r.D_LastUpdatedOn,
                C_Status = x.r.C_Status,
                C_AlarmLevel = x.C_AlarmLevel,
                C_Name = x.C_Name,
                ReportUserName = x.ReportUserName,
                DevOpsName = x.DevOpsName,
                RecordImageList = images.Where(a => a.C_DevOpsContentCode == x.r.C_ID).Select(a => new MtnRecordImage
                {
                    C_RecordImageId = a.C_ID,
                    C_ImageURL = a.C_Url,
                    RecordImageStatus = a.C_Status,
                    RecordImageName = a.C_Name
                }).ToList(),
                DevOpsRecordSolidWaste = string.IsNullOrEmpty(x.r.C_SolidWaste) ? null : JsonConvert.DeserializeObject<SolidWaste>(x.r.C_SolidWaste)
            }).ToList();
        }
    }
}
