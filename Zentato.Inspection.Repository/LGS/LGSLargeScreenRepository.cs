/*
 * Serves the large-screen dashboard data: a paged, filtered list of TLGS_LargeScreen rows, plus
 * per-device statistics. The statistics read operation orders and inspection records through the
 * device's spot codes, and repair orders through the device code itself. Each statistics method
 * fixes a start date, runs narrow AsNoTracking projections, loads the rows into memory and then
 * groups, counts or averages them with LINQ to Objects. The day-based methods share the start rule
 * "today minus (days − 1)", and the two pie methods share MonthStart. Every order and record query
 * excludes status "0", but repair-order items and record items are read without a status filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    /// <summary>
    /// Contract used by the dashboard callers; the 30-day and 7-day methods are fixed-window
    /// shortcuts over the same combined daily count.
    /// </summary>
    public interface ILGSLargeScreenRepository : IRepositoryBase<TLGS_LargeScreen>
    {
        Task<IEnumerable<LargeScreenViewModel>> GetConditionAsync(LargeScreenSearch searchModel);
        Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP30DaysStatistics(string devStoreCode);
        Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP7DaysStatistics(string devStoreCode);
        Task<IEnumerable<DaysStatusStatistics>> DevOpsDaysStatistics(string devStoreCode, int days);
        Task<IEnumerable<DaysStatusStatistics>> RepairOrderDaysStatistics(string devStoreCode, int days);
        Task<IEnumerable<DaysStatusStatistics>> ISPDaysStatistics(string devStoreCode, int days);
        Task<RepairStatistics> GeDevOpsStatisticsMonthPieAsync(string devStoreCode, int months);
        Task<RepairStatistics> GeRepairOrderStatisticsMonthPieAsync(string devStoreCode, int months);
    }

    /// <summary>
    /// 大屏；看板统计取设备的运维单（设备测点上的 TMTN_DevOps）、报修单（TMTN_RepairOrder）与巡检记录（设备测点上的 TISP_Record）。
    /// 工单状态：1 待审批，2 待确认，3 维修中，4 已完结，5 被退回，6 重修中，7 维修完成待审批，0 已删除。
    /// 逐日统计的状态：运维为工单状态（值为单数）；报修 11 首次响应、12 首次到场、13 现场处置，巡检 20 完成（值为平均分钟）。
    /// </summary>
    public class LGSLargeScreenRepository : RepositoryBase<TLGS_LargeScreen>, ILGSLargeScreenRepository
    {
        public LGSLargeScreenRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Builds the filter from the non-empty search fields, left-joins the store to show its
        /// name and sorts newest first. It then pages through ToSearchPageAsync, which also writes
        /// the total count into searchModel.
        /// </summary>
        public async Task<IEnumerable<LargeScreenViewModel>> GetConditionAsync(LargeScreenSearch searchModel)
        {
            // Starting from true means an empty search matches everything, and each And narrows
            // it. C_Name is a substring match; the other fields are matched exactly.
            var predicate = PredicateBuilder.New<TLGS_LargeScreen>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(t => t.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(t => t.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_LargeScreenTemplateCode)) predicate = predicate.And(t => t.C_LargeScreenTemplateCode == searchModel.C_LargeScreenTemplateCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) predicate = predicate.And(t => t.C_StoreCode == searchModel.C_StoreCode);
            // With no status given, status "0" rows are hidden; an explicit status, including "0",
            // is matched exactly.
            predicate = string.IsNullOrEmpty(searchModel.C_Status) ? predicate.And(t => t.C_Status != "0") : predicate.And(t => t.C_Status == searchModel.C_Status);

            // The screen's store code is compared with the text form of TPNT_Store.C_ID. The left
            // join keeps screens whose store code matches no store, and C_StoreName is then null.
            var query = from s in DbContext.GetDbSet<TLGS_LargeScreen>().AsNoTracking().Where(predicate)
                        join store in DbContext.GetDbSet<TPNT_Store>().AsNoTracking() on s.C_StoreCode equals store.C_ID.ToString() into stores
                        from store in stores.DefaultIfEmpty()
                        orderby s.D_CreateOn descending
                        select new LargeScreenViewModel
                        {
                            C_ID = s.C_ID, C_Name = s.C_Name, C_ImageURL = s.C_ImageURL, C_Description = s.C_Description, C_AddressURL = s.C_AddressURL,
                            C_LargeScreenTemplateCode = s.C_LargeScreenTemplateCode, C_StoreCode = s.C_StoreCode, C_StoreName = store.C_Name, C_Remark = s.C_Remark,
                            C_CreateBy = s.C_CreateBy, D_CreateOn = s.D_CreateOn, C_Creator = s.C_Creator, C_LastUpdatedBy = s.C_LastUpdatedBy,
                            D_LastUpdatedOn = s.D_LastUpdatedOn, C_Modifier = s.C_Modifier, C_Status = s.C_Status,
                        };
            return await query.ToSearchPageAsync(searchModel);
        }

        /// <summary>
        /// Both wrappers return one row per calendar day with today included, so the 30-day result
        /// has 30 rows and the 7-day result has 7.
        /// </summary>
        public Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP30DaysStatistics(string devStoreCode) => DevOpsRepairISPDaysStatistics(devStoreCode, 30);

        public Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP7DaysStatistics(string devStoreCode) => DevOpsRepairISPDaysStatistics(devStoreCode, 7);

        public async Task<IEnumerable<DaysStatusStatistics>> DevOpsDaysStatistics(string devStoreCode, int days)
        {
            // Window start example: with days = 7 and today the 10th, start is midnight on the
            // 4th, which covers the 4th through today. Days with no data produce no rows here,
            // unlike the zero-filled combined series.
            var start = DateTime.Today.AddDays(1 - days);
            var devOps = await DevOpsOf(await SpotCodesAsync(devStoreCode), start).Select(t => new { t.D_CreateOn, t.C_Status }).ToListAsync();
            // Groups by creation day and status, so Value is the number of orders for each day and
            // status, ordered by day and then by the status string.
            return devOps.GroupBy(t => new { t.D_CreateOn.Date, t.C_Status }).OrderBy(g => g.Key.Date).ThenBy(g => g.Key.C_Status)
                .Select(g => new DaysStatusStatistics { SpecificDay = g.Key.Date.ToString("yyyy-MM-dd"), Status = g.Key.C_Status, Value = g.Count() }).ToList();
        }

        public async Task<IEnumerable<DaysStatusStatistics>> RepairOrderDaysStatistics(string devStoreCode, int days)
        {
            var start = DateTime.Today.AddDays(1 - days);
            var orders = await RepairOrdersOf(devStoreCode, start).Select(t => new { t.C_ID, t.D_CreateOn }).ToListAsync();
            var ids = orders.Select(t => t.C_ID).ToList();
            // Loads the items of all fetched orders in one query and indexes them by order id. An
            // order with no items gets an empty sequence from the lookup and adds no measures.
            var items = (await DbContext.GetDbSet<TMTN_RepairOrderItem>().AsNoTracking().Where(t => ids.Contains(t.C_RepairCode))
                .Select(t => new { t.C_RepairCode, t.C_Status, t.D_CreateOn }).ToListAsync()).ToLookup(t => t.C_RepairCode);
            var measures = new List<(DateTime Day, string Status, double Minutes)>();
            foreach (var order in orders)
            {
                // Steps are sorted by creation time so that each FirstOrDefault below picks the
                // earliest matching step.
                var steps = items[order.C_ID].OrderBy(t => t.D_CreateOn).ToList();
                // Response is the first step whose status is no longer "1" and arrival is the
                // first step with status "3". Disposal is the first "7" or "4" step at or after
                // arrival, and there is no disposal without an arrival. Example: an order created
                // at 08:00 with steps "2" at 08:15, "3" at 09:00 and "7" at 10:30 gives 15, 60 and
                // 90 minutes.
                var response = steps.FirstOrDefault(t => t.C_Status != "1");
                var arrival = steps.FirstOrDefault(t => t.C_Status == "3");
                var disposal = arrival == null ? null : steps.FirstOrDefault(t => t.D_CreateOn >= arrival.D_CreateOn && (t.C_Status == "7" || t.C_Status == "4"));
                // Response and arrival are measured from order creation, disposal from arrival.
                // All three are filed under the order's creation day.
                if (response != null) measures.Add((order.D_CreateOn.Date, "11", (response.D_CreateOn - order.D_CreateOn).TotalMinutes));
                if (arrival != null) measures.Add((order.D_CreateOn.Date, "12", (arrival.D_CreateOn - order.D_CreateOn).TotalMinutes));
                if (disposal != null) measures.Add((order.D_CreateOn.Date, "13", (disposal.D_CreateOn - arrival.D_CreateOn).TotalMinutes));
            }
            return Average(measures);
        }

        public async Task<IEnumerable<DaysStatusStatistics>> ISPDaysStatistics(string devStoreCode, int days)
        {
            var start = DateTime.Today.AddDays(1 - days);
            // Spot codes are strings, but TISP_Record.C_SpotCode is compared as a Guid, so each
            // code is parsed; a code that does not parse becomes Guid.Empty.
            var spots = (await SpotCodesAsync(devStoreCode)).Select(t => Guid.TryParse(t, out var code) ? code : Guid.Empty).ToList();
            // The inner join drops records that have no items. A record counts as finished at the
            // latest update of any of its items, using the item's creation time when it was never
            // updated.
            var records = await (from r in DbContext.GetDbSet<TISP_Record>().AsNoTracking().Where(t => spots.Contains(t.C_SpotCode) && t.C_Status != "0" && t.D_CreateOn >= start)
                                 join i in DbContext.GetDbSet<TISP_RecordItem>().AsNoTracking() on r.C_ID equals i.C_RecordCode
                                 group i by new { r.C_ID, r.D_CreateOn } into g
                                 select new { g.Key.D_CreateOn, Done = g.Max(i => i.D_LastUpdatedOn ?? i.D_CreateOn) }).ToListAsync();
            // For status "20", Value is the mean number of minutes from record creation to that
            // finish time, per creation day; for example, records taking 30 and 45 minutes on one
            // day average to 37.5.
            return Average(records.Select(t => (t.D_CreateOn.Date, "20", (t.Done - t.D_CreateOn).TotalMinutes)).ToList());
        }

        public async Task<RepairStatistics> GeDevOpsStatisticsMonthPieAsync(string devStoreCode, int months)
        {
            // Pie counts cover whole calendar months from MonthStart up to now, not a rolling
            // number of days.
            var statuses = await DevOpsOf(await SpotCodesAsync(devStoreCode), MonthStart(months)).Select(t => t.C_Status).ToListAsync();
            return Pie(statuses);
        }

        public async Task<RepairStatistics> GeRepairOrderStatisticsMonthPieAsync(string devStoreCode, int months)
        {
            var statuses = await RepairOrdersOf(devStoreCode, MonthStart(months)).Select(t => t.C_Status).ToListAsync();
            return Pie(statuses);
        }

        /// <summary>
        /// Combined daily counts of operation orders, repair orders and inspection records, with
        /// one row per day even when all three counts are zero.
        /// </summary>
        private async Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISPDaysStatistics(string devStoreCode, int days)
        {
            var start = DateTime.Today.AddDays(1 - days);
            var spots = await SpotCodesAsync(devStoreCode);
            // Operation orders match on the string spot codes and inspection records on the parsed
            // Guids, as in ISPDaysStatistics.
            var spotGuids = spots.Select(t => Guid.TryParse(t, out var code) ? code : Guid.Empty).ToList();
            var devOps = await DevOpsOf(spots, start).Select(t => t.D_CreateOn).ToListAsync();
            var repairs = await RepairOrdersOf(devStoreCode, start).Select(t => t.D_CreateOn).ToListAsync();
            var records = await DbContext.GetDbSet<TISP_Record>().AsNoTracking().Where(t => spotGuids.Contains(t.C_SpotCode) && t.C_Status != "0" && t.D_CreateOn >= start)
                .Select(t => t.D_CreateOn).ToListAsync();
            // Each generated day is compared with the creation dates cut to midnight, scanning the
            // three in-memory lists once per day.
            return Enumerable.Range(0, days).Select(i => start.AddDays(i)).Select(day => new DevOpsRepairISPDaysStatistics
            {
                SpecificDay = day.ToString("yyyy-MM-dd"),
                DevOps = devOps.Count(t => t.Date == day),
                RepairOrder = repairs.Count(t => t.Date == day),
                ISP = records.Count(t => t.Date == day),
            }).ToList();
        }

        /// <summary>
        /// 设备的测点编码（TDEV_DevSpot）
        /// </summary>
        private async Task<List<string>> SpotCodesAsync(string devStoreCode)
            => await DbContext.GetDbSet<TDEV_DevSpot>().AsNoTracking().Where(t => t.C_DevStoreCode == devStoreCode).Select(t => t.C_SpotCode).ToListAsync();

        /// <summary>
        /// Shared filter for operation orders on a device's spot codes. Callers add Select and
        /// ToListAsync, so it runs as one database query, and an empty spot list matches nothing.
        /// </summary>
        private IQueryable<TMTN_DevOps> DevOpsOf(List<string> spotCodes, DateTime start)
            => DbContext.GetDbSet<TMTN_DevOps>().AsNoTracking().Where(t => spotCodes.Contains(t.C_SpotCode) && t.C_Status != "0" && t.D_CreateOn >= start);

        /// <summary>
        /// Repair orders are tied to the device code directly, not through spot codes.
        /// </summary>
        private IQueryable<TMTN_RepairOrder> RepairOrdersOf(string devStoreCode, DateTime start)
            => DbContext.GetDbSet<TMTN_RepairOrder>().AsNoTracking().Where(t => t.C_DevStoreCode == devStoreCode && t.C_Status != "0" && t.D_CreateOn >= start);

        /// <summary>
        /// Example: months = 3 in May gives 1 March, and months = 1 gives the first of the current
        /// month.
        /// </summary>
        private static DateTime MonthStart(int months) => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1 - months);

        /// <summary>
        /// Averages the minutes for each day and status, rounds to one decimal with Math.Round's
        /// default banker's rounding, and orders the rows by day and then by status.
        /// </summary>
        private static IEnumerable<DaysStatusStatistics> Average(List<(DateTime Day, string Status, double Minutes)> measures)
            => measures.GroupBy(t => new { t.Day, t.Status }).OrderBy(g => g.Key.Day).ThenBy(g => g.Key.Status)
                .Select(g => new DaysStatusStatistics { SpecificDay = g.Key.Day.ToString("yyyy-MM-dd"), Status = g.Key.Status, Value = Math.Round(g.Average(t => t.Minutes), 1) }).ToList();

        /// <summary>
        /// Counts each status "1" through "7" into its own field; any other value is not counted.
        /// </summary>
        private static RepairStatistics Pie(List<string> statuses) => new RepairStatistics
        {
            Approval = statuses.Count(t => t == "1"),
            Confirm = statuses.Count(t => t == "2"),
            RepairOn = statuses.Count(t => t == "3"),
            Complete = statuses.Count(t => t == "4"),
            Cancel = statuses.Count(t => t == "5"),
            RepairRework = statuses.Count(t => t == "6"),
            RepairCompleted = statuses.Count(t => t == "7"),
        };
    }
}
