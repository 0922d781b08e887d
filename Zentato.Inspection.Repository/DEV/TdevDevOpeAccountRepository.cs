/*
 * Turns one device store's operating-account configuration records into dropdown options, newest
 * first, using the creation time as the label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevOpeAccountRepository : IRepositoryBase<TDEV_DevOpeAccount>
    {
        /// <summary>
        /// 设施的运行台账配置版本（下拉选项，新的在前）
        /// </summary>
        Task<List<DevOpeAccountConfigSelect>> GetDevOpeAccountConfigSelectAsync(TdevDevOpeAccountSearchModel searchModel);
    }

    public class TdevDevOpeAccountRepository : RepositoryBase<TDEV_DevOpeAccount>, ITdevDevOpeAccountRepository
    {
        public TdevDevOpeAccountRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<List<DevOpeAccountConfigSelect>> GetDevOpeAccountConfigSelectAsync(TdevDevOpeAccountSearchModel searchModel)
        {
            // The rows load untracked and newest first; the label is formatted afterward, in
            // memory, with DateTime.ToString.
            var configs = await DbContext.GetDbSet<TDEV_DevOpeAccountConfig>().AsNoTracking()
                .Where(c => c.C_DevStoreCode == searchModel.C_DevStoreCode)
                .OrderByDescending(c => c.D_CreateOn)
                .ToListAsync();
            // The option code is the config id and the label is the creation time to the second,
            // so two configs created in the same second share a label but keep distinct codes.
            return configs.Select(c => new DevOpeAccountConfigSelect { code = c.C_ID, name = c.D_CreateOn.ToString("yyyy-MM-dd HH:mm:ss") }).ToList();
        }
    }
}
