/*
 * Answers queries on inspection items: a record's results, alarm lists and counts, lookups by QR
 * code, and several store reports over a period. Most paths start from Rows, which joins each item
 * to its record and spot and, where one exists, its content. OpenAlarm and the status predicates
 * narrow that query, StoreRows adds the store and the period, and AlarmRows adds the search
 * filters. Detail lists pass the loaded rows to ToDetailsAsync, which fetches user names and
 * images in two more queries and matches them in memory. The report methods load rows first, then
 * group and count them in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 检查项（C_Status："0" 异常，"1" 正常，"2" 恢复，"3" 确认异常，"4" 取消异常）。
    /// 警情处理时原检查项被盖上 D_LastUpdatedOn，并新增一行新状态的检查项：未处理的警情即未盖章的 "0"/"3" 行。
    /// </summary>
    public interface ITispRecordItemRepository : IRepositoryBase<TISP_RecordItem>
    {
        /// <summary>
        /// 记录的检查结果：每项巡检内容的最新一行
        /// </summary>
        Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordsConditionAsync(Guid recordId);

        /// <summary>
        /// 记录的全部检查项行（含图片），按巡检内容分组，组内按时间先后
        /// </summary>
        Task<List<List<TispRecordItemDetailViewModel>>> GetRecordItemsByRecordIdAsync(Guid recordId);

        /// <summary>
        /// 消防月度巡检一览表
        /// </summary>
        Task<IEnumerable<FirePreventionWeekRecordViewModel>> GetFirePreventionWeekRecordAsync(DateTime start, DateTime end, string storeCode);

        /// <summary>
        /// 消防设施运行周报表
        /// </summary>
        Task<IEnumerable<FireFightingFacilitiesWeekRecordViewModel>> GetFireFightingFacilitiesAsync(DateTime start, DateTime end, string storeCode);

        /// <summary>
        /// 消防巡检周计划表
        /// </summary>
        Task<IEnumerable<FireInspectionRecordViewModel>> GetFireInspectionRecordAsync(DateTime start, DateTime end, string storeCode);

        /// <summary>
        /// 隐患整改验收表
        /// </summary>
        Task<HiddenDangerRectificationAcceptanceFormViewModel> HiddenDangerRectificationAcceptanceForm(DateTime start, DateTime end, string storeCode);

        /// <summary>
        /// 未处理的警情（"0"/"3" 且未盖章）
        /// </summary>
        Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecordsAsync(TispRecordAlarmSearchModel searchModel);

        /// <summary>
        /// 全部上报的警情（"0"）
        /// </summary>
        Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecordListAsync(TispRecordAlarmSearchModel searchModel);

        /// <summary>
        /// 已消除的警情（恢复 "2"、取消 "4"）
        /// </summary>
        Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecoveryRecordsAsync(TispRecordAlarmSearchModel searchModel);

        Task<int> GetAlarmRecordsCountAsync(TispRecordAlarmSearchModel searchModel);

        Task<int> GetAlarmRecoveryRecordsCountAsync(TispRecordAlarmSearchModel searchModel);

        /// <summary>
        /// 检查项及同一记录同一巡检内容的处理过程（含图片）
        /// </summary>
        Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordItemByIdAsync(Guid id);

        /// <summary>
        /// 二维码所在巡检点未处理的警情
        /// </summary>
        Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByQRCodeAsync(string qRCode, string storeCode);

        /// <summary>
        /// 二维码所在巡检点最近一次正常记录的检查结果
        /// </summary>
        Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetNewRecordByQRCodeAsync(string qRCode, string storeCode);

        /// <summary>
        /// 一个检查项（推送消息用）
        /// </summary>
        Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByRecordItemIdAsync(Guid recordItemId);

        /// <summary>
        /// 巡检点上一项巡检内容未处理的警情数
        /// </summary>
        Task<int> GetContentAlarmCout(Guid contentId, Guid spotCode);

        /// <summary>
        /// 巡检工单流水周报表（devCode 为空时为门店全部设备）
        /// </summary>
        Task<IEnumerable<InspectionWorkOrderModel>> GetInspectionWorkOrderAsync(DateTime start, DateTime end, string storeCode, string devCode);
    }

    /// <summary>
    /// 检查项及其记录、巡检点、巡检内容
    /// </summary>
    public class TispRecordItemRow
    {
        public TISP_RecordItem Item { get; set; }
        public TISP_Record Record { get; set; }
        public TISP_Spot Spot { get; set; }
        /// <summary>
        /// This is null when the item's content code matches no content row, which is why the
        /// readers use Content?.
        /// </summary>
        public TISP_Content Content { get; set; }
    }

    public class TispRecordItemRepository : RepositoryBase<TISP_RecordItem>, ITispRecordItemRepository
    {
        public TispRecordItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Kept as an expression tree so that every query reusing it can translate it to SQL rather
        /// than filter in memory.
        /// </summary>
        private static readonly Expression<Func<TispRecordItemRow, bool>> OpenAlarm =
            x => (x.Item.C_Status == "0" || x.Item.C_Status == "3") && x.Item.D_LastUpdatedOn == null;

        /// <summary>
        /// Item to record and record to spot are inner joins, so an item whose record or spot is
        /// missing never appears in any result built on this query. Content is a left join.
        /// </summary>
        private IQueryable<TispRecordItemRow> Rows() =>
            from i in Table.AsNoTracking()
            join r in DbContext.GetDbSet<TISP_Record>() on i.C_RecordCode equals r.C_ID
            join s in DbContext.GetDbSet<TISP_Spot>() on r.C_SpotCode equals s.C_Code
            join c in DbContext.GetDbSet<TISP_Content>() on i.C_ContentCode equals c.C_ID into contents
            from c in contents.DefaultIfEmpty()
            select new TispRecordItemRow { Item = i, Record = r, Spot = s, Content = c };

        /// <summary>
        /// 门店期间内的检查项；end 只有日期时含当天
        /// </summary>
        private IQueryable<TispRecordItemRow> StoreRows(string storeCode, DateTime start, DateTime end)
        {
            // An end at midnight of some day D becomes midnight of D+1, so all of day D is
            // included. An end with a time, such as 18:30, stays an exclusive bound at that time.
            var to = end.TimeOfDay == TimeSpan.Zero ? end.AddDays(1) : end;
            return Rows().Where(x => x.Spot.C_StoreCode == storeCode && x.Item.D_CreateOn >= start && x.Item.D_CreateOn < to);
        }

        private async Task<Dictionary<Guid, string>> UserNamesAsync(IEnumerable<Guid> userIds)
        {
            // Duplicates are removed and the list is materialised so EF can send it as one IN
            // list. Ids with no matching user are absent from the dictionary, so GetValueOrDefault
            // later gives null for them.
            var ids = userIds.Distinct().ToList();
            return await DbContext.GetDbSet<TSYS_User>().AsNoTracking().Where(u => ids.Contains(u.C_UserID))
                .ToDictionaryAsync(u => u.C_UserID, u => u.C_Name);
        }

        private async Task<List<TispRecordItemDetailViewModel>> ToDetailsAsync(List<TispRecordItemRow> rows)
        {
            // Creators and any last updaters share a single name lookup.
            var users = await UserNamesAsync(rows.Select(x => x.Item.C_CreateBy)
                .Concat(rows.Where(x => x.Item.C_LastUpdatedBy.HasValue).Select(x => x.Item.C_LastUpdatedBy.Value)));
            var itemIds = rows.Select(x => x.Item.C_ID).ToList();
            // One query loads every image for all the rows, and the images are matched to items in
            // memory; an item with no images gets an empty list.
            var images = await DbContext.GetDbSet<TISP_RecordImage>().AsNoTracking().Where(m => itemIds.Contains(m.C_RecordItemCode)).ToListAsync();
            return rows.Select(x => new TispRecordItemDetailViewModel
            {
                C_ID = x.Item.C_ID,
                C_RecordCode = x.Item.C_RecordCode,
                C_ContentCode = x.Item.C_ContentCode,
                InspectionContent = x.Item.C_InspectionContent,
                C_Remark = x.Item.C_Remark,
                C_Status = x.Item.C_Status,
                C_CreateBy = x.Item.C_CreateBy,
                CreateByName = users.GetValueOrDefault(x.Item.C_CreateBy),
                D_CreateOn = x.Item.D_CreateOn,
                C_LastUpdatedBy = x.Item.C_LastUpdatedBy,
                LastUpdatedByName = x.Item.C_LastUpdatedBy.HasValue ? users.GetValueOrDefault(x.Item.C_LastUpdatedBy.Value) : null,
                D_LastUpdatedOn = x.Item.D_LastUpdatedOn,
                ContentName = x.Content?.C_Name,
                ContentAlarmLevel = x.Content?.C_AlarmLevel,
                SpotCode = x.Spot.C_Code,
                SpotName = x.Spot.C_Name,
                SpotNumber = x.Spot.C_Number,
                SpotImage = x.Spot.C_ImageUrl,
                RecordImageList = images.Where(m => m.C_RecordItemCode == x.Item.C_ID).Select(m => new MtnRecordImage
                {
                    C_RecordImageId = m.C_ID.ToString(),
                    C_ImageURL = m.C_ImageUrl,
                    RecordImageStatus = m.C_Status
                }).ToList()
            }).ToList();
        }

        private static TispRecordItemAlarmDetailViewModel AlarmDetail(TispRecordItemRow x) => new TispRecordItemAlarmDetailViewModel
        {
            C_ID = x.Item.C_ID,
            C_RecordCode = x.Item.C_RecordCode,
            C_StoreCode = x.Spot.C_StoreCode,
            C_QRCode = x.Spot.C_QRCode,
            SecurityStatus = x.Item.C_Status,
            SpotName = x.Spot.C_Name,
            SpotNumber = x.Spot.C_Number
        };

        /// <summary>
        /// Rows come back oldest first, so each content's rows stay in time order when
        /// GetRecordItemsByRecordIdAsync groups them.
        /// </summary>
        private async Task<List<TispRecordItemRow>> RecordRowsAsync(Guid recordId) =>
            await Rows().Where(x => x.Item.C_RecordCode == recordId).OrderBy(x => x.Item.D_CreateOn).ToListAsync();

        /// <summary>
        /// 每项巡检内容的最新一行
        /// </summary>
        private static List<TispRecordItemRow> Latest(IEnumerable<TispRecordItemRow> rows) =>
            rows.GroupBy(x => x.Item.C_ContentCode).Select(g => g.OrderBy(x => x.Item.D_CreateOn).Last())
                .OrderBy(x => x.Content?.I_Sort).ThenBy(x => x.Item.D_CreateOn).ToList();

        /// <summary>
        /// Latest keeps, for each content code, the row with the greatest D_CreateOn. It sorts the
        /// kept rows by the content's I_Sort, with rows lacking content first, and then by time.
        /// For example, a content with a "0" row followed by a "2" row contributes only the "2"
        /// row.
        /// </summary>
        public async Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordsConditionAsync(Guid recordId) =>
            await ToDetailsAsync(Latest(await RecordRowsAsync(recordId)));

        public async Task<List<List<TispRecordItemDetailViewModel>>> GetRecordItemsByRecordIdAsync(Guid recordId)
        {
            var details = await ToDetailsAsync(await RecordRowsAsync(recordId));
            // GroupBy keeps groups in the order each content first appears and keeps each group's
            // rows in time order, so the outer list follows the first check of each content.
            return details.GroupBy(d => d.C_ContentCode).Select(g => g.ToList()).ToList();
        }

        public async Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordItemByIdAsync(Guid id)
        {
            // The item is read first to learn its record and content; an unknown id gives an empty
            // list. The result then holds every row of that record and content, the item itself
            // included.
            var item = await Table.AsNoTracking().FirstOrDefaultAsync(i => i.C_ID == id);
            if (item == null) return new List<TispRecordItemDetailViewModel>();
            var rows = await Rows().Where(x => x.Item.C_RecordCode == item.C_RecordCode && x.Item.C_ContentCode == item.C_ContentCode)
                .OrderBy(x => x.Item.D_CreateOn).ToListAsync();
            return await ToDetailsAsync(rows);
        }

        private IQueryable<TispRecordItemRow> AlarmRows(TispRecordAlarmSearchModel searchModel, Expression<Func<TispRecordItemRow, bool>> status)
        {
            var query = Rows().Where(status);
            // A search value that is missing or not a valid Guid skips that filter instead of
            // emptying the result. Filtering on UpdateUserId drops rows that have no updater.
            if (Guid.TryParse(searchModel.CreateUserId, out var createUserId)) query = query.Where(x => x.Item.C_CreateBy == createUserId);
            if (Guid.TryParse(searchModel.UpdateUserId, out var updateUserId)) query = query.Where(x => x.Item.C_LastUpdatedBy == updateUserId);
            if (searchModel.Start != default) query = query.Where(x => x.Item.D_CreateOn >= searchModel.Start);
            // End is inclusive here, unlike the half-open range in StoreRows.
            if (searchModel.End != default) query = query.Where(x => x.Item.D_CreateOn <= searchModel.End);
            if (Guid.TryParse(searchModel.SpotId, out var spotId)) query = query.Where(x => x.Record.C_SpotCode == spotId);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.Spot.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode)) query = query.Where(x => x.Spot.C_AreaCode == searchModel.C_AreaCode);
            return query;
        }

        private async Task<PageData<TispRecordItemDetailViewModel>> AlarmPageAsync(TispRecordAlarmSearchModel searchModel, Expression<Func<TispRecordItemRow, bool>> status)
        {
            var query = AlarmRows(searchModel, status);
            // Totals is counted before ordering and Page, so it covers every match.
            var page = new PageData<TispRecordItemDetailViewModel> { Totals = await query.CountAsync() };
            query = query.OrderByDescending(x => x.Item.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            // User names and images are fetched only for the rows of the current page.
            page.Rows = await ToDetailsAsync(await query.ToListAsync());
            return page;
        }

        public Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecordsAsync(TispRecordAlarmSearchModel searchModel) =>
            AlarmPageAsync(searchModel, OpenAlarm);

        public Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecordListAsync(TispRecordAlarmSearchModel searchModel) =>
            AlarmPageAsync(searchModel, x => x.Item.C_Status == "0");

        public Task<PageData<TispRecordItemDetailViewModel>> GetAlarmRecoveryRecordsAsync(TispRecordAlarmSearchModel searchModel) =>
            AlarmPageAsync(searchModel, x => x.Item.C_Status == "2" || x.Item.C_Status == "4");

        /// <summary>
        /// This uses the same filters as GetAlarmRecordsAsync, so the count agrees with that list's
        /// Totals.
        /// </summary>
        public Task<int> GetAlarmRecordsCountAsync(TispRecordAlarmSearchModel searchModel) =>
            AlarmRows(searchModel, OpenAlarm).CountAsync();

        public Task<int> GetAlarmRecoveryRecordsCountAsync(TispRecordAlarmSearchModel searchModel) =>
            AlarmRows(searchModel, x => x.Item.C_Status == "2" || x.Item.C_Status == "4").CountAsync();

        public async Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByQRCodeAsync(string qRCode, string storeCode)
        {
            // Open alarms at every spot with this QR code in this store, newest first.
            var rows = await Rows().Where(OpenAlarm).Where(x => x.Spot.C_QRCode == qRCode && x.Spot.C_StoreCode == storeCode)
                .OrderByDescending(x => x.Item.D_CreateOn).ToListAsync();
            return rows.Select(AlarmDetail).ToList();
        }

        public async Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetNewRecordByQRCodeAsync(string qRCode, string storeCode)
        {
            // Picks the id of the newest record with status "1" at a spot matching both the QR
            // code and the store. If nothing matches, an empty list is returned.
            var record = await (from r in DbContext.GetDbSet<TISP_Record>().AsNoTracking()
                                join s in DbContext.GetDbSet<TISP_Spot>() on r.C_SpotCode equals s.C_Code
                                where s.C_QRCode == qRCode && s.C_StoreCode == storeCode && r.C_Status == "1"
                                orderby r.D_CreateOn descending
                                select r.C_ID).FirstOrDefaultAsync();
            if (record == Guid.Empty) return new List<TispRecordItemAlarmDetailViewModel>();
            return Latest(await RecordRowsAsync(record)).Select(AlarmDetail).ToList();
        }

        public async Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByRecordItemIdAsync(Guid recordItemId)
        {
            // This yields at most the one item with this id, or none if its record or spot cannot
            // be joined.
            var rows = await Rows().Where(x => x.Item.C_ID == recordItemId).ToListAsync();
            return rows.Select(AlarmDetail).ToList();
        }

        /// <summary>
        /// Counts open alarms for this content across every record at the spot, with no time limit.
        /// </summary>
        public Task<int> GetContentAlarmCout(Guid contentId, Guid spotCode) =>
            Rows().Where(OpenAlarm).CountAsync(x => x.Item.C_ContentCode == contentId && x.Record.C_SpotCode == spotCode);

        public async Task<IEnumerable<FirePreventionWeekRecordViewModel>> GetFirePreventionWeekRecordAsync(DateTime start, DateTime end, string storeCode)
        {
            // Only "0" and "1" rows are loaded, so the handling rows "2", "3" and "4" never count
            // as inspections. Rows are grouped per spot and content.
            var rows = await StoreRows(storeCode, start, end).Where(x => x.Item.C_Status == "0" || x.Item.C_Status == "1").ToListAsync();
            return rows.GroupBy(x => new { x.Spot.C_Code, x.Item.C_ContentCode }).Select(g =>
            {
                // The newest row gives the last time and status. For example, rows "1", "0", "1"
                // in time order give InspectionTimes 3, AbnormalTimes 1 and LastStatus "1".
                var last = g.OrderBy(x => x.Item.D_CreateOn).Last();
                return new FirePreventionWeekRecordViewModel
                {
                    SpotName = last.Spot.C_Name,
                    SpotNumber = last.Spot.C_Number,
                    ContentName = last.Content?.C_Name,
                    InspectionTimes = g.Count(),
                    AbnormalTimes = g.Count(x => x.Item.C_Status == "0"),
                    LastInspectionTime = last.Item.D_CreateOn,
                    LastStatus = last.Item.C_Status
                };
            }).OrderBy(r => r.SpotNumber).ThenBy(r => r.ContentName).ToList();
        }

        public async Task<IEnumerable<FireFightingFacilitiesWeekRecordViewModel>> GetFireFightingFacilitiesAsync(DateTime start, DateTime end, string storeCode)
        {
            // Each device–spot link in the store gives one output row, ordered by device number.
            // The spot's code is compared as text with the link's spot code.
            var facilities = await (from ds in DbContext.GetDbSet<TDEV_DevSpot>().AsNoTracking()
                                    join d in DbContext.GetDbSet<TDEV_DevStore>() on ds.C_DevStoreCode equals d.C_ID
                                    join s in DbContext.GetDbSet<TISP_Spot>() on ds.C_SpotCode equals s.C_Code.ToString()
                                    where s.C_StoreCode == storeCode
                                    orderby d.C_NumberCode
                                    select new { d.C_Name, d.C_NumberCode, s.C_Code, SpotName = s.C_Name }).ToListAsync();
            // Only three columns of the period's rows are loaded. InspectionTimes counts distinct
            // records at the spot, while the abnormal and recovery figures count individual item
            // rows.
            var rows = await StoreRows(storeCode, start, end).Select(x => new { x.Record.C_SpotCode, x.Item.C_RecordCode, x.Item.C_Status }).ToListAsync();
            // Open alarms are not limited to the period; every alarm still open at the spot is
            // counted.
            var open = await Rows().Where(OpenAlarm).Where(x => x.Spot.C_StoreCode == storeCode).Select(x => x.Record.C_SpotCode).ToListAsync();
            return facilities.Select(f => new FireFightingFacilitiesWeekRecordViewModel
            {
                DevStoreName = f.C_Name,
                DevNumberCode = f.C_NumberCode,
                SpotName = f.SpotName,
                InspectionTimes = rows.Where(r => r.C_SpotCode == f.C_Code).Select(r => r.C_RecordCode).Distinct().Count(),
                AbnormalTimes = rows.Count(r => r.C_SpotCode == f.C_Code && r.C_Status == "0"),
                RecoveryTimes = rows.Count(r => r.C_SpotCode == f.C_Code && r.C_Status == "2"),
                OpenAlarmCount = open.Count(s => s == f.C_Code)
            }).ToList();
        }

        public async Task<IEnumerable<FireInspectionRecordViewModel>> GetFireInspectionRecordAsync(DateTime start, DateTime end, string storeCode)
        {
            // Uses the same end-of-day rule as StoreRows, because the record query here does not
            // go through StoreRows.
            var to = end.TimeOfDay == TimeSpan.Zero ? end.AddDays(1) : end;
            // Only spots whose C_Status is not "0" appear in the report.
            var spots = await DbContext.GetDbSet<TISP_Spot>().AsNoTracking().Where(s => s.C_StoreCode == storeCode && s.C_Status != "0")
                .OrderBy(s => s.C_Number).ToListAsync();
            var inspectors = await (from su in DbContext.GetDbSet<TISP_SpotUser>().AsNoTracking()
                                    join s in DbContext.GetDbSet<TISP_Spot>() on su.C_SpotCode equals s.C_Code
                                    join u in DbContext.GetDbSet<TSYS_User>() on su.C_UserCode equals u.C_UserID
                                    where s.C_StoreCode == storeCode
                                    select new { su.C_SpotCode, u.C_Name }).ToListAsync();
            var records = await (from r in DbContext.GetDbSet<TISP_Record>().AsNoTracking()
                                 join s in DbContext.GetDbSet<TISP_Spot>() on r.C_SpotCode equals s.C_Code
                                 where s.C_StoreCode == storeCode && r.D_CreateOn >= start && r.D_CreateOn < to
                                 select new { r.C_SpotCode, r.D_CreateOn }).ToListAsync();
            return spots.Select(s => new FireInspectionRecordViewModel
            {
                SpotName = s.C_Name,
                SpotNumber = s.C_Number,
                Inspectors = string.Join("、", inspectors.Where(i => i.C_SpotCode == s.C_Code).Select(i => i.C_Name)),
                PlanDays = (end.Date - start.Date).Days + 1,
                InspectedDays = records.Where(r => r.C_SpotCode == s.C_Code).Select(r => r.D_CreateOn.ToString("yyyy-MM-dd")).Distinct().OrderBy(d => d).ToList(),
                InspectionTimes = records.Count(r => r.C_SpotCode == s.C_Code)
            }).ToList();
        }

        public async Task<HiddenDangerRectificationAcceptanceFormViewModel> HiddenDangerRectificationAcceptanceForm(DateTime start, DateTime end, string storeCode)
        {
            // These are the "0" rows found in the period, oldest first.
            var found = await StoreRows(storeCode, start, end).Where(x => x.Item.C_Status == "0").OrderBy(x => x.Item.D_CreateOn).ToListAsync();
            var recordIds = found.Select(x => x.Item.C_RecordCode).Distinct().ToList();
            // Loads every item of those records with no period limit, so a rectification made
            // after the period is still found.
            var chains = await Table.AsNoTracking().Where(i => recordIds.Contains(i.C_RecordCode)).ToListAsync();
            // Both the finder and the rectifier are creators of rows in chains, so one name lookup
            // serves both.
            var users = await UserNamesAsync(chains.Select(i => i.C_CreateBy));
            // The store name is looked up only when storeCode parses as a Guid; otherwise it stays
            // null.
            var storeName = Guid.TryParse(storeCode, out var storeId)
                ? await DbContext.GetDbSet<TPNT_Store>().AsNoTracking().Where(s => s.C_ID == storeId).Select(s => s.C_Name).FirstOrDefaultAsync()
                : null;
            var items = found.Select(x =>
            {
                // The candidates include the found row itself, which has the same record, content
                // and time, so Last always has a row to return. For example, a "0" followed by "3"
                // and then "2" gives Status "2", with the "2" row's creator as RectifiedBy.
                var last = chains.Where(i => i.C_RecordCode == x.Item.C_RecordCode && i.C_ContentCode == x.Item.C_ContentCode && i.D_CreateOn >= x.Item.D_CreateOn)
                    .OrderBy(i => i.D_CreateOn).Last();
                // The item counts as rectified only when the newest row is "2" or "4"; otherwise
                // the three rectification fields stay null.
                var rectified = last.C_Status == "2" || last.C_Status == "4";
                return new HiddenDangerRectificationItem
                {
                    SpotName = x.Spot.C_Name,
                    SpotNumber = x.Spot.C_Number,
                    ContentName = x.Content?.C_Name,
                    Description = x.Item.C_Remark,
                    FoundBy = users.GetValueOrDefault(x.Item.C_CreateBy),
                    FoundOn = x.Item.D_CreateOn,
                    Status = last.C_Status,
                    RectifiedBy = rectified ? users.GetValueOrDefault(last.C_CreateBy) : null,
                    RectifiedOn = rectified ? last.D_CreateOn : null,
                    RectifyRemark = rectified ? last.C_Remark : null
                };
            }).ToList();
            return new HiddenDangerRectificationAcceptanceFormViewModel
            {
                StoreName = storeName,
                Start = start,
                End = end,
                Total = items.Count,
                Rectified = items.Count(i => i.RectifiedOn.HasValue),
                Unrectified = items.Count(i => !i.RectifiedOn.HasValue),
                Items = items
            };
        }

        public async Task<IEnumerable<InspectionWorkOrderModel>> GetInspectionWorkOrderAsync(DateTime start, DateTime end, string storeCode, string devCode)
        {
            // Same end-of-day rule as StoreRows.
            var to = end.TimeOfDay == TimeSpan.Zero ? end.AddDays(1) : end;
            // Kept as a query, not a list, so the counts in the projection become correlated
            // subqueries in the same SQL statement.
            var items = Table.AsNoTracking();
            var query = from r in DbContext.GetDbSet<TISP_Record>().AsNoTracking()
                        join s in DbContext.GetDbSet<TISP_Spot>() on r.C_SpotCode equals s.C_Code
                        join ds in DbContext.GetDbSet<TDEV_DevSpot>() on s.C_Code.ToString() equals ds.C_SpotCode into devSpots
                        from ds in devSpots.DefaultIfEmpty()
                        join d in DbContext.GetDbSet<TDEV_DevStore>() on ds.C_DevStoreCode equals d.C_ID into devStores
                        from d in devStores.DefaultIfEmpty()
                        join u in DbContext.GetDbSet<TSYS_User>() on r.C_CreateBy equals u.C_UserID into users
                        from u in users.DefaultIfEmpty()
                        where s.C_StoreCode == storeCode && r.D_CreateOn >= start && r.D_CreateOn < to
                        select new { r, s, d, u };
            // When devCode is given, only records whose spot is linked to that device remain;
            // records without a device are excluded.
            if (!string.IsNullOrEmpty(devCode)) query = query.Where(x => x.d.C_ID == devCode);
            return await query.OrderBy(x => x.r.D_CreateOn).Select(x => new InspectionWorkOrderModel
            {
                RecordId = x.r.C_ID,
                SpotName = x.s.C_Name,
                SpotNumber = x.s.C_Number,
                DevStoreName = x.d.C_Name,
                DevNumberCode = x.d.C_NumberCode,
                UserName = x.u.C_Name,
                D_CreateOn = x.r.D_CreateOn,
                C_Status = x.r.C_Status,
                ItemCount = items.Count(i => i.C_RecordCode == x.r.C_ID && (i.C_Status == "0" || i.C_Status == "1")),
                AbnormalCount = items.Count(i => i.C_RecordCode == x.r.C_ID && i.C_Status == "0")
            }).ToListAsync();
        }
    }
}
