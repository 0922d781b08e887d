/*
 * Reads and updates system messages. GetList composes an AND-only predicate from the non-empty
 * search fields and can require a push result for a given recipient. It then left-joins the device
 * store and code detail tables for names and URLs, filters by store, orders newest first, writes
 * the total into the search model and returns one page. UpdateMsgStatus sets I_MsgStatus with a
 * direct bulk update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsysMessageRepository : IRepositoryBase<TSYS_Message>
    {
        Task<IEnumerable<TsysMessageViewModel>> GetList(TsysMessageSearchModel searchModel);
        /// <summary>
        /// The implementation updates the database directly without tracked entities and returns
        /// true when a row with that id exists; a null status clears the field.
        /// </summary>
        Task<bool> UpdateMsgStatus(string id, int? msgStatus);
    }

    public class TsysMessageRepository : RepositoryBase<TSYS_Message>, ITsysMessageRepository
    {
        public TsysMessageRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 按条件查询消息（设备名称、图片取自设备，类型名称取自编码库），按创建时间倒序分页
        /// </summary>
        public async Task<IEnumerable<TsysMessageViewModel>> GetList(TsysMessageSearchModel searchModel)
        {
            // Starting from true means that with no filters every row matches; each And narrows
            // the result.
            var predicate = PredicateBuilder.New<TSYS_Message>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(m => m.C_ID == searchModel.C_ID);
            // C_DevCode filters the device store column C_DevStoreCode.
            if (!string.IsNullOrEmpty(searchModel.C_DevCode)) predicate = predicate.And(m => m.C_DevStoreCode == searchModel.C_DevCode);
            if (!string.IsNullOrEmpty(searchModel.C_MsgTypeCode)) predicate = predicate.And(m => m.C_MsgTypeCode == searchModel.C_MsgTypeCode);
            // This can combine with C_MsgTypeCode, so a code outside the list yields no rows.
            if (searchModel.MsgTypeList != null && searchModel.MsgTypeList.Count > 0) predicate = predicate.And(m => searchModel.MsgTypeList.Contains(m.C_MsgTypeCode));
            // One search text matches content or subject as a substring.
            if (!string.IsNullOrEmpty(searchModel.C_Content)) predicate = predicate.And(m => m.C_Content.Contains(searchModel.C_Content) || m.C_Subject.Contains(searchModel.C_Content));
            if (searchModel.I_GenerationType != null) predicate = predicate.And(m => m.I_GenerationType == searchModel.I_GenerationType);
            // Once the status list is non-empty, rows with a null status are excluded.
            if (searchModel.MsgStatus != null && searchModel.MsgStatus.Count > 0) predicate = predicate.And(m => m.I_MsgStatus != null && searchModel.MsgStatus.Contains(m.I_MsgStatus.Value));
            if (!string.IsNullOrEmpty(searchModel.C_Status)) predicate = predicate.And(m => m.C_Status == searchModel.C_Status);
            // Both time bounds are inclusive on D_MsgCreateOn, while ordering uses D_CreateOn.
            if (searchModel.BeginTime != null) predicate = predicate.And(m => m.D_MsgCreateOn >= searchModel.BeginTime);
            if (searchModel.EndTime != null) predicate = predicate.And(m => m.D_MsgCreateOn <= searchModel.EndTime);
            if (!string.IsNullOrEmpty(searchModel.C_PushMsgToCode))
            {
                var results = DbContext.GetDbSet<TMTN_PushMsgResult>();
                // This becomes a correlated EXISTS: a message qualifies when any push result links
                // it to that recipient code, and several results still give one row.
                predicate = predicate.And(m => results.Any(r => r.C_MessageCode == m.C_ID && r.C_PushMsgToCode == searchModel.C_PushMsgToCode));
            }

            // The left joins keep messages whose device or type code has no match, leaving those
            // names and URLs null. If several code detail rows share a code, the message appears
            // once per match. Given a store code, messages without a device drop out, because the
            // store is read from the joined device.
            var query = from m in Table.AsNoTracking().Where(predicate)
                        join d in DbContext.GetDbSet<TDEV_DevStore>() on m.C_DevStoreCode equals d.C_ID into devs
                        from d in devs.DefaultIfEmpty()
                        join c in DbContext.GetDbSet<TBDM_CodeDetail>() on m.C_MsgTypeCode equals c.C_Code into codes
                        from c in codes.DefaultIfEmpty()
                        where string.IsNullOrEmpty(searchModel.C_StoreCode) || d.C_StoreCode == searchModel.C_StoreCode
                        orderby m.D_CreateOn descending
                        select new TsysMessageViewModel
                        {
                            C_ID = m.C_ID,
                            C_LicenseCode = m.C_LicenseCode,
                            C_Content = m.C_Content,
                            C_DevStoreCode = m.C_DevStoreCode,
                            C_DevName = d.C_Name,
                            C_MsgTypeCode = m.C_MsgTypeCode,
                            C_MsgTypeName = c.C_Name,
                            C_Subject = m.C_Subject,
                            D_MsgCreateOn = m.D_MsgCreateOn,
                            I_GenerationType = m.I_GenerationType,
                            C_GenerationCode = m.C_GenerationCode,
                            C_Url = d.C_Url,
                            C_StaticUrl = d.C_StaticUrl,
                            I_MsgStatus = m.I_MsgStatus,
                            C_Status = m.C_Status,
                            C_Remark = m.C_Remark,
                            C_CreateBy = m.C_CreateBy,
                            C_Creator = m.C_Creator,
                            D_CreateOn = m.D_CreateOn,
                            C_LastUpdatedBy = m.C_LastUpdatedBy,
                            C_Modifier = m.C_Modifier,
                            D_LastUpdatedOn = m.D_LastUpdatedOn,
                        };

            // The count covers the joined, store-filtered query before paging; e.g. 53 matches
            // with page size 10 still report 53.
            searchModel.TotalCount = await query.CountAsync();
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.ToListAsync();
        }

        /// <summary>
        /// 更新消息的阅读/处理状态
        /// </summary>
        public async Task<bool> UpdateMsgStatus(string id, int? msgStatus)
            => await Table.Where(m => m.C_ID == id)
                .ExecuteUpdateAsync(s => s.SetProperty(m => m.I_MsgStatus, msgStatus)) > 0;
    }
}
