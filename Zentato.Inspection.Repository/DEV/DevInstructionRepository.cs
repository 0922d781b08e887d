/*
 * Reads instructions in two shapes. GetConditionAsync filters instructions by a LinqKit predicate,
 * left-joins each one's box for its name, orders by number and then newest creation, and pages.
 * GetInstructionByCmdCode starts from the command-instruction links of one command, inner-joins
 * each link to its instruction, left-joins the box, and returns the rows in execution order, also
 * paged. Both methods write the unpaged match count to searchModel.TotalCount before paging.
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
    public interface IDevInstructionRepository : IRepositoryBase<TDEV_Instruction>
    {
        /// <summary>
        /// 条件分页查询指令（含网关名称）
        /// </summary>
        Task<IEnumerable<DevInstructionViewModel>> GetConditionAsync(DevInstructionSearchModel searchModel);

        /// <summary>
        /// 按执行顺序查询命令（CmdCode）下的指令
        /// </summary>
        Task<List<DevInstructionInfo>> GetInstructionByCmdCode(DevInstructionSearchModel searchModel);
    }

    public class DevInstructionRepository : RepositoryBase<TDEV_Instruction>, IDevInstructionRepository
    {
        public DevInstructionRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<DevInstructionViewModel>> GetConditionAsync(DevInstructionSearchModel searchModel)
        {
            // Starts always true; each non-empty field adds an AND, with the name as a substring
            // match and the other fields exact.
            var predicate = PredicateBuilder.New<TDEV_Instruction>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(i => i.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_Protocol)) predicate = predicate.And(i => i.C_Protocol == searchModel.C_Protocol);
            if (!string.IsNullOrEmpty(searchModel.C_BoxCode)) predicate = predicate.And(i => i.C_BoxCode == searchModel.C_BoxCode);
            if (!string.IsNullOrEmpty(searchModel.C_Status)) predicate = predicate.And(i => i.C_Status == searchModel.C_Status);

            // The from, Where and DefaultIfEmpty pair is a left join, so an instruction without a
            // matching box is kept, with C_BoxName null.
            var query = from i in DbContext.GetDbSet<TDEV_Instruction>().AsNoTracking().Where(predicate)
                        from b in DbContext.GetDbSet<TDEV_Box>().Where(b => b.C_ID == i.C_BoxCode).DefaultIfEmpty()
                        orderby i.C_Number, i.D_CreateOn descending
                        select new DevInstructionViewModel
                        {
                            C_ID = i.C_ID,
                            C_Name = i.C_Name,
                            C_Number = i.C_Number,
                            C_Protocol = i.C_Protocol,
                            C_Params = i.C_Params,
                            C_BoxCode = i.C_BoxCode,
                            C_BoxName = b.C_Name,
                            C_Remark = i.C_Remark,
                            C_CreateBy = i.C_CreateBy,
                            D_CreateOn = i.D_CreateOn,
                            C_Creator = i.C_Creator,
                            C_LastUpdatedBy = i.C_LastUpdatedBy,
                            D_LastUpdatedOn = i.D_LastUpdatedOn,
                            C_Modifier = i.C_Modifier,
                            C_Status = i.C_Status,
                        };
            // The count is taken before Page, so it covers every filtered instruction, not just
            // one page.
            searchModel.TotalCount = await query.CountAsync();
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.ToListAsync();
        }

        public async Task<List<DevInstructionInfo>> GetInstructionByCmdCode(DevInstructionSearchModel searchModel)
        {
            // Filtering the link table first means only the links of the requested command reach
            // the joins; CmdCode is always compared, so an empty value matches only links whose
            // code is empty.
            var query = from ci in DbContext.GetDbSet<TDEV_CmdInstruction>().AsNoTracking().Where(ci => ci.C_CmdCode == searchModel.CmdCode)
                        join i in DbContext.GetDbSet<TDEV_Instruction>() on ci.C_Instruction equals i.C_ID
                        from b in DbContext.GetDbSet<TDEV_Box>().Where(b => b.C_ID == i.C_BoxCode).DefaultIfEmpty()
                        orderby ci.I_ExeOrder
                        select new DevInstructionInfo
                        {
                            C_CmdCode = ci.C_CmdCode,
                            I_ExeOrder = ci.I_ExeOrder,
                            C_ID = i.C_ID,
                            C_Name = i.C_Name,
                            C_Number = i.C_Number,
                            C_Protocol = i.C_Protocol,
                            C_Params = i.C_Params,
                            C_BoxCode = i.C_BoxCode,
                            C_BoxName = b.C_Name,
                            C_Remark = i.C_Remark,
                        };
            // TotalCount becomes the number of instructions linked to the command, taken before
            // paging.
            searchModel.TotalCount = await query.CountAsync();
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.ToListAsync();
        }
    }
}
