/*
 * Lists reports as view models that leave out the report data column, with optional filters, a
 * creation-time range, newest-first ordering and paging. The filters build one untracked query.
 * The match count is written back onto the search model before paging, so callers read the total
 * from the same object they passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface IReportRepository : IRepositoryBase<TISP_Report>
    {
        /// <summary>
        /// 报表列表（不含报表数据 C_Data），按创建时间倒序；分页时回填 TotalCount
        /// </summary>
        Task<IEnumerable<ReportViewModel>> GetWithoutReportData(ReportSearchModel searchModel);
    }

    public class ReportRepository : RepositoryBase<TISP_Report>, IReportRepository
    {
        public ReportRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<ReportViewModel>> GetWithoutReportData(ReportSearchModel searchModel)
        {
            var query = Table.AsNoTracking();
            if (!string.IsNullOrEmpty(searchModel.Id))
            {
                // An Id that is present but is not a valid Guid returns an empty list at once, and
                // TotalCount keeps whatever value the caller set.
                if (!Guid.TryParse(searchModel.Id, out var id)) return new List<ReportViewModel>();
                query = query.Where(r => r.G_ID == id);
            }
            if (!string.IsNullOrEmpty(searchModel.StoreCode)) query = query.Where(r => r.C_StoreCode == searchModel.StoreCode);
            // The name matches by substring; the store code and group name must match exactly.
            if (!string.IsNullOrEmpty(searchModel.C_Name)) query = query.Where(r => r.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_GroupName)) query = query.Where(r => r.C_GroupName == searchModel.C_GroupName);
            // An I_Type of zero or less applies no type filter.
            if (searchModel.I_Type > 0) query = query.Where(r => r.I_Type == searchModel.I_Type);
            if (searchModel.Start != default)
            {
                // Start and End are copied into locals before the lambdas. The range is half-open,
                // so a report created exactly at End is left out. A default value leaves that side
                // of the range open.
                var start = searchModel.Start.DateTime;
                query = query.Where(r => r.D_CreateTime >= start);
            }
            if (searchModel.End != default)
            {
                var end = searchModel.End.DateTime;
                query = query.Where(r => r.D_CreateTime < end);
            }
            // The count is taken after all filters but before ordering and Page, so TotalCount
            // covers every match and not just the returned page.
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderByDescending(r => r.D_CreateTime);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.Select(r => new ReportViewModel
            {
                G_ID = r.G_ID,
                C_StoreCode = r.C_StoreCode,
                C_DevStoreCode = r.C_DevStoreCode,
                C_Name = r.C_Name,
                I_Type = r.I_Type,
                C_GroupName = r.C_GroupName,
                D_Start = r.D_Start,
                D_End = r.D_End,
                D_CreateTime = r.D_CreateTime,
                C_Remark = r.C_Remark,
                C_Status = r.C_Status
            }).ToListAsync();
        }
    }
}
