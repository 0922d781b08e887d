/*
 * Reads repair orders for listing and for store statistics. GetRecordsConditionAsync builds one
 * query that left-joins each order to its device, template, store, creator and updater. It narrows
 * the query by licence and search fields, writes the filtered total onto the search model, then
 * sorts and pages before projecting. The three statistics methods all start from
 * StoreRepairOrders, so they share its store scope and its exclusion of status "0". They differ
 * only in the columns they load and how they aggregate them.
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
    public interface ITmtnRepairOrderRepository : IRepositoryBase<TMTN_RepairOrder>
    {
        /// <summary>
        /// 维修工单及其设备、设备模板、门店、创建人与更新人；有许可证时只查该许可证门店的工单
        /// </summary>
        Task<IEnumerable<TmtnRepairOrderRecordDetailViewMode>> GetRecordsConditionAsync(TmtnRepairOrderRecordSearchModel searchModel, string licenseCode);

        /// <summary>
        /// 门店近30天每天的维修工单数（取消的为异常）
        /// </summary>
        Task<IEnumerable<Records30DaysStatisticsItem>> GetRecords30DaysStatisticsAsync(string storeCode);

        /// <summary>
        /// 门店近12个月（含本月，共13个月）每月的维修工单数
        /// </summary>
        Task<IEnumerable<Record12MonthStatisticsItem>> GetRecord12MonthStatisticsAsync(string storeCode);

        /// <summary>
        /// 门店维修工单按状态计数
        /// </summary>
        Task<RepairStatistics> GetRepairStatisticsAsync(string storeCode);
    }

    public class TmtnRepairOrderRepository : RepositoryBase<TMTN_RepairOrder>, ITmtnRepairOrderRepository
    {
        public TmtnRepairOrderRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// This is an inner join, so orders whose device store is missing drop out. Nothing runs
        /// until a caller extends the query and materializes it.
        /// </summary>
        private IQueryable<TMTN_RepairOrder> StoreRepairOrders(string storeCode) =>
            from o in Table.AsNoTracking()
            join d in DbContext.GetDbSet<TDEV_DevStore>() on o.C_DevStoreCode equals d.C_ID
            where d.C_StoreCode == storeCode && o.C_Status != "0"
            select o;

        public async Task<IEnumerable<TmtnRepairOrderRecordDetailViewMode>> GetRecordsConditionAsync(TmtnRepairOrderRecordSearchModel searchModel, string licenseCode)
        {
            var users = DbContext.GetDbSet<TSYS_User>();
            // Every join is a left join, so device, template, store and user columns may be null.
            // The store is matched by its ID as text, the creator directly, and the updater
            // through a nullable Guid.
            var query = from o in Table.AsNoTracking()
                        join d in DbContext.GetDbSet<TDEV_DevStore>() on o.C_DevStoreCode equals d.C_ID into devStores
                        from d in devStores.DefaultIfEmpty()
                        join t in DbContext.GetDbSet<TDEV_DeviceTemplate>() on d.C_DevTempCode equals t.C_ID into templates
                        from t in templates.DefaultIfEmpty()
                        join s in DbContext.GetDbSet<TPNT_Store>() on d.C_StoreCode equals s.C_ID.ToString() into stores
                        from s in stores.DefaultIfEmpty()
                        join cu in users on o.C_CreateBy equals cu.C_UserID into createUsers
                        from cu in createUsers.DefaultIfEmpty()
                        join lu in users on o.C_LastUpdatedBy equals (Guid?)lu.C_UserID into updateUsers
                        from lu in updateUsers.DefaultIfEmpty()
                        select new { o, d, t, s, cu, lu };
            // With a licence code given, rows with no matched store cannot equal it and are
            // excluded.
            if (!string.IsNullOrEmpty(licenseCode)) query = query.Where(x => x.s.C_LicenseCode == licenseCode);
            // No status means every status except "0"; a given status is matched exactly.
            query = string.IsNullOrEmpty(searchModel.C_Status)
                ? query.Where(x => x.o.C_Status != "0")
                : query.Where(x => x.o.C_Status == searchModel.C_Status);
            // Abnormal adds status "5" on top of the status filter, so Abnormal combined with
            // status "3" returns nothing.
            if (searchModel.Abnormal) query = query.Where(x => x.o.C_Status == "5");
            if (!string.IsNullOrEmpty(searchModel.C_UserID))
            {
                // Guid.Parse throws FormatException for text that is not a GUID, before any query
                // runs.
                var userId = Guid.Parse(searchModel.C_UserID);
                query = query.Where(x => x.o.C_CreateBy == userId);
            }
            if (!string.IsNullOrEmpty(searchModel.C_SpotID))
            {
                // The devices at the spot come from the device-spot links as a subquery and are
                // not loaded here.
                var devSpots = DbContext.GetDbSet<TDEV_DevSpot>().Where(ds => ds.C_SpotCode == searchModel.C_SpotID).Select(ds => ds.C_DevStoreCode);
                query = query.Where(x => devSpots.Contains(x.o.C_DevStoreCode));
            }
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode)) query = query.Where(x => x.s.C_AreaCode == searchModel.C_AreaCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.d.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode)) query = query.Where(x => x.o.C_DevStoreCode == searchModel.C_DevStoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_RepairOrderCode)) query = query.Where(x => x.o.C_ID == searchModel.C_RepairOrderCode);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) query = query.Where(x => x.o.C_Name.Contains(searchModel.C_Name));
            // Dates left at their default are treated as absent; bounds that are set are both
            // inclusive.
            if (searchModel.Start != default) query = query.Where(x => x.o.D_CreateOn >= searchModel.Start);
            if (searchModel.End != default) query = query.Where(x => x.o.D_CreateOn <= searchModel.End);
            // The count covers every filtered row before paging, so TotalCount can exceed the
            // returned list.
            searchModel.TotalCount = await query.CountAsync();
            // Newest first; sorting precedes Page so each page is cut from the sorted sequence.
            query = query.OrderByDescending(x => x.o.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            // Left-join partners that are missing yield null fields here rather than dropping the
            // order.
            return await query.Select(x => new TmtnRepairOrderRecordDetailViewMode
            {
                C_ID = x.o.C_ID,
                C_Name = x.o.C_Name,
                C_DevStoreCode = x.o.C_DevStoreCode,
                C_RepairContent = x.o.C_RepairContent,
                C_ExamineBy = x.o.C_ExamineBy,
                C_ExamineOn = x.o.C_ExamineOn,
                C_OpsTempCode = x.d.C_OpsTempCode,
                C_PlanTempCode = x.d.C_PlanTempCode,
                C_RepairTempCode = x.d.C_RepairTempCode,
                C_RunTempCode = x.d.C_RunTempCode,
                C_Url = x.o.C_Url,
                C_Remark = x.o.C_Remark,
                C_CreateBy = x.o.C_CreateBy,
                D_CreateOn = x.o.D_CreateOn,
                C_LastUpdatedBy = x.o.C_LastUpdatedBy,
                D_LastUpdatedOn = x.o.D_LastUpdatedOn,
                C_Status = x.o.C_Status,
                DevStoreImage = x.d.C_Url,
                DevName = x.d.C_Name,
                DevNumberCode = x.d.C_NumberCode,
                DevTempImage = x.t.C_ImagePath,
                CreateByName = x.cu.C_Name,
                LastUpdatedByName = x.lu.C_Name,
                C_Manufacturer = x.t.C_Manufacturer,
                C_Parameter = x.t.C_Parameter,
                C_Marker = x.t.C_Marker,
                StoreName = x.s.C_Name,
                DevCreateOn = x.d.D_CreateOn
            }).ToListAsync();
        }

        public async Task<IEnumerable<Records30DaysStatisticsItem>> GetRecords30DaysStatisticsAsync(string storeCode)
        {
            // Orders created on or after the start day supplied by Records30DaysStatisticsItem are
            // loaded. Each is passed to ByDay as its creation time plus a flag that is true for
            // status "5".
            var start = Records30DaysStatisticsItem.FirstDay;
            var rows = await StoreRepairOrders(storeCode).Where(o => o.D_CreateOn >= start)
                .Select(o => new { o.D_CreateOn, o.C_Status }).ToListAsync();
            return Records30DaysStatisticsItem.ByDay(rows.Select(r => (r.D_CreateOn, r.C_Status == "5")));
        }

        public async Task<IEnumerable<Record12MonthStatisticsItem>> GetRecord12MonthStatisticsAsync(string storeCode)
        {
            // Only creation times from FirstMonth onward are loaded; ByMonth does the bucketing.
            var first = Record12MonthStatisticsItem.FirstMonth;
            return Record12MonthStatisticsItem.ByMonth(await StoreRepairOrders(storeCode).Where(o => o.D_CreateOn >= first).Select(o => o.D_CreateOn).ToListAsync());
        }

        public async Task<RepairStatistics> GetRepairStatisticsAsync(string storeCode)
        {
            // One status string per order is loaded and counted in memory. Statuses "1" to "7"
            // each map to one field and any other value is counted in none, so ["1","5","5","9"]
            // gives Approval 1 and Cancel 2.
            var statuses = await StoreRepairOrders(storeCode).Select(o => o.C_Status).ToListAsync();
            return new RepairStatistics
            {
                Approval = statuses.Count(x => x == "1"),
                Confirm = statuses.Count(x => x == "2"),
                RepairOn = statuses.Count(x => x == "3"),
                Complete = statuses.Count(x => x == "4"),
                Cancel = statuses.Count(x => x == "5"),
                RepairRework = statuses.Count(x => x == "6"),
                RepairCompleted = statuses.Count(x => x == "7")
            };
        }
    }
}
