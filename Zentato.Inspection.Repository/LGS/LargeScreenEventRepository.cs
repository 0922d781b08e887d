/*
 * Lists large-screen events together with their display names. GetConditionAsync filters
 * TLGS_LargeScreenEvent by the non-empty search fields, then left-joins the control, device, box
 * and type code to fill C_ControlName, C_DevStoreName, C_BoxName and C_TypeName. It sorts newest
 * first and pages through ToSearchPageAsync, which also sets searchModel.TotalCount.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.LGS.Interface
{
    public interface ILargeScreenEventRepository : IRepositoryBase<TLGS_LargeScreenEvent>
    {
        Task<IEnumerable<LargeScreenEventViewModel>> GetConditionAsync(LargeScreenEventSearch searchModel);
    }

    public class LargeScreenEventRepository : RepositoryBase<TLGS_LargeScreenEvent>, ILargeScreenEventRepository
    {
        public LargeScreenEventRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<LargeScreenEventViewModel>> GetConditionAsync(LargeScreenEventSearch searchModel)
        {
            // An empty search matches everything. The event name is a substring match; the codes
            // are matched exactly.
            var predicate = PredicateBuilder.New<TLGS_LargeScreenEvent>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(t => t.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_ControlCode)) predicate = predicate.And(t => t.C_ControlCode == searchModel.C_ControlCode);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode)) predicate = predicate.And(t => t.C_DevStoreCode == searchModel.C_DevStoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_BoxCode)) predicate = predicate.And(t => t.C_BoxCode == searchModel.C_BoxCode);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(t => t.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_Type)) predicate = predicate.And(t => t.C_Type == searchModel.C_Type);
            // Status "0" rows are hidden unless a status is asked for explicitly, in which case it
            // is matched exactly.
            predicate = string.IsNullOrEmpty(searchModel.C_Status) ? predicate.And(t => t.C_Status != "0") : predicate.And(t => t.C_Status == searchModel.C_Status);

            // Each join is a left join, so an event whose control, device, box or type code finds
            // no row still appears, with that name null. A key that matches several rows in a
            // joined table yields one result row per match, and TotalCount counts each of those
            // rows.
            var query = from e in DbContext.GetDbSet<TLGS_LargeScreenEvent>().AsNoTracking().Where(predicate)
                        join c in DbContext.GetDbSet<TLGS_LargeScreenControl>().AsNoTracking() on e.C_ControlCode equals c.C_ID into controls
                        from c in controls.DefaultIfEmpty()
                        join d in DbContext.GetDbSet<TDEV_DevStore>().AsNoTracking() on e.C_DevStoreCode equals d.C_ID into devStores
                        from d in devStores.DefaultIfEmpty()
                        join b in DbContext.GetDbSet<TDEV_Box>().AsNoTracking() on e.C_BoxCode equals b.C_ID into boxes
                        from b in boxes.DefaultIfEmpty()
                        join code in DbContext.GetDbSet<TBDM_CodeDetail>().AsNoTracking() on e.C_Type equals code.C_Code into codes
                        from code in codes.DefaultIfEmpty()
                        orderby e.D_CreateOn descending
                        select new LargeScreenEventViewModel
                        {
                            C_ID = e.C_ID, C_ControlCode = e.C_ControlCode, C_ControlName = c.C_ControlName, C_DevStoreCode = e.C_DevStoreCode,
                            C_DevStoreName = d.C_Name, C_BoxCode = e.C_BoxCode, C_BoxName = b.C_Name, C_Name = e.C_Name, C_Type = e.C_Type,
                            C_TypeName = code.C_Name, C_CreateBy = e.C_CreateBy, D_CreateOn = e.D_CreateOn, C_Creator = e.C_Creator,
                            C_LastUpdatedBy = e.C_LastUpdatedBy, D_LastUpdatedOn = e.D_LastUpdatedOn, C_Modifier = e.C_Modifier, C_Status = e.C_Status,
                        };
            return await query.ToSearchPageAsync(searchModel);
        }
    }
}
