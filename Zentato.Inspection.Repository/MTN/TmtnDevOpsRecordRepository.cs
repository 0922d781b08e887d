using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOpsRecordRepository : IRepositoryBase<TMTN_DevOpsRecord>
    {
        Task<IEnumerable<TmtnDevOpsRecordDetailViewModel>> GetRecordsConditionAsync(TmtnDevOpsRecordDetailSearchModel searchModel);
    }

    public class TmtnDevOpsRecordRepository : RepositoryBase<TMTN_DevOpsRecord>, ITmtnDevOpsRecordRepository
    {
        public TmtnDevOpsRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        // 临时实现（issue 7 的成员），合并 issue-7 时以其实现为准
        public async Task<IEnumerable<TmtnDevOpsRecordDetailViewModel>> GetRecordsConditionAsync(TmtnDevOpsRecordDetailSearchModel searchModel)
        {
            var query = Table.AsNoTracking().Where(r => r.D_CreateOn >= searchModel.Start && r.D_CreateOn <= searchModel.End);
            if (searchModel.bSolidWaste)
                query = query.Where(r => r.C_SolidWaste != null);
            var rows = await query
                .Join(DbContext.GetDbSet<TMTN_DevOps>().AsNoTracking(), r => r.C_DevOpsCode, o => o.C_ID, (r, o) => new { r, o.C_SpotCode })
                .Join(DbContext.GetDbSet<TDEV_DevSpot>().AsNoTracking().Where(s => s.C_DevStoreCode == searchModel.C_DevStoreCode),
                    x => x.C_SpotCode, s => s.C_SpotCode, (x, s) => new { x.r, s.C_DevStoreCode })
                .OrderBy(x => x.r.D_CreateOn)
                .ToListAsync();
            return rows.Select(x => new TmtnDevOpsRecordDetailViewModel
            {
                C_ID = x.r.C_ID, C_DevStoreCode = x.C_DevStoreCode, C_Status = x.r.C_Status, C_SolidWaste = x.r.C_SolidWaste,
                C_Remark = x.r.C_Remark, C_CreateBy = x.r.C_CreateBy, D_CreateOn = x.r.D_CreateOn
            }).ToList();
        }
    }
}
