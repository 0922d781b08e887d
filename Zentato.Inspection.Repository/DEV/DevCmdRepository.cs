/*
 * Lists commands with optional filters and the name of the organization each belongs to. Filters
 * are AND-ed into one LinqKit predicate on the command table. Each row's organization name comes
 * from a correlated subquery rather than a join, and the boolean rollback flag is mapped to 1 or
 * 0. Rows are ordered by number and then newest first before counting and paging.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevCmdRepository : IRepositoryBase<TDEV_Cmd>
    {
        /// <summary>
        /// 条件分页查询命令（含运营商公司名称）
        /// </summary>
        Task<IEnumerable<DevCmdViewModel>> GetConditionAsync(DevCmdSearchModel searchModel);
    }

    public class DevCmdRepository : RepositoryBase<TDEV_Cmd>, IDevCmdRepository
    {
        public DevCmdRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<DevCmdViewModel>> GetConditionAsync(DevCmdSearchModel searchModel)
        {
            // The predicate starts from true so each supplied filter adds an AND; with none, every
            // command is returned.
            var predicate = PredicateBuilder.New<TDEV_Cmd>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(i => i.C_ID == searchModel.C_ID);
            // The name matches as a substring; every other field needs exact equality.
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_Type)) predicate = predicate.And(i => i.C_Type == searchModel.C_Type);
            if (!string.IsNullOrEmpty(searchModel.C_OrgCode)) predicate = predicate.And(i => i.C_OrgCode == searchModel.C_OrgCode);
            if (!string.IsNullOrEmpty(searchModel.C_Status)) predicate = predicate.And(i => i.C_Status == searchModel.C_Status);

            var query = from c in DbContext.GetDbSet<TDEV_Cmd>().AsNoTracking().Where(predicate)
                        orderby c.C_Number, c.D_CreateOn descending
                        select new DevCmdViewModel
                        {
                            C_ID = c.C_ID,
                            C_Name = c.C_Name,
                            C_Number = c.C_Number,
                            C_Description = c.C_Description,
                            C_Type = c.C_Type,
                            C_OrgCode = c.C_OrgCode,
                            C_OrgName = DbContext.GetDbSet<TSYS_Org>().Where(o => o.C_Code.ToString() == c.C_OrgCode).Select(o => o.C_Name).FirstOrDefault(),
                            B_RollBack = c.B_RollBack ? 1UL : 0UL,
                            C_Remark = c.C_Remark,
                            C_CreateBy = c.C_CreateBy,
                            D_CreateOn = c.D_CreateOn,
                            C_Creator = c.C_Creator,
                            C_LastUpdatedBy = c.C_LastUpdatedBy,
                            D_LastUpdatedOn = c.D_LastUpdatedOn,
                            C_Modifier = c.C_Modifier,
                            C_Status = c.C_Status,
                        };
            // The ordering is already part of the query, so the count runs over the filtered set
            // and paging runs over the sorted one.
            searchModel.TotalCount = await query.CountAsync();
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.ToListAsync();
        }
    }
}
