/*
 * Lists the links between commands and instructions, with the names of both sides. Exact-match
 * filters on the link table are combined in a LinqKit predicate before the joins. Name filters run
 * after the projection, because the names exist only once each link is left-joined to its command
 * and instruction. Results are ordered by command and then by execution order, counted and paged.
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
    public interface IDevCmdInstructionRepository : IRepositoryBase<TDEV_CmdInstruction>
    {
        /// <summary>
        /// 条件分页查询命令与指令的关联（含命令、指令名称）
        /// </summary>
        Task<IEnumerable<DevCmdInstructionViewModel>> GetConditionAsync(DevCmdInstructionSearchModel searchModel);
    }

    public class DevCmdInstructionRepository : RepositoryBase<TDEV_CmdInstruction>, IDevCmdInstructionRepository
    {
        public DevCmdInstructionRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<DevCmdInstructionViewModel>> GetConditionAsync(DevCmdInstructionSearchModel searchModel)
        {
            // New(true) starts from an always-true predicate, so each And narrows it and supplying
            // no filters returns every row.
            var predicate = PredicateBuilder.New<TDEV_CmdInstruction>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(i => i.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_CmdCode)) predicate = predicate.And(i => i.C_CmdCode == searchModel.C_CmdCode);
            if (!string.IsNullOrEmpty(searchModel.C_Instruction)) predicate = predicate.And(i => i.C_Instruction == searchModel.C_Instruction);

            // Each from, Where and DefaultIfEmpty pair is a left join, so a link to a missing
            // command or instruction still shows, with a null name.
            var query = from ci in DbContext.GetDbSet<TDEV_CmdInstruction>().AsNoTracking().Where(predicate)
                        from c in DbContext.GetDbSet<TDEV_Cmd>().Where(c => c.C_ID == ci.C_CmdCode).DefaultIfEmpty()
                        from i in DbContext.GetDbSet<TDEV_Instruction>().Where(i => i.C_ID == ci.C_Instruction).DefaultIfEmpty()
                        select new DevCmdInstructionViewModel
                        {
                            C_ID = ci.C_ID,
                            C_CmdCode = ci.C_CmdCode,
                            C_CmdName = c.C_Name,
                            C_Instruction = ci.C_Instruction,
                            C_InstructionName = i.C_Name,
                            I_ExeOrder = ci.I_ExeOrder,
                            C_Remark = ci.C_Remark,
                            C_CreateBy = ci.C_CreateBy,
                            D_CreateOn = ci.D_CreateOn,
                            C_Creator = ci.C_Creator,
                        };
            // A substring match on the joined name; rows whose join found nothing have a null name
            // and never match.
            if (!string.IsNullOrEmpty(searchModel.C_CmdName)) query = query.Where(i => i.C_CmdName.Contains(searchModel.C_CmdName));
            if (!string.IsNullOrEmpty(searchModel.C_InstructionName)) query = query.Where(i => i.C_InstructionName.Contains(searchModel.C_InstructionName));
            // Sorting by command and then by I_ExeOrder keeps each command's instructions
            // together, in run order, across pages.
            query = query.OrderBy(i => i.C_CmdCode).ThenBy(i => i.I_ExeOrder);

            // The count is taken after the name filters, so TotalCount agrees with the set that
            // paging draws from.
            searchModel.TotalCount = await query.CountAsync();
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.ToListAsync();
        }
    }
}
