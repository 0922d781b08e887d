/*
 * Lists the handling records of alarm orders with the order name and the name of the user who
 * created each record. Each record is inner-joined to its alarm order, then left-joined through
 * the order's message to the device and the device's store, and separately to the user. The
 * optional filters act on these joined rows; the total is then counted, and the rows are sorted
 * oldest first, paged and projected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.MTN.Interface
{
    public interface ITmtnAlarmOrderRecordRepository : IRepositoryBase<TMTN_AlarmHandleRecord>
    {
        /// <summary>
        /// 报警工单的处理记录及其工单名称、创建人，可按设备、门店过滤，按处理时间先后分页
        /// </summary>
        Task<IEnumerable<AlarmOrderRecordViewModel>> GetAlarmOrderRecordList(AlarmOrderSearchModel searchModel);
    }

    public class TmtnAlarmOrderRecordRepository : RepositoryBase<TMTN_AlarmHandleRecord>, ITmtnAlarmOrderRecordRepository
    {
        public TmtnAlarmOrderRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<AlarmOrderRecordViewModel>> GetAlarmOrderRecordList(AlarmOrderSearchModel searchModel)
        {
            // The inner join drops records whose alarm order is missing. The message, device,
            // store and user joins are left joins, so their fields can be null, and the store and
            // user keys are compared with the text form of their ids.
            var query = from r in Table.AsNoTracking()
                        join o in DbContext.GetDbSet<TMTN_AlarmOrder>() on r.C_AlarmOrderCode equals o.C_ID
                        join m in DbContext.GetDbSet<TSYS_Message>() on o.C_MessageCode equals m.C_ID into messages
                        from m in messages.DefaultIfEmpty()
                        join d in DbContext.GetDbSet<TDEV_DevStore>() on m.C_DevStoreCode equals d.C_ID into devStores
                        from d in devStores.DefaultIfEmpty()
                        join s in DbContext.GetDbSet<TPNT_Store>() on d.C_StoreCode equals s.C_ID.ToString() into stores
                        from s in stores.DefaultIfEmpty()
                        join u in DbContext.GetDbSet<TSYS_User>() on r.C_CreateBy equals u.C_UserID.ToString() into users
                        from u in users.DefaultIfEmpty()
                        select new { r, o, m, d, s, u };
            // C_ID and C_MessageCode filter on the alarm order, not the record. C_DevCode matches
            // the message's device code and C_StoreCode the device's store code.
            if (!string.IsNullOrEmpty(searchModel.C_ID)) query = query.Where(x => x.o.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_MessageCode)) query = query.Where(x => x.o.C_MessageCode == searchModel.C_MessageCode);
            if (!string.IsNullOrEmpty(searchModel.C_PushMsgResultCode)) query = query.Where(x => x.o.C_PushMsgResultCode == searchModel.C_PushMsgResultCode);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) query = query.Where(x => x.o.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_DevCode)) query = query.Where(x => x.m.C_DevStoreCode == searchModel.C_DevCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.d.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreName)) query = query.Where(x => x.s.C_Name.Contains(searchModel.C_StoreName));
            // Status applies to the record itself. With no status given, records of every status,
            // "0" included, are returned, unlike the LGS lists. Both time bounds are inclusive on
            // the record's creation time.
            if (!string.IsNullOrEmpty(searchModel.C_Status)) query = query.Where(x => x.r.C_Status == searchModel.C_Status);
            if (searchModel.BeginTime != null) query = query.Where(x => x.r.D_CreateOn >= searchModel.BeginTime);
            if (searchModel.EndTime != null) query = query.Where(x => x.r.D_CreateOn <= searchModel.EndTime);
            // Counted before ordering and paging so that TotalCount covers every filtered row.
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderBy(x => x.r.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.Select(x => new AlarmOrderRecordViewModel
            {
                C_ID = x.r.C_ID,
                C_AlarmOrderCode = x.r.C_AlarmOrderCode,
                C_AlarmOrderName = x.o.C_Name,
                C_Record = x.r.C_Record,
                C_Remark = x.r.C_Remark,
                C_Status = x.r.C_Status,
                C_CreateBy = x.r.C_CreateBy,
                C_CreateName = x.u.C_Name,
                D_CreateOn = x.r.D_CreateOn
            }).ToListAsync();
        }
    }
}
