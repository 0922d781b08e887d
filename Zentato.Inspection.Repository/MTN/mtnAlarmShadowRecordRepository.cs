/*
 * Lists alarm video records for a search model. Each record is left-joined to its camera by camera
 * code and to a code-detail row by its camera service type. The optional search fields narrow the
 * query, and the filtered total is written back to the search model. The rows are then sorted by
 * ID, paged and projected.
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
    public interface ImtnAlarmShadowRecordRepository : IRepositoryBase<TMTN_AlarmShadowRecord>
    {
        /// <summary>
        /// 报警录像记录及其摄像头名称、摄像服务类型名称与值，分页
        /// </summary>
        Task<IEnumerable<AlarmShadowRecordModel>> GetList(AlarmShadowRecordSearch searchModel);
    }

    public class mtnAlarmShadowRecordRepository : RepositoryBase<TMTN_AlarmShadowRecord>, ImtnAlarmShadowRecordRepository
    {
        public mtnAlarmShadowRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<AlarmShadowRecordModel>> GetList(AlarmShadowRecordSearch searchModel)
        {
            // Left joins keep records whose camera or type is missing, with null names and value.
            // The type is matched on code alone, so each code-detail row sharing that code yields
            // its own output row.
            var query = from r in Table.AsNoTracking()
                        join c in DbContext.GetDbSet<TVMC_Camera>() on r.C_CameraCode equals c.C_ID into cameras
                        from c in cameras.DefaultIfEmpty()
                        join t in DbContext.GetDbSet<TBDM_CodeDetail>() on r.C_CameraServiceType equals t.C_Code into types
                        from t in types.DefaultIfEmpty()
                        select new { r, c, t };
            if (!string.IsNullOrEmpty(searchModel.C_ID)) query = query.Where(x => x.r.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_PushMsgResultCode)) query = query.Where(x => x.r.C_PushMsgResultCode == searchModel.C_PushMsgResultCode);
            // The search field C_DevCode filters on the record's device-store code.
            if (!string.IsNullOrEmpty(searchModel.C_DevCode)) query = query.Where(x => x.r.C_DevStoreCode == searchModel.C_DevCode);
            if (!string.IsNullOrEmpty(searchModel.C_Type)) query = query.Where(x => x.r.C_Type == searchModel.C_Type);
            if (!string.IsNullOrEmpty(searchModel.C_CameraServiceType)) query = query.Where(x => x.r.C_CameraServiceType == searchModel.C_CameraServiceType);
            // The count is taken after filtering but before paging, so TotalCount is the full
            // match count.
            searchModel.TotalCount = await query.CountAsync();
            // Sorting by ID gives Page a fixed order to cut from.
            query = query.OrderBy(x => x.r.C_ID);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.Select(x => new AlarmShadowRecordModel
            {
                C_ID = x.r.C_ID,
                C_PushMsgResultCode = x.r.C_PushMsgResultCode,
                C_RecordUrl = x.r.C_RecordUrl,
                C_Type = x.r.C_Type,
                C_CameraServiceType = x.r.C_CameraServiceType,
                C_CameraServiceTypeName = x.t.C_Name,
                C_DevStoreCode = x.r.C_DevStoreCode,
                C_CameraCode = x.r.C_CameraCode,
                C_CameraName = x.c.C_Name,
                C_Value = x.t.C_Value
            }).ToListAsync();
        }
    }
}
