/*
 * Lists AI boxes for search screens. Optional filters from the search model are combined into one
 * predicate. The boxes are left-joined to their template and store to pick up names. The ordered
 * query is then passed with the search model to ToSearchPageAsync. Reads use AsNoTracking, so the
 * returned models are not tied to the context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.LGS;

namespace Zentato.Inspection.Repository.TAIC.Interface
{
    public interface ITaicAIBoxRepository : IRepositoryBase<TaicAibox>
    {
        Task<IEnumerable<AiBoxModel>> GetList(AiBoxSearchModel searchModel);
    }

    public class TaicAIBoxRepository : RepositoryBase<TaicAibox>, ITaicAIBoxRepository
    {
        public TaicAIBoxRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<AiBoxModel>> GetList(AiBoxSearchModel searchModel)
        {
            // Starting from true means an empty search model matches every box, and each set field
            // adds one AND condition. searchModel itself must not be null.
            var predicate = PredicateBuilder.New<TaicAibox>(true);
            if (!string.IsNullOrEmpty(searchModel.CStoreCode)) predicate = predicate.And(t => t.CStoreCode == searchModel.CStoreCode);
            if (searchModel.CStatus.HasValue) predicate = predicate.And(t => t.CStatus == searchModel.CStatus);
            // The name filter matches any box whose name contains the text, while the store and
            // status filters need an exact match.
            if (!string.IsNullOrEmpty(searchModel.Name)) predicate = predicate.And(t => t.CName.Contains(searchModel.Name));

            // The store id is turned into text to match the string store code. Rows come lowest
            // I_Sort first, and newest first among equal sort values.
            var query = from b in DbContext.GetDbSet<TaicAibox>().AsNoTracking().Where(predicate)
                        join tp in DbContext.GetDbSet<TaicAiboxTemplate>().AsNoTracking() on b.CAiboxTemplateCode equals tp.CId into templates
                        from tp in templates.DefaultIfEmpty()
                        join s in DbContext.GetDbSet<TPNT_Store>().AsNoTracking() on b.CStoreCode equals s.C_ID.ToString() into stores
                        from s in stores.DefaultIfEmpty()
                        orderby b.I_Sort, b.DCreateOn descending
                        select new AiBoxModel
                        {
                            // A box with no matching template or store still appears, with a null
                            // template or store name.
                            CId = b.CId, CName = b.CName, CAiboxNo = b.CAiboxNo, CQrcode = b.CQrcode, CMachineCode = b.CMachineCode, DProdDate = b.DProdDate,
                            CAiboxTemplateCode = b.CAiboxTemplateCode, CAIBoxTemplateName = tp.CName, CStoreCode = b.CStoreCode, CStoreName = s.C_Name,
                            CCfgUrl = b.CCfgUrl, I_Sort = b.I_Sort, CRemark = b.CRemark, CCreateBy = b.CCreateBy, DCreateOn = b.DCreateOn,
                            CLastUpdatedBy = b.CLastUpdatedBy, DLastUpdatedOn = b.DLastUpdatedOn, CRunStatus = b.CRunStatus, CStatus = b.CStatus,
                        };
            return await query.ToSearchPageAsync(searchModel);
        }
    }
}
