/*
 * Reads inspection records and spots for one store and turns them into record lists, per-spot
 * latest-record views and dashboard counts. Two helpers scope everything to a store. StoreRecords
 * joins each record to its spot and keeps those of the store. StoreSpots keeps the store's spots
 * whose status is not "0". Spot lists are loaded first, with their own filters and paging, and
 * then FillLastRecordAsync finds each spot's newest matching record and writes it onto the loaded
 * view models. Most statistics methods fetch a narrow set of columns and do the day, spot or
 * status bucketing in memory.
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
    /// <summary>
    /// 某一天的警情（异常上报）数与恢复数
    /// </summary>
    public class AlarmRecovery7DaysStatisticsItem
    {
        /// <summary>
        /// Holds the day as yyyy-MM-dd text, as built by GetAlarmRecovery7DaysStatisticsAsync.
        /// Alarm counts record items in status "0" created that day; Recovery counts those in
        /// status "2".
        /// </summary>
        public string SpecificDay { get; set; }
        public int Alarm { get; set; }
        public int Recovery { get; set; }
    }

    /// <summary>
    /// Several methods write TotalCount back onto the search model they receive, so the caller
    /// reads the count from that same object after awaiting.
    /// </summary>
    public interface ITispRecordRepository : IRepositoryBase<TISP_Record>
    {
        /// <summary>
        /// 巡检记录及其巡检点、巡检人；Abnormal 只查有异常检查项的记录；分页时回填 TotalCount
        /// </summary>
        Task<IEnumerable<TispRecordDetailViewModel>> GetRecordsConditionAsync(TispRecordSearchModel searchModel);

        /// <summary>
        /// 门店巡检点的全部巡检记录
        /// </summary>
        Task<IEnumerable<TISP_Record>> GetByStoreCodeAsync(string storeCode);

        /// <summary>
        /// 门店的巡检点（含绑定的设备）及各自最近一次巡检记录；分页时回填 TotalCount
        /// </summary>
        Task<IEnumerable<AllSpotRecordWithDevViewModel>> GetAllSpotRecordAsync(AllSpotRecordSearchModel searchModel);

        /// <summary>
        /// 人员负责的巡检点及其在期间内最近一次巡检记录（userId 为空时为门店全部巡检点、任何人的记录）；
        /// bInspection 为 true 只要已巡检的，为 false 只要未巡检的
        /// </summary>
        Task<IEnumerable<AllSpotRecordViewModel>> GetUserSpotRecordAsync(UserSpotRecordSearchModel searchModel);

        /// <summary>
        /// 今日已巡检的巡检点
        /// </summary>
        Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodaySpotRecordsAsync(Guid userId, string storeCode);

        /// <summary>
        /// 今日未巡检的巡检点
        /// </summary>
        Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodayNotSpotRecordsAsync(Guid userId, string storeCode);

        /// <summary>
        /// 门店今日已巡检的巡检点数
        /// </summary>
        Task<int> GetAllTodaySpotRecordCountAsync(string storeCode);

        /// <summary>
        /// 门店今日未巡检的巡检点数
        /// </summary>
        Task<int> GetAllTodayNotSpotRecordCountAsync(string storeCode);

        /// <summary>
        /// 门店近30天每天的巡检记录数（有异常检查项的为异常）
        /// </summary>
        Task<IEnumerable<Records30DaysStatisticsItem>> GetRecords30DaysStatisticsAsync(string storeCode);

        /// <summary>
        /// 门店近7天每天的警情数与恢复数
        /// </summary>
        Task<IEnumerable<AlarmRecovery7DaysStatisticsItem>> GetAlarmRecovery7DaysStatisticsAsync(string storeCode);

        /// <summary>
        /// 门店今日巡检的巡检点：正常与异常
        /// </summary>
        Task<TodaySpotStatistics> GetTodaySpotStatisticsAsync(string storeCode);

        /// <summary>
        /// 门店今日检查项：正常、异常、确认异常、恢复
        /// </summary>
        Task<TodaySpotContentStatistics> GetTodaySpotContentStatisticsAsync(string storeCode);

        /// <summary>
        /// 门店近12个月（含本月，共13个月）每月的巡检记录数
        /// </summary>
        Task<IEnumerable<Record12MonthStatisticsItem>> GetRecord12MonthStatisticsAsync(string storeCode);
    }

    /// <summary>
    /// Builds on RepositoryBase's Table and DbContext. No method here saves changes; all of them
    /// only read.
    /// </summary>
    public class TispRecordRepository : RepositoryBase<TISP_Record>, ITispRecordRepository
    {
        public TispRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// The join is inner, so a record whose spot row is missing is never counted for any store.
        /// Spot status is not checked here, so records of spots with status "0" still count.
        /// </summary>
        private IQueryable<TISP_Record> StoreRecords(string storeCode) =>
            from r in Table.AsNoTracking()
            join s in DbContext.GetDbSet<TISP_Spot>() on r.C_SpotCode equals s.C_Code
            where s.C_StoreCode == storeCode
            select r;

        /// <summary>
        /// Loads every matching record at once, with no ordering or paging.
        /// </summary>
        public async Task<IEnumerable<TISP_Record>> GetByStoreCodeAsync(string storeCode) => await StoreRecords(storeCode).ToListAsync();

        /// <summary>
        /// Spots with status "0" are left out, so such spots drop out of every spot list built from
        /// this query.
        /// </summary>
        private IQueryable<TISP_Spot> StoreSpots(string storeCode) =>
            DbContext.GetDbSet<TISP_Spot>().AsNoTracking().Where(s => s.C_StoreCode == storeCode && s.C_Status != "0");

        public async Task<IEnumerable<TispRecordDetailViewModel>> GetRecordsConditionAsync(TispRecordSearchModel searchModel)
        {
            // Kept as a DbSet reference so the Abnormal filter below is translated into a
            // correlated EXISTS over record items rather than loaded.
            var items = DbContext.GetDbSet<TISP_RecordItem>();
            // The user join is a left join, so a record whose creator has no user row is still
            // returned with a null UserName. The spot join is inner, so records without a spot row
            // are dropped.
            var query = from r in Table.AsNoTracking()
                        join s in DbContext.GetDbSet<TISP_Spot>() on r.C_SpotCode equals s.C_Code
                        join u in DbContext.GetDbSet<TSYS_User>() on r.C_CreateBy equals u.C_UserID into users
                        from u in users.DefaultIfEmpty()
                        select new { r, s, u };
            // The user and spot filters apply only when the text parses as a Guid. An empty or
            // malformed value is ignored rather than matching nothing.
            if (Guid.TryParse(searchModel.C_UserID, out var userId)) query = query.Where(x => x.r.C_CreateBy == userId);
            if (Guid.TryParse(searchModel.C_SpotID, out var spotId)) query = query.Where(x => x.r.C_SpotCode == spotId);
            // A default DateTime means no bound. Both bounds are inclusive, so End must carry a
            // time of day to cover a whole day; an End at midnight leaves out that day's later
            // records.
            if (searchModel.Start != default) query = query.Where(x => x.r.D_CreateOn >= searchModel.Start);
            if (searchModel.End != default) query = query.Where(x => x.r.D_CreateOn <= searchModel.End);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.s.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode)) query = query.Where(x => x.s.C_AreaCode == searchModel.C_AreaCode);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
            {
                // Device-spot rows keep the spot code as text, so the record's Guid spot code is
                // compared through ToString. Records of any spot linked to the given device are
                // kept.
                query = query.Where(x => DbContext.GetDbSet<TDEV_DevSpot>()
                    .Any(ds => ds.C_SpotCode == x.r.C_SpotCode.ToString() && ds.C_DevStoreCode == searchModel.C_DevStoreCode));
            }
            // Keeps only records that have at least one item in status "0"; records whose items
            // are all in other statuses are dropped.
            if (searchModel.Abnormal) query = query.Where(x => items.Any(i => i.C_RecordCode == x.r.C_ID && i.C_Status == "0"));
            // Counted before ordering and paging, so TotalCount is the full match count, not the
            // page size.
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderByDescending(x => x.r.D_CreateOn);
            // Paging is applied after the ordering, so pages follow newest-first creation time.
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.Select(x => new TispRecordDetailViewModel
            {
                C_ID = x.r.C_ID,
                C_SpotCode = x.r.C_SpotCode,
                SpotName = x.s.C_Name,
                SpotNumber = x.s.C_Number,
                SpotImage = x.s.C_ImageUrl,
                C_CreateBy = x.r.C_CreateBy,
                UserName = x.u.C_Name,
                D_CreateOn = x.r.D_CreateOn,
                D_LastUpdatedOn = x.r.D_LastUpdatedOn,
                C_Status = x.r.C_Status
            }).ToListAsync();
        }

        /// <summary>
        /// 给每个巡检点填上其最近一次巡检记录（可限定巡检人与期间）
        /// </summary>
        private async Task FillLastRecordAsync(IEnumerable<AllSpotRecordViewModel> spots, Guid userId, DateTime? start, DateTime? end)
        {
            // Distinct codes keep the IN list short when a spot sits on several rows, as it does
            // in GetAllSpotRecordAsync when linked to several devices. An empty list simply yields
            // no rows.
            var spotCodes = spots.Select(s => s.C_Code).Distinct().ToList();
            var records = Table.AsNoTracking().Where(r => spotCodes.Contains(r.C_SpotCode));
            // Guid.Empty means any creator, and null bounds mean open-ended. The same filtered
            // query feeds both the grouping and the join below, so the maximum is taken only over
            // matching records.
            if (userId != Guid.Empty) records = records.Where(r => r.C_CreateBy == userId);
            if (start.HasValue) records = records.Where(r => r.D_CreateOn >= start.Value);
            if (end.HasValue) records = records.Where(r => r.D_CreateOn <= end.Value);
            // Finds the newest creation time per spot, computed in the database.
            var latest = from r in records
                         group r by r.C_SpotCode into g
                         select new { SpotCode = g.Key, Last = g.Max(r => r.D_CreateOn) };
            // Joining back on spot and time recovers the full newest row. If two records of a spot
            // share that exact time, both come back and the loop below takes whichever is listed
            // first. The creator name comes from a left join, so it is null when there is no user
            // row.
            var rows = await (from r in records
                              join l in latest on new { S = r.C_SpotCode, D = r.D_CreateOn } equals new { S = l.SpotCode, D = l.Last }
                              join u in DbContext.GetDbSet<TSYS_User>() on r.C_CreateBy equals u.C_UserID into users
                              from u in users.DefaultIfEmpty()
                              select new { r.C_ID, r.C_SpotCode, r.C_Status, r.D_CreateOn, UserName = u.C_Name }).ToListAsync();
            // Writes onto the passed view models, so callers must pass a materialized list. Spots
            // with no matching record keep RecordId and the other record fields unset. Example:
            // spot A with records at 09:00 and 14:00 gets the 14:00 record's id, status, time and
            // creator name.
            foreach (var spot in spots)
            {
                var last = rows.FirstOrDefault(r => r.C_SpotCode == spot.C_Code);
                if (last == null) continue;
                spot.RecordId = last.C_ID;
                spot.RecordStatus = last.C_Status;
                spot.D_RecordOn = last.D_CreateOn;
                spot.RecordUserName = last.UserName;
            }
        }

        public async Task<IEnumerable<AllSpotRecordWithDevViewModel>> GetAllSpotRecordAsync(AllSpotRecordSearchModel searchModel)
        {
            // Left joins to device links and devices. A spot with no device still appears once,
            // with null device fields. A spot linked to two devices appears twice, so TotalCount
            // and paging count spot-device rows, not spots.
            var query = from s in StoreSpots(searchModel.C_StoreCode)
                        join ds in DbContext.GetDbSet<TDEV_DevSpot>() on s.C_Code.ToString() equals ds.C_SpotCode into devSpots
                        from ds in devSpots.DefaultIfEmpty()
                        join d in DbContext.GetDbSet<TDEV_DevStore>() on ds.C_DevStoreCode equals d.C_ID into devStores
                        from d in devStores.DefaultIfEmpty()
                        select new { s, d };
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode)) query = query.Where(x => x.s.C_AreaCode == searchModel.C_AreaCode);
            // The map view needs both coordinates; a spot missing either one is dropped.
            if (searchModel.bMapShow) query = query.Where(x => x.s.F_Map_X != null && x.s.F_Map_Y != null);
            // Filtering on the joined device id also drops spots that have no device link.
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode)) query = query.Where(x => x.d.C_ID == searchModel.C_DevStoreCode);
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderBy(x => x.s.C_Number).ThenBy(x => x.s.C_Name);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            var result = await query.Select(x => new AllSpotRecordWithDevViewModel
            {
                C_Code = x.s.C_Code,
                C_Name = x.s.C_Name,
                C_Number = x.s.C_Number,
                C_QRCode = x.s.C_QRCode,
                C_AreaCode = x.s.C_AreaCode,
                F_Map_X = x.s.F_Map_X,
                F_Map_Y = x.s.F_Map_Y,
                C_ImageUrl = x.s.C_ImageUrl,
                C_DevStoreCode = x.d.C_ID,
                C_DevStoreName = x.d.C_Name,
                C_DevNumberCode = x.d.C_NumberCode
            }).ToListAsync();
            // Takes the latest record by anyone at any time. The lookup runs after paging, so only
            // the page's spots are queried, and a spot shown on two rows gets the same record on
            // both.
            await FillLastRecordAsync(result, Guid.Empty, null, null);
            return result;
        }

        public async Task<IEnumerable<AllSpotRecordViewModel>> GetUserSpotRecordAsync(UserSpotRecordSearchModel searchModel)
        {
            var spots = StoreSpots(searchModel.C_StoreCode);
            // With a user, only spots assigned to that user remain; Guid.Empty keeps every active
            // spot of the store.
            if (searchModel.userId != Guid.Empty)
            {
                spots = from s in spots
                        join su in DbContext.GetDbSet<TISP_SpotUser>() on s.C_Code equals su.C_SpotCode
                        where su.C_UserCode == searchModel.userId
                        select s;
            }
            // Distinct removes duplicates when a spot has more than one assignment row for the
            // user. All spots are loaded here because the inspected/uninspected split below needs
            // the latest-record lookup first.
            var result = await spots.Distinct().OrderBy(s => s.C_Number).ThenBy(s => s.C_Name).Select(s => new AllSpotRecordViewModel
            {
                C_Code = s.C_Code,
                C_Name = s.C_Name,
                C_Number = s.C_Number,
                C_QRCode = s.C_QRCode,
                C_AreaCode = s.C_AreaCode,
                F_Map_X = s.F_Map_X,
                F_Map_Y = s.F_Map_Y,
                C_ImageUrl = s.C_ImageUrl
            }).ToListAsync();
            // The same user also limits the record lookup, so a spot inspected only by someone
            // else counts as uninspected for this user. A default start or end means no bound.
            await FillLastRecordAsync(result, searchModel.userId,
                searchModel.start == default ? null : searchModel.start, searchModel.end == default ? null : searchModel.end);
            // bInspection true keeps spots with a matching record, and false keeps those without
            // one. TotalCount is taken after this split.
            result = result.Where(s => s.RecordId.HasValue == searchModel.bInspection).ToList();
            searchModel.TotalCount = result.Count;
            if (searchModel.IsPagination)
            {
                // Paging is done in memory, and a PageIndex below 1 is treated as 1. Example:
                // PageIndex 3 with PageSize 10 skips 20 spots and takes 10.
                result = result.Skip((Math.Max(searchModel.PageIndex, 1) - 1) * searchModel.PageSize).Take(searchModel.PageSize).ToList();
            }
            return result;
        }

        /// <summary>
        /// Today's window runs from local midnight to one millisecond before the next midnight,
        /// which fits the inclusive end bound. Paging is off, so the full list comes back.
        /// </summary>
        private Task<IEnumerable<AllSpotRecordViewModel>> GetTodaySpotsAsync(Guid userId, string storeCode, bool inspected) =>
            GetUserSpotRecordAsync(new UserSpotRecordSearchModel
            {
                userId = userId,
                C_StoreCode = storeCode,
                bInspection = inspected,
                start = DateTime.Today,
                end = DateTime.Today.AddDays(1).AddMilliseconds(-1),
                IsPagination = false
            });

        public Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodaySpotRecordsAsync(Guid userId, string storeCode) =>
            GetTodaySpotsAsync(userId, storeCode, true);

        public Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodayNotSpotRecordsAsync(Guid userId, string storeCode) =>
            GetTodaySpotsAsync(userId, storeCode, false);

        /// <summary>
        /// Guid.Empty means every active spot of the store and any inspector, so these counts are
        /// of spots, not records.
        /// </summary>
        public async Task<int> GetAllTodaySpotRecordCountAsync(string storeCode) =>
            (await GetTodaySpotsAsync(Guid.Empty, storeCode, true)).Count();

        public async Task<int> GetAllTodayNotSpotRecordCountAsync(string storeCode) =>
            (await GetTodaySpotsAsync(Guid.Empty, storeCode, false)).Count();

        /// <summary>
        /// 门店自 start 起的巡检记录：巡检点、时间、是否有异常检查项
        /// </summary>
        private async Task<List<(Guid SpotCode, DateTime CreateOn, bool Abnormal)>> RecordsSinceAsync(string storeCode, DateTime start)
        {
            // Used inside the projection so the abnormal flag is evaluated per record as an EXISTS
            // in SQL.
            var items = DbContext.GetDbSet<TISP_RecordItem>();
            var rows = await StoreRecords(storeCode).Where(r => r.D_CreateOn >= start)
                .Select(r => new { r.C_SpotCode, r.D_CreateOn, Abnormal = items.Any(i => i.C_RecordCode == r.C_ID && i.C_Status == "0") })
                .ToListAsync();
            // Rows are loaded as anonymous objects and turned into tuples only in memory, because
            // C# expression trees cannot contain tuple literals.
            return rows.Select(r => (r.C_SpotCode, r.D_CreateOn, r.Abnormal)).ToList();
        }

        public async Task<IEnumerable<Records30DaysStatisticsItem>> GetRecords30DaysStatisticsAsync(string storeCode)
        {
            // The spot code is dropped here; the start day and the per-day grouping both come from
            // Records30DaysStatisticsItem.
            var rows = await RecordsSinceAsync(storeCode, Records30DaysStatisticsItem.FirstDay);
            return Records30DaysStatisticsItem.ByDay(rows.Select(r => (r.CreateOn, r.Abnormal)));
        }

        public async Task<IEnumerable<AlarmRecovery7DaysStatisticsItem>> GetAlarmRecovery7DaysStatisticsAsync(string storeCode)
        {
            // Today minus six days, plus today, gives seven days. Items are filtered by their own
            // creation time, not the record's, and only the two counted statuses are loaded.
            var start = DateTime.Today.AddDays(-6);
            var rows = await (from i in DbContext.GetDbSet<TISP_RecordItem>().AsNoTracking()
                              join r in StoreRecords(storeCode) on i.C_RecordCode equals r.C_ID
                              where i.D_CreateOn >= start && (i.C_Status == "0" || i.C_Status == "2")
                              select new { i.D_CreateOn, i.C_Status }).ToListAsync();
            // Each of the seven days gets an entry, with zeros when nothing matched. Example:
            // today with two status "0" items and one status "2" item gives today's entry Alarm 2
            // and Recovery 1.
            return Enumerable.Range(0, 7).Select(i => start.AddDays(i)).Select(day => new AlarmRecovery7DaysStatisticsItem
            {
                SpecificDay = day.ToString("yyyy-MM-dd"),
                Alarm = rows.Count(r => r.D_CreateOn.Date == day && r.C_Status == "0"),
                Recovery = rows.Count(r => r.D_CreateOn.Date == day && r.C_Status == "2")
            }).ToList();
        }

        public async Task<TodaySpotStatistics> GetTodaySpotStatisticsAsync(string storeCode)
        {
            // A spot counts once however often it was inspected today. It is abnormal if any of
            // today's records has an abnormal item, otherwise normal. Example: three records on
            // one spot, one of them abnormal, add 1 to Abnormal and 0 to Normal. Spots not
            // inspected today are in neither count.
            var spots = (await RecordsSinceAsync(storeCode, DateTime.Today))
                .GroupBy(r => r.SpotCode).Select(g => g.Any(r => r.Abnormal)).ToList();
            return new TodaySpotStatistics { Normal = spots.Count(a => !a), Abnormal = spots.Count(a => a) };
        }

        public async Task<TodaySpotContentStatistics> GetTodaySpotContentStatisticsAsync(string storeCode)
        {
            // Counts item rows created since midnight, by the item's own creation time, across all
            // records of the store.
            var statuses = await (from i in DbContext.GetDbSet<TISP_RecordItem>().AsNoTracking()
                                  join r in StoreRecords(storeCode) on i.C_RecordCode equals r.C_ID
                                  where i.D_CreateOn >= DateTime.Today
                                  select i.C_Status).ToListAsync();
            // Statuses other than "0" to "3" are loaded but counted nowhere.
            return new TodaySpotContentStatistics
            {
                Normal = statuses.Count(s => s == "1"),
                Abnormal = statuses.Count(s => s == "0"),
                ConfirmAbnormal = statuses.Count(s => s == "3"),
                Recovery = statuses.Count(s => s == "2")
            };
        }

        public async Task<IEnumerable<Record12MonthStatisticsItem>> GetRecord12MonthStatisticsAsync(string storeCode)
        {
            // Only creation times from the first month onward are fetched; the month bucketing
            // happens in Record12MonthStatisticsItem.ByMonth.
            var first = Record12MonthStatisticsItem.FirstMonth;
            return Record12MonthStatisticsItem.ByMonth(await StoreRecords(storeCode).Where(r => r.D_CreateOn >= first).Select(r => r.D_CreateOn).ToListAsync());
        }
    }
}
