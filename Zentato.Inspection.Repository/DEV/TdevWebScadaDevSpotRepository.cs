/*
 * Lists WebScada measurement points together with the id and name of their gateway box, filtering,
 * counting and paging in the database. GetConditionAsync left-joins each point to active boxes by
 * box number and applies the optional filters. It then records the total before ordering, paging
 * and projecting, all in a single query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface ITdevWebScadaDevSpotRepository : IRepositoryBase<TDEV_WebScadaDevSpot>
    {
        /// <summary>
        /// WebScada测点的条件查询（带网关箱的ID和名称），按排序号
        /// </summary>
        Task<IEnumerable<TDEV_WebScadaDevSpotEndity>> GetConditionAsync(TdevWebScadaDevSpotSearchModel searchModel);
    }

    public class TdevWebScadaDevSpotRepository : RepositoryBase<TDEV_WebScadaDevSpot>, ITdevWebScadaDevSpotRepository
    {
        public TdevWebScadaDevSpotRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<TDEV_WebScadaDevSpotEndity>> GetConditionAsync(TdevWebScadaDevSpotSearchModel searchModel)
        {
            // Left join on C_BoxNo against boxes with status "1": a point with no active box is
            // still listed, and a point whose number matches several active boxes appears once per
            // box, which also raises TotalCount.
            var query = from spot in Table.AsNoTracking()
                        join box in DbContext.GetDbSet<TDEV_Box>().Where(b => b.C_Status == "1") on spot.C_BoxNo equals box.C_BoxNo into boxes
                        from box in boxes.DefaultIfEmpty()
                        select new { spot, box };
            // Each filter runs only when its field is non-empty; C_Name is a substring match and
            // the others are exact, and no status is hidden by default.
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                query = query.Where(i => i.spot.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                query = query.Where(i => i.spot.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_DevCode))
                query = query.Where(i => i.spot.C_DevCode == searchModel.C_DevCode);
            if (!string.IsNullOrEmpty(searchModel.C_Status))
                query = query.Where(i => i.spot.C_Status == searchModel.C_Status);
            // Counted on the joined rows before paging.
            searchModel.TotalCount = await query.CountAsync();
            // Ordered by I_Sort, then oldest first; the order is set before paging so pages do not
            // overlap.
            query = query.OrderBy(i => i.spot.I_Sort).ThenBy(i => i.spot.D_CreateOn);
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);

            // The projection stays an IQueryable, so it is translated together with the join,
            // filters and paging into one statement that runs at ToListAsync.
            var rows = from i in query
                       select new TDEV_WebScadaDevSpotEndity
                       {
                           // C_BoxID and C_BoxName come from the joined box; every other field
                           // comes from the point itself.
                           C_ID = i.spot.C_ID,
                           C_Name = i.spot.C_Name,
                           C_DevCode = i.spot.C_DevCode,
                           C_ControlID = i.spot.C_ControlID,
                           C_DevSpotCode = i.spot.C_DevSpotCode,
                           C_Public = i.spot.C_Public,
                           C_Type = i.spot.C_Type,
                           C_CalFormula = i.spot.C_CalFormula,
                           C_GroupName = i.spot.C_GroupName,
                           C_UnitName = i.spot.C_UnitName,
                           C_BoxSpot = i.spot.C_BoxSpot,
                           C_BoxID = i.box.C_ID,
                           C_BoxNo = i.spot.C_BoxNo,
                           C_BoxName = i.box.C_Name,
                           C_StoreCode = i.spot.C_StoreCode,
                           C_Run = i.spot.C_Run,
                           C_Remark = i.spot.C_Remark,
                           C_CreateBy = i.spot.C_CreateBy,
                           D_CreateOn = i.spot.D_CreateOn,
                           C_LastUpdatedBy = i.spot.C_LastUpdatedBy,
                           D_LastUpdatedOn = i.spot.D_LastUpdatedOn,
                           C_Status = i.spot.C_Status
                       };
            return await rows.ToListAsync();
        }
    }
}
