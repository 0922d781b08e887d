/*
 * Counts a store's maintenance orders by status for dashboard figures. The single query reads
 * TMTN_DevOps rows rather than this repository's TMTN_DevOperateRecord table, and it reaches the
 * store through each order's inspection spot.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITmtnDevOperateRecordRepository : IRepositoryBase<TMTN_DevOperateRecord>
    {
        /// <summary>
        /// 门店运维工单按状态计数
        /// </summary>
        Task<RepairStatistics> GetDevOpsStatisticsAsync(string storeCode);
    }

    public class TmtnDevOperateRecordRepository : RepositoryBase<TMTN_DevOperateRecord>, ITmtnDevOperateRecordRepository
    {
        public TmtnDevOperateRecordRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// The spot code is converted with ToString to match the string C_SpotCode. The inner join
        /// then keeps only orders whose spot exists and belongs to storeCode. Statuses are tallied
        /// in memory: "1" to "7" go into the seven counters, and any other value is counted
        /// nowhere.
        /// </summary>
        public async Task<RepairStatistics> GetDevOpsStatisticsAsync(string storeCode)
        {
            var statuses = await (from d in DbContext.GetDbSet<TMTN_DevOps>().AsNoTracking()
                                  join s in DbContext.GetDbSet<TISP_Spot>() on d.C_SpotCode equals s.C_Code.ToString()
                                  where s.C_StoreCode == storeCode
                                  select d.C_Status).ToListAsync();
            return new RepairStatistics
            {
                Approval = statuses.Count(x => x == "1"),
                Confirm = statuses.Count(x => x == "2"),
                RepairOn = statuses.Count(x => x == "3"),
                Complete = statuses.Count(x => x == "4"),
                Cancel = statuses.Count(x => x == "5"),
                RepairRework = statuses.Count(x => x == "6"),
                RepairCompleted = statuses.Count(x => x == "7")
            };
        }
    }
}
