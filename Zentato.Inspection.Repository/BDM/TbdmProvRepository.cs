/*
 * Builds the province, city and district tree from the enabled rows of three tables. Each level is
 * loaded in its own untracked query, sorted by I_Sort and then C_Code. The tree is then assembled
 * in memory by matching parent codes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITbdmProvRepository : IRepositoryBase<TBDM_Prov>
    {
        Task<List<TbdmProvViewModel>> GetProvListTreeAsync();
    }

    public class TbdmProvRepository : RepositoryBase<TBDM_Prov>, ITbdmProvRepository
    {
        public TbdmProvRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 行政区域树：省 → 市 → 区县（启用的，按排序）
        /// </summary>
        public async Task<List<TbdmProvViewModel>> GetProvListTreeAsync()
        {
            // Only enabled provinces are loaded. A disabled province therefore hides all its
            // cities and districts, even enabled ones, because children are attached only under
            // listed parents.
            var provs = await Table.AsNoTracking().Where(p => p.C_Status == "1").OrderBy(p => p.I_Sort).ThenBy(p => p.C_Code).ToListAsync();
            var cities = await DbContext.GetDbSet<TBDM_City>().AsNoTracking().Where(c => c.C_Status == "1").OrderBy(c => c.I_Sort).ThenBy(c => c.C_Code).ToListAsync();
            var areas = await DbContext.GetDbSet<TBDM_Area>().AsNoTracking().Where(a => a.C_Status == "1").OrderBy(a => a.I_Sort).ThenBy(a => a.C_Code).ToListAsync();
            // Where keeps the loaded order, so each child list stays sorted, and a parent with no
            // enabled children gets an empty list. The city list is scanned once per province, so
            // 30 provinces and 300 cities mean 9,000 checks.
            return provs.Select(p => new TbdmProvViewModel
            {
                C_Code = p.C_Code,
                C_Name = p.C_Name,
                I_Sort = p.I_Sort,
                C_Status = p.C_Status,
                Children = cities.Where(c => c.C_ProvCode == p.C_Code).Select(c => new TbdmCity
                {
                    C_Code = c.C_Code,
                    C_ProvCode = c.C_ProvCode,
                    C_Name = c.C_Name,
                    I_Sort = c.I_Sort,
                    C_Status = c.C_Status,
                    Children = areas.Where(a => a.C_CityCode == c.C_Code).Select(a => new TbdmArea
                    {
                        C_Code = a.C_Code,
                        C_CityCode = a.C_CityCode,
                        C_Name = a.C_Name,
                        I_Sort = a.I_Sort,
                        C_Status = a.C_Status,
                    }).ToList(),
                }).ToList(),
            }).ToList();
        }
    }
}
