/*
 * Lists handheld terminals with their organization name and number of role bindings, applying
 * optional filters and paging in the database. GetConditionAsync composes the filters onto one
 * IQueryable and records the total. It then orders, pages and projects, computing the organization
 * name and binding count as correlated subqueries within the same statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface Idev_HandRepository : IRepositoryBase<TDEV_Hand>
    {
        /// <summary>
        /// 按条件查询手持终端（含组织名称与绑定角色数）
        /// </summary>
        Task<IEnumerable<devHandViewModel>> GetConditionAsync(TdevHandSearchModel searchModel);
    }

    public class dev_HandRepository : RepositoryBase<TDEV_Hand>, Idev_HandRepository
    {
        public dev_HandRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<devHandViewModel>> GetConditionAsync(TdevHandSearchModel searchModel)
        {
            var query = Table.AsNoTracking();
            // The id filter is skipped while C_ID is left at Guid.Empty.
            if (searchModel.C_ID != Guid.Empty)
                query = query.Where(x => x.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                query = query.Where(x => x.C_Name.Contains(searchModel.C_Name));
            // An organization code that is not a valid GUID is ignored rather than treated as
            // matching nothing.
            if (Guid.TryParse(searchModel.C_OrgCode, out var orgCode))
                query = query.Where(x => x.C_OrgCode == orgCode);
            // Keeps terminals whose organization is linked to the given store through the
            // store-organization table, translated as an EXISTS subquery.
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
                query = query.Where(x => DbContext.GetDbSet<TPNT_StoreOrg>().Any(s => s.C_StoreCode == searchModel.C_StoreCode && s.C_OrgCode == x.C_OrgCode));
            // Without a status filter, terminals with status "0" are hidden; an explicit status,
            // "0" included, is matched exactly.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
                query = query.Where(x => x.C_Status == searchModel.C_Status);
            else
                query = query.Where(x => x.C_Status != "0");
            // Counted before paging, so TotalCount covers every matching terminal.
            searchModel.TotalCount = await query.CountAsync();
            // Lowest I_Sort first, newest first among equal sort values.
            query = query.OrderBy(x => x.I_Sort).ThenByDescending(x => x.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);

            // Ids are returned as strings; C_OrgName is the name of the first organization with
            // the terminal's code, or null if there is none, and bindCut counts the TSYS_RoleHand
            // rows that reference this terminal.
            return await query
                .Select(x => new devHandViewModel
                {
                    C_ID = x.C_ID.ToString(),
                    C_Name = x.C_Name,
                    C_HandNo = x.C_HandNo,
                    C_QRCode = x.C_QRCode,
                    C_MachineCode = x.C_MachineCode,
                    D_ProdDate = x.D_ProdDate,
                    C_OrgCode = x.C_OrgCode,
                    C_OrgName = DbContext.GetDbSet<TSYS_Org>().Where(o => o.C_Code == x.C_OrgCode).Select(o => o.C_Name).FirstOrDefault(),
                    C_Marker = x.C_Marker,
                    C_ProdArea = x.C_ProdArea,
                    C_Manufacturer = x.C_Manufacturer,
                    C_ImagePath = x.C_ImagePath,
                    C_IconPath = x.C_IconPath,
                    C_ThreeDPath = x.C_ThreeDPath,
                    C_Parameter = x.C_Parameter,
                    C_Contacts = x.C_Contacts,
                    C_ContactPhone = x.C_ContactPhone,
                    C_OfficialWebsiteUrl = x.C_OfficialWebsiteUrl,
                    I_ValiDays = x.I_ValiDays,
                    I_Sort = x.I_Sort,
                    C_Remark = x.C_Remark,
                    C_CreateBy = x.C_CreateBy.ToString(),
                    D_CreateOn = x.D_CreateOn,
                    C_LastUpdatedBy = x.C_LastUpdatedBy.ToString(),
                    D_LastUpdatedOn = x.D_LastUpdatedOn,
                    bindCut = DbContext.GetDbSet<TSYS_RoleHand>().LongCount(r => r.C_HandCode == x.C_ID),
                    C_Status = x.C_Status
                }).ToListAsync();
        }
    }
}
