/*
 * Builds a two-level tree of active device templates grouped under the code detail entries that
 * name their categories. Templates with status "1" are loaded first, newest first, and only the
 * category codes they actually use are then looked up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDeviceTemplateRepository : IRepositoryBase<TDEV_DeviceTemplate>
    {
        /// <summary>
        /// 设备模板结构树：类别（数据字典编码）下挂有效的设备模板
        /// </summary>
        Task<IEnumerable<TdevDeviceTemplateTree>> GetDeviceTemplateTreeAsync();
    }

    public class TdevDeviceTemplateRepository : RepositoryBase<TDEV_DeviceTemplate>, ITdevDeviceTemplateRepository
    {
        public TdevDeviceTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<TdevDeviceTemplateTree>> GetDeviceTemplateTreeAsync()
        {
            var templates = await DbContext.GetDbSet<TDEV_DeviceTemplate>().AsNoTracking()
                .Where(t => t.C_Status == "1").OrderByDescending(t => t.D_CreateOn).ToListAsync();
            var categories = templates.Select(t => t.C_Category).Distinct().ToList();
            // Categories without a matching code detail are dropped, so their templates never
            // appear in the tree; nodes follow the code details' I_Sort.
            var codes = await DbContext.GetDbSet<TBDM_CodeDetail>().AsNoTracking()
                .Where(c => categories.Contains(c.C_Code)).OrderBy(c => c.I_Sort).ToListAsync();
            // Children are filtered in memory from the loaded list and keep its newest-first
            // order; matching is by C_Code alone, so every code detail row sharing a code gets the
            // same children.
            return codes.Select(c => new TdevDeviceTemplateTree
            {
                C_MainCode = c.C_MainCode,
                C_ID = c.C_Code,
                C_Name = c.C_Name,
                C_Value = c.C_Value,
                I_Sort = c.I_Sort,
                C_IsSys = c.C_IsSys,
                C_Default = c.C_Default,
                C_Remark = c.C_Remark,
                C_Status = c.C_Status,
                Children = templates.Where(t => t.C_Category == c.C_Code).ToList(),
            }).ToList();
        }
    }
}
