/*
 * Supplies store dashboards and a device's full-screen history. StoreDevOps is the shared base for
 * the two store statistics: it keeps orders whose spot belongs to the store and whose status is
 * not "0". The statistics methods load only creation times, plus a flag for status "5", and leave
 * the bucketing to helpers on the view-model types. The three full-screen methods read maintenance
 * orders, repair orders and inspection records for one device, and FullScreenRecord turns each
 * into the same DevOpsFullScreenRecord shape. GetDevOpsWithImageAsync is a filtered, counted and
 * paged order list in the same style as the other list queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsRepository : IRepositoryBase<TMTN_DevOps>
    {
        /// <summary>
        /// 门店近30天每天的运维工单数（取消的为异常）
        /// </summary>
        Task<IEnumerable<Records30DaysStatisticsItem>> GetRecords30DaysStatisticsAsync(string storeCode);

        /// <summary>
        /// 门店近12个月（含本月，共13个月）每月的运维工单数
        /// </summary>
        Task<IEnumerable<Record12MonthStatisticsItem>> GetRecord12MonthStatisticsAsync(string storeCode);

        /// <summary>
        /// 设备的运维工单
        /// </summary>
        Task<IEnumerable<DevOpsFullScreenRecord>> GetDevOpsFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel);

        /// <summary>
        /// 设备的报修工单
        /// </summary>
        Task<IEnumerable<DevOpsFullScreenRecord>> GetDevRepairFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel);

        /// <summary>
        /// 设备巡检点的巡检记录
        /// </summary>
        Task<IEnumerable<DevOpsFullScreenRecord>> GetISPRecordAsync(DevOpsItemSearchModel searchModel);

        /// <summary>
        /// 运维工单及其设备、巡检点、创建人
        /// </summary>
        Task<IEnumerable<TmtnDevOpsWithImageViewModel>> GetDevOpsWithImageAsync(TmtnDevOpsOrderSearchModel searchModel);
    }

    public class TmtnDevOpsRepository : RepositoryBase<TMTN_DevOps>, ITmtnDevOpsRepository
    {
        public TmtnDevOpsRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Inner join to the spot, with the spot code converted by ToString to match the order's
        /// string C_SpotCode. Orders whose spot is missing or belongs to another store are
        /// excluded.
        /// </summary>
        private IQueryable<TMTN_DevOps> StoreDevOps(string storeCode) =>
            from d in Table.AsNoTracking()
            join s in DbContext.GetDbSet<TISP_Spot>() on d.C_SpotCode equals s.C_Code.ToString()
            where s.C_StoreCode == storeCode && d.C_Status != "0"
            select d;

        /// <summary>
        /// The lower bound comes from Records30DaysStatisticsItem.FirstDay and the per-day grouping
        /// from ByDay. Only creation time and status are loaded from the database.
        /// </summary>
        public async Task<IEnumerable<Records30DaysStatisticsItem>> GetRecords30DaysStatisticsAsync(string storeCode)
        {
            var start = Records30DaysStatisticsItem.FirstDay;
            var rows = await StoreDevOps(storeCode).Where(d => d.D_CreateOn >= start)
                .Select(d => new { d.D_CreateOn, d.C_Status }).ToListAsync();
            // Each row becomes a pair of its creation time and whether its status is "5", the same
            // code RepairStatistics counts as Cancel.
            return Records30DaysStatisticsItem.ByDay(rows.Select(r => (r.D_CreateOn, r.C_Status == "5")));
        }

        /// <summary>
        /// Same pattern by month: FirstMonth sets the query floor and ByMonth buckets the loaded
        /// creation times.
        /// </summary>
        public async Task<IEnumerable<Record12MonthStatisticsItem>> GetRecord12MonthStatisticsAsync(string storeCode)
        {
            var first = Record12MonthStatisticsItem.FirstMonth;
            return Record12MonthStatisticsItem.ByMonth(await StoreDevOps(storeCode).Where(d => d.D_CreateOn >= first).Select(d => d.D_CreateOn).ToListAsync());
        }

        /// <summary>
        /// Status strings that are not integers, null and empty included, map to 0. For example,
        /// "3" becomes 3 and "x" becomes 0.
        /// </summary>
        private static DevOpsFullScreenRecord FullScreenRecord(string id, string name, string status, DateTime createOn) =>
            new DevOpsFullScreenRecord
            {
                C_ID = id,
                C_Name = name,
                Status = int.TryParse(status, out var value) ? value : 0,
                D_CreateOn = createOn
            };

        /// <summary>
        /// Orders reach the device through its TDEV_DevSpot link on the order's spot code, and each
        /// link row gives its own result row. Results are newest first and unpaged.
        /// </summary>
        public async Task<IEnumerable<DevOpsFullScreenRecord>> GetDevOpsFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel)
        {
            var rows = await (from d in Table.AsNoTracking()
                              join ds in DbContext.GetDbSet<TDEV_DevSpot>() on d.C_SpotCode equals ds.C_SpotCode
                              where ds.C_DevStoreCode == searchModel.C_DevStoreCode && d.C_Status != "0"
                              orderby d.D_CreateOn descending
                              select new { d.C_ID, d.C_Name, d.C_Status, d.D_CreateOn }).ToListAsync();
            return rows.Select(r => FullScreenRecord(r.C_ID, r.C_Name, r.C_Status, r.D_CreateOn)).ToList();
        }

        /// <summary>
        /// Repair orders carry the device key directly, so no join is needed.
        /// </summary>
        public async Task<IEnumerable<DevOpsFullScreenRecord>> GetDevRepairFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel)
        {
            var rows = await DbContext.GetDbSet<TMTN_RepairOrder>().AsNoTracking()
                .Where(r => r.C_DevStoreCode == searchModel.C_DevStoreCode && r.C_Status != "0")
                .OrderByDescending(r => r.D_CreateOn)
                .Select(r => new { r.C_ID, r.C_Name, r.C_Status, r.D_CreateOn }).ToListAsync();
            return rows.Select(r => FullScreenRecord(r.C_ID, r.C_Name, r.C_Status, r.D_CreateOn)).ToList();
        }

        /// <summary>
        /// The inspection record's spot code is compared with the spot's C_Code as is, but with the
        /// device link's string C_SpotCode only after ToString. The spot row supplies the name, and
        /// the record id is converted with ToString to fit the shared record shape.
        /// </summary>
        public async Task<IEnumerable<DevOpsFullScreenRecord>> GetISPRecordAsync(DevOpsItemSearchModel searchModel)
        {
            var rows = await (from r in DbContext.GetDbSet<TISP_Record>().AsNoTracking()
                              join s in DbContext.GetDbSet<TISP_Spot>() on r.C_SpotCode equals s.C_Code
                              join ds in DbContext.GetDbSet<TDEV_DevSpot>() on r.C_SpotCode.ToString() equals ds.C_SpotCode
                              where ds.C_DevStoreCode == searchModel.C_DevStoreCode && r.C_Status != "0"
                              orderby r.D_CreateOn descending
                              select new { r.C_ID, s.C_Name, r.C_Status, r.D_CreateOn }).ToListAsync();
            return rows.Select(r => FullScreenRecord(r.C_ID.ToString(), r.C_Name, r.C_Status, r.D_CreateOn)).ToList();
        }

        /// <summary>
        /// Uses the same filter, count and page order as the other list queries: an empty C_Status
        /// hides status "0", and TotalCount is taken before ordering and paging. The device and
        /// store filters act on left-joined rows, so once they are set, orders without a device or
        /// spot drop out.
        /// </summary>
        public async Task<IEnumerable<TmtnDevOpsWithImageViewModel>> GetDevOpsWithImageAsync(TmtnDevOpsOrderSearchModel searchModel)
        {
            var query = from d in Table.AsNoTracking()
                        join s in DbContext.GetDbSet<TISP_Spot>() on d.C_SpotCode equals s.C_Code.ToString() into spots
                        from s in spots.DefaultIfEmpty()
                        join ds in DbContext.GetDbSet<TDEV_DevSpot>() on d.C_SpotCode equals ds.C_SpotCode into devSpots
                        from ds in devSpots.DefaultIfEmpty()
                        join dev in DbContext.GetDbSet<TDEV_DevStore>() on ds.C_DevStoreCode equals dev.C_ID into devStores
                        from dev in devStores.DefaultIfEmpty()
                        join u in DbContext.GetDbSet<TSYS_User>() on d.C_CreateBy equals u.C_UserID into users
                        from u in users.DefaultIfEmpty()
                        select new { d, s, dev, u };
            query = string.IsNullOrEmpty(searchModel.C_Status)
                ? query.Where(x => x.d.C_Status != "0")
                : query.Where(x => x.d.C_Status == searchModel.C_Status);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode)) query = query.Where(x => x.dev.C_ID == searchModel.C_DevStoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.s.C_StoreCode == searchModel.C_StoreCode);
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderByDescending(x => x.d.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.Select(x => new TmtnDevOpsWithImageViewModel
            {
                C_ID = x.d.C_ID,
                C_Name = x.d.C_Name,
                C_SpotCode = x.d.C_SpotCode,
                C_ExamineBy = x.d.C_ExamineBy,
                C_ExamineOn = x.d.C_ExamineOn,
                C_Remark = x.d.C_Remark,
                C_CreateBy = x.d.C_CreateBy,
                D_CreateOn = x.d.D_CreateOn,
                C_LastUpdatedBy = x.d.C_LastUpdatedBy,
                D_LastUpdatedOn = x.d.D_LastUpdatedOn,
                C_Status = x.d.C_Status,
                DevStoreCode = x.dev.C_ID,
                DevStoreName = x.dev.C_Name,
                DevStoreNumberCode = x.dev.C_NumberCode,
                SpotName = x.s.C_Name,
                UserName = x.u.C_Name,
                DevUrl = x.dev.C_Url
            }).ToListAsync();
        }
    }
}
