/*
 * Queries and voids message attachments. GetList filters by id, message code and status, stores
 * the filtered count in the search model, and then orders, pages and projects the rows to view
 * models. DeleteMultitByID voids rows with a single bulk update in the database.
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
    public interface ITsysMessageFileRepository : IRepositoryBase<TSYS_MessageFile>
    {
        /// <summary>
        /// The implementation runs one UPDATE without loading entities, bypassing change tracking,
        /// and returns true when at least one row matched. An empty id list matches nothing and
        /// gives false.
        /// </summary>
        Task<bool> DeleteMultitByID(List<string> ids);
        Task<IEnumerable<MessageFileViewModel>> GetList(TsysMessageFileSearchModel searchModel);
    }

    public class TsysMessageFileRepository : RepositoryBase<TSYS_MessageFile>, ITsysMessageFileRepository
    {
        public TsysMessageFileRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 立即作废（C_Status = "0"）这些附件
        /// </summary>
        public async Task<bool> DeleteMultitByID(List<string> ids)
            => await Table.Where(f => ids.Contains(f.C_ID))
                .ExecuteUpdateAsync(s => s.SetProperty(f => f.C_Status, "0").SetProperty(f => f.D_LastUpdatedOn, DateTime.Now)) > 0;

        /// <summary>
        /// 按条件查询附件（结果为 List）
        /// </summary>
        public async Task<IEnumerable<MessageFileViewModel>> GetList(TsysMessageFileSearchModel searchModel)
        {
            var query = Table.AsNoTracking();
            // Empty or null filter fields are skipped, so an empty search model returns every row.
            if (!string.IsNullOrEmpty(searchModel.C_ID)) query = query.Where(f => f.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_MessageCode)) query = query.Where(f => f.C_MessageCode == searchModel.C_MessageCode);
            if (!string.IsNullOrEmpty(searchModel.C_Status)) query = query.Where(f => f.C_Status == searchModel.C_Status);
            // The count is taken after filtering but before paging; e.g. 45 matches with page size
            // 20 still report 45.
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderBy(f => f.D_CreateOn);
            // Paging follows ordering, so each page is a slice of the creation-time order.
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.Select(f => new MessageFileViewModel
            {
                C_ID = f.C_ID,
                C_Url = f.C_Url,
                C_Type = f.C_Type,
                C_Text = f.C_Text,
                C_Status = f.C_Status,
            }).ToListAsync();
        }
    }
}
