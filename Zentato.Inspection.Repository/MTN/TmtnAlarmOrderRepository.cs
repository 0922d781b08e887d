/*
 * Reads alarm orders for list screens and per-store status dashboards. GetAlarmOrderList
 * left-joins each order to its message, the message's device, the device's store, and the
 * examining and creating users. It narrows the rows by whichever search fields are set and writes
 * the unpaged match count back into the search model. It then pages the rows newest first and
 * projects them into view models. Both statistics overloads go through the private Statistics
 * method; they differ only in whether a creation-date floor is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    /// <summary>
    /// Repository contract that adds alarm-order queries on top of the generic base operations for
    /// TMTN_AlarmOrder.
    /// </summary>
    public interface ITmtnAlarmOrderRepository : IRepositoryBase<TMTN_AlarmOrder>
    {
        /// <summary>
        /// 报警工单及其消息、设备、审核人与创建人，按创建时间倒序分页
        /// </summary>
        Task<IEnumerable<AlarmOrderViewModel>> GetAlarmOrderList(AlarmOrderSearchModel searchModel);

        /// <summary>
        /// 门店报警工单按状态计数
        /// </summary>
        Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode);

        /// <summary>
        /// 门店近几个月的报警工单按状态计数
        /// </summary>
        Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode, int months);
    }

    public class TmtnAlarmOrderRepository : RepositoryBase<TMTN_AlarmOrder>, ITmtnAlarmOrderRepository
    {
        public TmtnAlarmOrderRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// The left joins keep an order even when its message, device, store or user row is
        /// missing, and the matching view fields stay null. Store and user ids are converted with
        /// ToString inside the join so they can be compared with the string keys held on the device
        /// and the order.
        /// </summary>
        public async Task<IEnumerable<AlarmOrderViewModel>> GetAlarmOrderList(AlarmOrderSearchModel searchModel)
        {
            // The examiner join and the creator join both use this one user set.
            var users = DbContext.GetDbSet<TSYS_User>();
            var query = from o in Table.AsNoTracking()
                        join m in DbContext.GetDbSet<TSYS_Message>() on o.C_MessageCode equals m.C_ID into messages
                        from m in messages.DefaultIfEmpty()
                        join d in DbContext.GetDbSet<TDEV_DevStore>() on m.C_DevStoreCode equals d.C_ID into devStores
                        from d in devStores.DefaultIfEmpty()
                        join s in DbContext.GetDbSet<TPNT_Store>() on d.C_StoreCode equals s.C_ID.ToString() into stores
                        from s in stores.DefaultIfEmpty()
                        join eu in users on o.C_ExamineBy equals eu.C_UserID.ToString() into examiners
                        from eu in examiners.DefaultIfEmpty()
                        join cu in users on o.C_CreateBy equals cu.C_UserID.ToString() into creators
                        from cu in creators.DefaultIfEmpty()
                        select new { o, m, d, s, eu, cu };
            // With no status given, orders whose status is "0" are hidden. A given status replaces
            // that rule, so asking for "0" explicitly does return them.
            query = string.IsNullOrEmpty(searchModel.C_Status)
                ? query.Where(x => x.o.C_Status != "0")
                : query.Where(x => x.o.C_Status == searchModel.C_Status);
            // Each filter applies only when its field is non-empty, and all active filters combine
            // with AND.
            if (!string.IsNullOrEmpty(searchModel.C_ID)) query = query.Where(x => x.o.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_PushMsgResultCode)) query = query.Where(x => x.o.C_PushMsgResultCode == searchModel.C_PushMsgResultCode);
            if (!string.IsNullOrEmpty(searchModel.C_MessageCode)) query = query.Where(x => x.o.C_MessageCode == searchModel.C_MessageCode);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) query = query.Where(x => x.o.C_Name.Contains(searchModel.C_Name));
            // C_DevCode is matched against the message's device key, and the store filters read
            // the joined device and store rows. Once such a filter is set, an order with no
            // matching message, device or store is dropped.
            if (!string.IsNullOrEmpty(searchModel.C_DevCode)) query = query.Where(x => x.m.C_DevStoreCode == searchModel.C_DevCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.d.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreName)) query = query.Where(x => x.s.C_Name.Contains(searchModel.C_StoreName));
            // Both date bounds are inclusive.
            if (searchModel.BeginTime != null) query = query.Where(x => x.o.D_CreateOn >= searchModel.BeginTime);
            if (searchModel.EndTime != null) query = query.Where(x => x.o.D_CreateOn <= searchModel.EndTime);
            // The count is taken after filtering but before ordering and paging. TotalCount is
            // therefore the full number of matches, while the returned list holds at most one
            // page.
            searchModel.TotalCount = await query.CountAsync();
            // The ordering has to come before Page so that each page is a slice of the
            // newest-first sequence.
            query = query.OrderByDescending(x => x.o.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.Select(x => new AlarmOrderViewModel
            {
                C_ID = x.o.C_ID,
                C_Name = x.o.C_Name,
                C_PushMsgResultCode = x.o.C_PushMsgResultCode,
                C_MessageCode = x.o.C_MessageCode,
                C_MsgTypeCode = x.m.C_MsgTypeCode,
                C_DevStoreCode = x.m.C_DevStoreCode,
                C_DevName = x.d.C_Name,
                C_StoreCode = x.d.C_StoreCode,
                C_ExamineBy = x.o.C_ExamineBy,
                C_ExamineName = x.eu.C_Name,
                D_ExamineOn = x.o.D_ExamineOn,
                C_Remark = x.o.C_Remark,
                C_CreateBy = x.o.C_CreateBy,
                C_CreateName = x.cu.C_Name,
                D_CreateOn = x.o.D_CreateOn,
                C_LastUpdatedBy = x.o.C_LastUpdatedBy,
                D_LastUpdatedOn = x.o.D_LastUpdatedOn,
                C_Content = x.m.C_Content,
                C_Status = x.o.C_Status
            }).ToListAsync();
        }

        /// <summary>
        /// Counts every order of the store, whatever its age.
        /// </summary>
        public Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode)
        {
            return Statistics(storeCode, null);
        }

        /// <summary>
        /// The cut-off is today's midnight moved back by that many calendar months. For example,
        /// months = 3 keeps orders created from the start of the same day three months ago. With
        /// months = 0, only orders created since midnight today are counted.
        /// </summary>
        public Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode, int months)
        {
            return Statistics(storeCode, DateTime.Today.AddMonths(-months));
        }

        /// <summary>
        /// Inner joins tie each order to its message and that message's device, so only orders
        /// whose device belongs to storeCode are counted. Orders without a message or device never
        /// appear. A null since means no date floor.
        /// </summary>
        private async Task<RepairStatistics> Statistics(string storeCode, DateTime? since)
        {
            var query = from o in Table.AsNoTracking()
                        join m in DbContext.GetDbSet<TSYS_Message>() on o.C_MessageCode equals m.C_ID
                        join d in DbContext.GetDbSet<TDEV_DevStore>() on m.C_DevStoreCode equals d.C_ID
                        where d.C_StoreCode == storeCode
                        select o;
            if (since != null) query = query.Where(o => o.D_CreateOn >= since);
            // Only the status column is loaded, and the counting happens in memory. A status
            // outside "1" to "7", "0" included, is loaded but falls into no counter. For example,
            // statuses "1","3","3","9" give Approval 1 and RepairOn 2, and "9" is counted nowhere.
            var statuses = await query.Select(o => o.C_Status).ToListAsync();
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
