/*
 * Queries content groups with optional filters and returns them as view models, sorted by I_Sort
 * and then by creation time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public interface ITispContentGroupRepository : IRepositoryBase<TISP_ContentGroup>
    {
        /// <summary>
        /// 按条件（名称包含、门店、设备、类型、状态）查询巡检内容分组
        /// </summary>
        Task<IEnumerable<TispContentGroupViewModel>> GetList(TispContentGroupsSearchModel searchModel);
    }

    public class TispContentGroupRepository : RepositoryBase<TISP_ContentGroup>, ITispContentGroupRepository
    {
        public TispContentGroupRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<TispContentGroupViewModel>> GetList(TispContentGroupsSearchModel searchModel)
        {
            var query = Table.AsNoTracking();
            // Each filter is applied only when its value is given. The name filter matches a
            // substring, and the store, device and status filters need an exact match.
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                query = query.Where(g => g.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
                query = query.Where(g => g.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                query = query.Where(g => g.C_DevStoreCode == searchModel.C_DevStoreCode);
            // I_Type is nullable, so a type of zero still filters; only a null type skips the
            // filter.
            if (searchModel.I_Type.HasValue)
                query = query.Where(g => g.I_Type == searchModel.I_Type.Value);
            if (!string.IsNullOrEmpty(searchModel.C_Status))
                query = query.Where(g => g.C_Status == searchModel.C_Status);

            // Groups with the same I_Sort fall back to creation order. The projection runs inside
            // the query, so only the listed columns are read from the database.
            return await query.OrderBy(g => g.I_Sort).ThenBy(g => g.D_CreateOn)
                .Select(g => new TispContentGroupViewModel
                {
                    G_ID = g.G_ID,
                    C_StoreCode = g.C_StoreCode,
                    C_DevStoreCode = g.C_DevStoreCode,
                    C_Name = g.C_Name,
                    I_Sort = g.I_Sort,
                    C_Remark = g.C_Remark,
                    I_Type = g.I_Type,
                    C_PatrolItem = g.C_PatrolItem,
                    G_CreateBy = g.G_CreateBy,
                    D_CreateOn = g.D_CreateOn,
                    G_LastUpdatedBy = g.G_LastUpdatedBy,
                    D_LastUpdatedOn = g.D_LastUpdatedOn,
                    C_Status = g.C_Status
                }).ToListAsync();
        }
    }
}
