/*
 * Reads and deletes the controls placed on a large screen. GetConditionAsync filters
 * TLGS_LargeScreenControl by the non-empty search fields, left-joins the code table for the type
 * name, sorts oldest first and pages through ToSearchPageAsync, which also sets
 * searchModel.TotalCount. DeleteByLargeScreenCodeAsync removes every control of one screen.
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
    public interface ILargeScreenControlRepository : IRepositoryBase<TLGS_LargeScreenControl>
    {
        Task<IEnumerable<LargeScreenControlViewModel>> GetConditionAsync(LargeScreenControlSearch searchModel);
        Task<bool> DeleteByLargeScreenCodeAsync(string largeScreenCode);
    }

    public class LargeScreenControlRepository : RepositoryBase<TLGS_LargeScreenControl>, ILargeScreenControlRepository
    {
        public LargeScreenControlRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<LargeScreenControlViewModel>> GetConditionAsync(LargeScreenControlSearch searchModel)
        {
            // An empty search matches everything. The control name is a substring match; the other
            // fields are matched exactly.
            var predicate = PredicateBuilder.New<TLGS_LargeScreenControl>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(t => t.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_LargeScreenCode)) predicate = predicate.And(t => t.C_LargeScreenCode == searchModel.C_LargeScreenCode);
            if (!string.IsNullOrEmpty(searchModel.C_ControlName)) predicate = predicate.And(t => t.C_ControlName.Contains(searchModel.C_ControlName));
            if (!string.IsNullOrEmpty(searchModel.C_Type)) predicate = predicate.And(t => t.C_Type == searchModel.C_Type);
            // Without a status filter, status "0" rows are hidden; an explicit status is matched
            // as given.
            predicate = string.IsNullOrEmpty(searchModel.C_Status) ? predicate.And(t => t.C_Status != "0") : predicate.And(t => t.C_Status == searchModel.C_Status);

            // The left join on C_Type = C_Code keeps controls whose type has no code row, leaving
            // C_TypeName null. Creation order is ascending here, unlike the screen and template
            // lists.
            var query = from c in DbContext.GetDbSet<TLGS_LargeScreenControl>().AsNoTracking().Where(predicate)
                        join code in DbContext.GetDbSet<TBDM_CodeDetail>().AsNoTracking() on c.C_Type equals code.C_Code into codes
                        from code in codes.DefaultIfEmpty()
                        orderby c.D_CreateOn
                        select new LargeScreenControlViewModel
                        {
                            C_ID = c.C_ID, C_LargeScreenCode = c.C_LargeScreenCode, C_ControlID = c.C_ControlID, C_ControlName = c.C_ControlName,
                            C_Type = c.C_Type, C_TypeName = code.C_Name, C_Script = c.C_Script, C_Style = c.C_Style, C_Template = c.C_Template,
                            C_Password = c.C_Password, C_Remark = c.C_Remark, C_CreateBy = c.C_CreateBy, D_CreateOn = c.D_CreateOn, C_Creator = c.C_Creator,
                            C_LastUpdatedBy = c.C_LastUpdatedBy, D_LastUpdatedOn = c.D_LastUpdatedOn, C_Modifier = c.C_Modifier, C_Status = c.C_Status,
                        };
            return await query.ToSearchPageAsync(searchModel);
        }

        public async Task<bool> DeleteByLargeScreenCodeAsync(string largeScreenCode)
        {
            // Loaded with tracking, unlike the read query, and without a status filter, so every
            // control of the screen, status "0" included, is passed to RemoveRangeAsync.
            var controls = await DbContext.GetDbSet<TLGS_LargeScreenControl>().Where(t => t.C_LargeScreenCode == largeScreenCode).ToListAsync();
            // Returns false when RemoveRangeAsync reports zero, which includes a screen with no
            // controls.
            return await RemoveRangeAsync(controls) > 0;
        }
    }
}
