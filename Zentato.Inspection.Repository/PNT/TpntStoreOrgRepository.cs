/*
 * Manages store-organisation links, each tying a store code to an organisation Guid with a link
 * type. It deletes one link pair and saves, lists an organisation's stores with paging and the
 * link type attached, lists all enabled stores, and lists the organisations linked to a store.
 * Store rows are shaped by TpntStoreRepository.ToViewModels, so both repositories return the same
 * view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public interface ITpntStoreOrgRepository : IRepositoryBase<TPNT_StoreOrg>
    {
        Task<bool> DeleteByOrgStoreCodeAsync(Guid orgCode, string storeCode);
        Task<IEnumerable<TpntStoreViewModel>> GetStoresByOrgCodeAsync(TpntStoreSearchModel searchModel);
        Task<IEnumerable<TpntStoreViewModel>> GetAllStoresAsync();
        Task<IEnumerable<TsysOrganizeViewModel>> GetOrgsByStoreCodeAsync(string storeCode);
    }

    public class TpntStoreOrgRepository : RepositoryBase<TPNT_StoreOrg>, ITpntStoreOrgRepository
    {
        public TpntStoreOrgRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 主键为（门店编码, 组织编码）：按门店编码取第一条关系
        /// </summary>
        public new async Task<TPNT_StoreOrg> GetByIdAsync(object id)
        {
            // Calls through a RepositoryBase reference still reach the base method, because this
            // one hides it rather than overriding it. The organisation part of the key is ignored,
            // so with several organisations the earliest-created link is returned, and it is
            // tracked.
            var storeCode = id?.ToString();
            return await Table.Where(t => t.C_StoreCode == storeCode).OrderBy(t => t.D_CreateOn).FirstOrDefaultAsync();
        }

        public async Task<bool> DeleteByOrgStoreCodeAsync(Guid orgCode, string storeCode)
        {
            // The matching links are loaded and marked removed, then SaveAsync commits them and
            // its result is returned.
            Table.RemoveRange(await Table.Where(t => t.C_OrgCode == orgCode && t.C_StoreCode == storeCode).ToListAsync());
            return await SaveAsync();
        }

        /// <summary>
        /// 组织下的门店（默认只取启用的），可按名称、状态过滤，分页
        /// </summary>
        public async Task<IEnumerable<TpntStoreViewModel>> GetStoresByOrgCodeAsync(TpntStoreSearchModel searchModel)
        {
            // Status defaults to "1", so only enabled stores appear unless another status is asked
            // for.
            var status = string.IsNullOrEmpty(searchModel.C_Status) ? "1" : searchModel.C_Status;
            // links stays a query: it is used as an EXISTS subquery for store matching and is
            // later loaded in full for the type lookup.
            var links = Table.Where(so => so.C_OrgCode == searchModel.orgCode);
            var query = TpntStoreRepository.ToViewModels(DbContext, DbContext.GetDbSet<TPNT_Store>().Where(s => links.Any(so => so.C_StoreCode == s.C_Code)
                && s.C_Status == status && (string.IsNullOrEmpty(searchModel.C_Name) || s.C_Name.Contains(searchModel.C_Name))));
            // The count precedes sorting and paging, so TotalCount is the whole match.
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderBy(s => s.I_Sort).ThenBy(s => s.C_Name);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            var stores = await query.ToListAsync();
            // All of the organisation's links are loaded, not just those for the current page, and
            // two links with the same store code make ToDictionaryAsync throw. Each returned store
            // matched a link by that code, so the indexer finds its type.
            var types = await links.ToDictionaryAsync(so => so.C_StoreCode, so => so.C_Type);
            stores.ForEach(s => s.StoreOrgType = types[s.C_Code]);
            return stores;
        }

        /// <summary>
        /// 全部启用的门店
        /// </summary>
        public async Task<IEnumerable<TpntStoreViewModel>> GetAllStoresAsync()
        {
            return await TpntStoreRepository.ToViewModels(DbContext, DbContext.GetDbSet<TPNT_Store>().Where(s => s.C_Status == "1"))
                .OrderBy(s => s.I_Sort).ThenBy(s => s.C_Name).ToListAsync();
        }

        public async Task<IEnumerable<TsysOrganizeViewModel>> GetOrgsByStoreCodeAsync(string storeCode)
        {
            // This is an inner join, so links whose organisation code matches no org row are left
            // out.
            return await (from so in Table
                          join o in DbContext.GetDbSet<TSYS_Org>() on so.C_OrgCode equals o.C_Code
                          where so.C_StoreCode == storeCode
                          orderby o.I_Sort, o.C_Name
                          select new TsysOrganizeViewModel
                          {
                              K_ID = o.K_ID,
                              C_LicenseCode = o.C_LicenseCode,
                              C_Code = o.C_Code,
                              C_Name = o.C_Name,
                              C_SName = o.C_SName,
                              C_LName = o.C_LName,
                              C_Level = o.C_Level,
                              C_ParentCode = o.C_ParentCode,
                              C_Type = o.C_Type,
                              C_Phone = o.C_Phone,
                              C_Linker = o.C_Linker,
                              C_GIS = o.C_GIS,
                              I_Sort = o.I_Sort,
                              C_Remark = o.C_Remark,
                              C_CreateBy = o.C_CreateBy,
                              D_CreateOn = o.D_CreateOn,
                              C_LastUpdatedBy = o.C_LastUpdatedBy,
                              D_LastUpdatedOn = o.D_LastUpdatedOn,
                              C_Status = o.C_Status,
                          }).ToListAsync();
        }
    }
}
