/*
 * Lists large-screen templates. GetConditionAsync filters TLGS_LargeScreenTemplate by the
 * non-empty search fields, left-joins the code table to name the template type, sorts newest first
 * and pages through ToSearchPageAsync, which also writes the total into searchModel.TotalCount.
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
    public interface IlgsLargeScreenTemplateRepository : IRepositoryBase<TLGS_LargeScreenTemplate>
    {
        Task<IEnumerable<LGS_LargeScreenTemplateViewModel>> GetConditionAsync(LargeScreenTemplateSearch searchModel);
    }

    public class lgsLargeScreenTemplateRepository : RepositoryBase<TLGS_LargeScreenTemplate>, IlgsLargeScreenTemplateRepository
    {
        public lgsLargeScreenTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<LGS_LargeScreenTemplateViewModel>> GetConditionAsync(LargeScreenTemplateSearch searchModel)
        {
            // Starts from true, so an empty search returns every template that is not status "0".
            // C_Name is a substring match; C_ID and C_Type are matched exactly.
            var predicate = PredicateBuilder.New<TLGS_LargeScreenTemplate>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(t => t.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(t => t.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_Type)) predicate = predicate.And(t => t.C_Type == searchModel.C_Type);
            // Without a status filter, status "0" rows are hidden; an explicit status, even "0",
            // is matched exactly.
            predicate = string.IsNullOrEmpty(searchModel.C_Status) ? predicate.And(t => t.C_Status != "0") : predicate.And(t => t.C_Status == searchModel.C_Status);

            // The left join keeps templates whose C_Type has no code row, leaving C_TypeName null.
            var query = from t in DbContext.GetDbSet<TLGS_LargeScreenTemplate>().AsNoTracking().Where(predicate)
                        join code in DbContext.GetDbSet<TBDM_CodeDetail>().AsNoTracking() on t.C_Type equals code.C_Code into codes
                        from code in codes.DefaultIfEmpty()
                        orderby t.D_CreateOn descending
                        select new LGS_LargeScreenTemplateViewModel
                        {
                            C_ID = t.C_ID, C_Name = t.C_Name, C_ImageURL = t.C_ImageURL, C_Description = t.C_Description, C_AddressURL = t.C_AddressURL,
                            C_Type = t.C_Type, C_TypeName = code.C_Name, C_Remark = t.C_Remark, C_CreateBy = t.C_CreateBy, D_CreateOn = t.D_CreateOn,
                            C_Creator = t.C_Creator, C_LastUpdatedBy = t.C_LastUpdatedBy, D_LastUpdatedOn = t.D_LastUpdatedOn, C_Modifier = t.C_Modifier,
                            C_Status = t.C_Status,
                        };
            return await query.ToSearchPageAsync(searchModel);
        }
    }
}
