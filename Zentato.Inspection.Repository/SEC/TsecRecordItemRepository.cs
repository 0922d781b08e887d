/*
 * Reads security check items (TISP_SecurityItem) in two shapes. The first is the items under one
 * inspection record item, each with its images. The second is a filtered, counted and paged list
 * joined to record item, record, spot, content and users. The first shape runs two queries and
 * matches images in memory. The second builds one query, applies each filter only when its value
 * is given, writes the total into the search model, then orders, pages and projects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public interface ITsecRecordItemRepository : IRepositoryBase<TISP_SecurityItem>
    {
        /// <summary>
        /// 巡检检查项（上级）下的安检记录项及其图片
        /// </summary>
        Task<IEnumerable<TsecRecordItemWithImagesViewModel>> GetSecurityRecordItemByIdAsync(Guid recordId);

        /// <summary>
        /// 安检记录项及其巡检检查项、巡检内容、巡检点与人员；分页时回填 TotalCount
        /// </summary>
        Task<IEnumerable<TsecRecordItemDetailViewModel>> GetSecurityRecordItemsAsync(TsecRecordItemsSearchModel searchModel);
    }

    public class TsecRecordItemRepository : RepositoryBase<TISP_SecurityItem>, ITsecRecordItemRepository
    {
        public TsecRecordItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<TsecRecordItemWithImagesViewModel>> GetSecurityRecordItemByIdAsync(Guid recordId)
        {
            // Items under the given record item, oldest first.
            var items = await Table.AsNoTracking().Where(i => i.C_RecordItemCode == recordId).OrderBy(i => i.D_CreateOn).ToListAsync();
            var ids = items.Select(i => i.C_ID).ToList();
            // Fetches the images for all items in one query, keyed by the item's C_ID, instead of
            // one query per item.
            var images = await DbContext.GetDbSet<TISP_SecurityImage>().AsNoTracking().Where(m => ids.Contains(m.C_SecurityRecordCode)).ToListAsync();
            // A null last-updater becomes Guid.Empty and a null update time becomes default
            // DateTime. Items with no images get an empty list.
            return items.Select(i => new TsecRecordItemWithImagesViewModel
            {
                C_SecurityContent = i.C_SecurityContent,
                C_Remark = i.C_Remark,
                C_CreateBy = i.C_CreateBy,
                D_CreateOn = i.D_CreateOn,
                C_LastUpdatedBy = i.C_LastUpdatedBy ?? Guid.Empty,
                D_LastUpdatedOn = i.D_LastUpdatedOn ?? default,
                C_Status = i.C_Status,
                RecordImageList = images.Where(m => m.C_SecurityRecordCode == i.C_ID).Select(m => new MtnRecordImage
                {
                    C_RecordImageId = m.C_ID.ToString(),
                    C_ImageURL = m.C_ImageUrl,
                    RecordImageStatus = m.C_Status
                }).ToList()
            }).ToList();
        }

        public async Task<IEnumerable<TsecRecordItemDetailViewModel>> GetSecurityRecordItemsAsync(TsecRecordItemsSearchModel searchModel)
        {
            // Inner joins to record item, record and spot drop a security item whose chain is
            // incomplete. Content and both users are left-joined, so their names can be null. su
            // is the security item's creator and iu is the inspection item's creator.
            var query = from si in Table.AsNoTracking()
                        join ri in DbContext.GetDbSet<TISP_RecordItem>() on si.C_RecordItemCode equals ri.C_ID
                        join r in DbContext.GetDbSet<TISP_Record>() on ri.C_RecordCode equals r.C_ID
                        join s in DbContext.GetDbSet<TISP_Spot>() on r.C_SpotCode equals s.C_Code
                        join c in DbContext.GetDbSet<TISP_Content>() on ri.C_ContentCode equals c.C_ID into contents
                        from c in contents.DefaultIfEmpty()
                        join su in DbContext.GetDbSet<TSYS_User>() on si.C_CreateBy equals su.C_UserID into secUsers
                        from su in secUsers.DefaultIfEmpty()
                        join iu in DbContext.GetDbSet<TSYS_User>() on ri.C_CreateBy equals iu.C_UserID into ispUsers
                        from iu in ispUsers.DefaultIfEmpty()
                        select new { si, ri, s, c, su, iu };
            // A missing or unparsable id skips the filter instead of failing.
            if (Guid.TryParse(searchModel.IspUserId, out var ispUserId)) query = query.Where(x => x.ri.C_CreateBy == ispUserId);
            if (Guid.TryParse(searchModel.SecUserId, out var secUserId)) query = query.Where(x => x.si.C_CreateBy == secUserId);
            // A default DateTime means no bound. Both bounds are inclusive.
            if (searchModel.Start != default) query = query.Where(x => x.si.D_CreateOn >= searchModel.Start);
            if (searchModel.End != default) query = query.Where(x => x.si.D_CreateOn <= searchModel.End);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) query = query.Where(x => x.s.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_AreaCode)) query = query.Where(x => x.s.C_AreaCode == searchModel.C_AreaCode);
            // Counted before paging, so TotalCount holds all matches, and it is set on the
            // caller's search model whether or not paging is on.
            searchModel.TotalCount = await query.CountAsync();
            // Ordering comes before Page so each page follows newest-first order.
            query = query.OrderByDescending(x => x.si.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.Select(x => new TsecRecordItemDetailViewModel
            {
                RecordId = x.ri.C_RecordCode,
                SecurityCreateByName = x.su.C_Name,
                C_ID = x.si.C_ID,
                C_RecordItemCode = x.si.C_RecordItemCode,
                C_SecurityContent = x.si.C_SecurityContent,
                C_Remark = x.si.C_Remark,
                C_Status = x.si.C_Status,
                C_CreateBy = x.si.C_CreateBy,
                D_CreateOn = x.si.D_CreateOn,
                C_LastUpdatedBy = x.si.C_LastUpdatedBy ?? Guid.Empty,
                D_LastUpdatedOn = x.si.D_LastUpdatedOn,
                InspectionContent = x.ri.C_InspectionContent,
                InspectionRemark = x.ri.C_Remark,
                InspectionStatus = x.ri.C_Status,
                InspectionTime = x.ri.D_CreateOn,
                InspectionUserName = x.iu.C_Name,
                ContentAlarmLevel = x.c.C_AlarmLevel,
                ContentName = x.c.C_Name,
                SpotName = x.s.C_Name,
                SpotNumber = x.s.C_Number,
                SpotImage = x.s.C_ImageUrl
            }).ToListAsync();
        }
    }
}
