/*
 * Queries and updates the push results of alarm messages. The private Query builds one filtered,
 * newest-first projection that left-joins each result to its message, its device and its
 * message-type code name, and counts its alarm shadow records into IsVideo. GetConditionAsync
 * returns that projection whole and unpaged. GetPushMsgResultContentAsync runs the same query
 * without the content filter, so it can count all matches and then, in memory, the subset with
 * matching content. UpdateStatus loads tracked rows and saves a status change for every result of
 * one message.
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
    public interface ITmtnPushMsgResultRepository : IRepositoryBase<TMTN_PushMsgResult>
    {
        /// <summary>
        /// 按条件查询推送结果（类型名称取自编码库，产生方式与消息状态取自消息，IsVideo 为报警录像数），按创建时间倒序
        /// </summary>
        Task<IEnumerable<TMTN_PushMsgResultModel>> GetConditionAsync(TmtnPushMsgResultSearchModel searchModel);

        /// <summary>
        /// 预警消息统计：首条与最近一条的时间，设备（站点）今日与总条数，同内容（测点）今日与总条数
        /// </summary>
        Task<DevAlarmCount> GetPushMsgResultContentAsync(TmtnPushMsgResultSearchModel searchModel);

        /// <summary>
        /// 批量修改一条消息全部推送结果的确认状态
        /// </summary>
        Task<bool> UpdateStatus(string msgCode, string status, string userId);
    }

    public class TmtnPushMsgResultRepository : RepositoryBase<TMTN_PushMsgResult>, ITmtnPushMsgResultRepository
    {
        public TmtnPushMsgResultRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Passing byContent as false leaves out the C_Content filter so the caller can apply it
        /// itself. Every other search field narrows the query only when set, and the date bounds
        /// are inclusive.
        /// </summary>
        private IQueryable<TMTN_PushMsgResultModel> Query(TmtnPushMsgResultSearchModel searchModel, bool byContent = true)
        {
            var query = from r in Table.AsNoTracking()
                        join m in DbContext.GetDbSet<TSYS_Message>() on r.C_MessageCode equals m.C_ID into messages
                        from m in messages.DefaultIfEmpty()
                        join d in DbContext.GetDbSet<TDEV_DevStore>() on r.C_DevStoreCode equals d.C_ID into devStores
                        from d in devStores.DefaultIfEmpty()
                        join c in DbContext.GetDbSet<TBDM_CodeDetail>() on r.C_MsgTypeCode equals c.C_Code into codes
                        from c in codes.DefaultIfEmpty()
                        select new { r, m, d, c };
            if (!string.IsNullOrEmpty(searchModel.C_ID)) query = query.Where(x => x.r.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_PushMsgToCode)) query = query.Where(x => x.r.C_PushMsgToCode == searchModel.C_PushMsgToCode);
            if (!string.IsNullOrEmpty(searchModel.C_MsgTypeCode)) query = query.Where(x => x.r.C_MsgTypeCode == searchModel.C_MsgTypeCode);
            // MsgTypeList becomes a list-membership filter only when it has entries. It combines
            // with C_MsgTypeCode, so when both are set, the single code must also be in the list.
            if (searchModel.MsgTypeList != null && searchModel.MsgTypeList.Count > 0) query = query.Where(x => searchModel.MsgTypeList.Contains(x.r.C_MsgTypeCode));
            if (byContent && !string.IsNullOrEmpty(searchModel.C_Content)) query = query.Where(x => x.r.C_Content.Contains(searchModel.C_Content));
            if (!string.IsNullOrEmpty(searchModel.C_Status)) query = query.Where(x => x.r.C_Status == searchModel.C_Status);
            // C_StoreCode reads the left-joined device, so once it is set, results without a
            // device drop out.
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.d.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode)) query = query.Where(x => x.r.C_DevStoreCode == searchModel.C_DevStoreCode);
            if (searchModel.D_Start != null) query = query.Where(x => x.r.D_CreateOn >= searchModel.D_Start);
            if (searchModel.D_End != null) query = query.Where(x => x.r.D_CreateOn <= searchModel.D_End);
            // Generation type and message status read the left-joined message, so results without
            // a message fail these filters. A message with a null I_MsgStatus is excluded
            // explicitly before the list check.
            if (searchModel.I_GenerationType != null) query = query.Where(x => x.m.I_GenerationType == searchModel.I_GenerationType);
            if (searchModel.MsgStatus != null && searchModel.MsgStatus.Count > 0) query = query.Where(x => x.m.I_MsgStatus != null && searchModel.MsgStatus.Contains(x.m.I_MsgStatus.Value));
            // The shadow-record set is used inside the projection, where the count per result is
            // evaluated as part of the same query.
            var videos = DbContext.GetDbSet<TMTN_AlarmShadowRecord>();
            return query.OrderByDescending(x => x.r.D_CreateOn).Select(x => new TMTN_PushMsgResultModel
            {
                C_ID = x.r.C_ID,
                C_Content = x.r.C_Content,
                C_PushMsgToCode = x.r.C_PushMsgToCode,
                C_MessageCode = x.r.C_MessageCode,
                C_PushTypeCode = x.r.C_PushTypeCode,
                C_URL = x.r.C_URL,
                C_DevStoreCode = x.r.C_DevStoreCode,
                C_MsgTypeCode = x.r.C_MsgTypeCode,
                C_MsgTypeName = x.c.C_Name,
                C_Subject = x.r.C_Subject,
                C_CreateBy = x.r.C_CreateBy,
                D_CreateOn = x.r.D_CreateOn,
                C_LastUpdatedBy = x.r.C_LastUpdatedBy,
                D_LastUpdatedOn = x.r.D_LastUpdatedOn,
                C_Status = x.r.C_Status,
                IsVideo = videos.LongCount(v => v.C_PushMsgResultCode == x.r.C_ID),
                I_GenerationType = x.m.I_GenerationType,
                I_MsgStatus = x.m.I_MsgStatus
            });
        }

        public async Task<IEnumerable<TMTN_PushMsgResultModel>> GetConditionAsync(TmtnPushMsgResultSearchModel searchModel)
        {
            return await Query(searchModel).ToListAsync();
        }

        /// <summary>
        /// The content filter is skipped in SQL, so rows holds every match of the other fields.
        /// spotRows then narrows it in memory by substring, excluding null content. For example, 10
        /// matches with 4 containing the text, 2 of them created today, give TotalTime "10",
        /// TotalSpotTime "4" and nowSpotTime "2".
        /// </summary>
        public async Task<DevAlarmCount> GetPushMsgResultContentAsync(TmtnPushMsgResultSearchModel searchModel)
        {
            var content = searchModel.C_Content;
            var rows = await Query(searchModel, false).Select(r => new { r.C_Content, r.D_CreateOn }).ToListAsync();
            var spotRows = string.IsNullOrEmpty(content) ? rows : rows.Where(r => r.C_Content != null && r.C_Content.Contains(content)).ToList();
            // Today is local midnight, so the today counts cover records created from then on. The
            // Count guard below avoids Min and Max on an empty list, which would throw, and leaves
            // both dates null.
            var today = DateTime.Today;
            return new DevAlarmCount
            {
                FiratOnDate = rows.Count > 0 ? rows.Min(r => r.D_CreateOn).ToString("yyyy-MM-dd HH:mm:ss") : null,
                LastOffDate = rows.Count > 0 ? rows.Max(r => r.D_CreateOn).ToString("yyyy-MM-dd HH:mm:ss") : null,
                nowTime = rows.Count(r => r.D_CreateOn >= today).ToString(),
                TotalTime = rows.Count.ToString(),
                nowSpotTime = spotRows.Count(r => r.D_CreateOn >= today).ToString(),
                TotalSpotTime = spotRows.Count.ToString()
            };
        }

        /// <summary>
        /// Reads Table without AsNoTracking so that SaveChangesAsync picks up the edits below.
        /// </summary>
        public async Task<bool> UpdateStatus(string msgCode, string status, string userId)
        {
            var rows = await Table.Where(r => r.C_MessageCode == msgCode).ToListAsync();
            foreach (var row in rows)
            {
                row.C_Status = status;
                // A userId that is not a valid Guid, null included, clears C_LastUpdatedBy instead
                // of failing.
                row.C_LastUpdatedBy = Guid.TryParse(userId, out var user) ? user : null;
                row.D_LastUpdatedOn = DateTime.Now;
            }
            // Returns false when the message has no results or when the save writes nothing.
            // Because of short-circuit evaluation, SaveChangesAsync runs only when rows were
            // found.
            return rows.Count > 0 && await DbContext.SaveChangesAsync() > 0;
        }
    }
}
