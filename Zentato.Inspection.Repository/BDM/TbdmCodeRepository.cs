/*
 * Reads data dictionary entries and disables them softly. DeleteByCodeAsync marks a main entry
 * disabled and saves at once instead of removing the row. GetProvListTreeAsync loads enabled main
 * entries and enabled details in two untracked queries and nests the details under their main
 * entry in memory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITbdmCodeRepository : IRepositoryBase<TBDM_CodeMain>
    {
        Task<bool> DeleteByCodeAsync(string code);
        Task<List<TbdmCodeViewModel>> GetProvListTreeAsync();
    }

    public class TbdmCodeRepository : RepositoryBase<TBDM_CodeMain>, ITbdmCodeRepository
    {
        public TbdmCodeRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 禁用编码库主表（C_Status = "0"）
        /// </summary>
        public async Task<bool> DeleteByCodeAsync(string code)
        {
            // FindAsync looks the row up by the C_Code key and returns a tracked entity; if
            // nothing is found it returns null, which yields false with no write.
            var content = await Table.FindAsync(code);
            if (content == null) return false;
            // Soft delete: the row stays and only its status becomes "0"; detail rows keep their
            // own status.
            content.C_Status = "0";
            Table.Update(content);
            return await DbContext.SaveChangesAsync() > 0;
        }

        /// <summary>
        /// 数据字典树：启用的主表，各带启用的明细
        /// </summary>
        public async Task<List<TbdmCodeViewModel>> GetProvListTreeAsync()
        {
            var mains = await Table.AsNoTracking().Where(m => m.C_Status == "1").OrderBy(m => m.I_Sort).ThenBy(m => m.C_Code).ToListAsync();
            var details = await DbContext.GetDbSet<TBDM_CodeDetail>().AsNoTracking().Where(d => d.C_Status == "1")
                .OrderBy(d => d.I_Sort).ThenBy(d => d.C_Code).ToListAsync();
            // Children are matched in memory by C_MainCode. Where keeps list order, so each main's
            // details stay sorted by I_Sort, then C_Code. A main with no enabled details gets an
            // empty list, and details of a disabled main are dropped. With 3 mains and 40 details,
            // the match does 120 comparisons.
            return mains.Select(m => new TbdmCodeViewModel
            {
                C_Code = m.C_Code,
                C_Name = m.C_Name,
                I_Sort = m.I_Sort,
                C_Remark = m.C_Remark,
                C_Status = m.C_Status,
                Children = details.Where(d => d.C_MainCode == m.C_Code).Select(d => new TbdmDetailCode
                {
                    C_MainCode = d.C_MainCode,
                    C_Code = d.C_Code,
                    C_Name = d.C_Name,
                    C_Value = d.C_Value,
                    I_Sort = d.I_Sort,
                    C_IsSys = d.C_IsSys,
                    C_Default = d.C_Default,
                    C_Remark = d.C_Remark,
                    C_Status = d.C_Status,
                }).ToList(),
            }).ToList();
        }
    }
}
