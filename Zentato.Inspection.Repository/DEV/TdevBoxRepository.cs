/*
 * Lists boxes with their template's name and image. The status filter has a default: with no
 * explicit status, rows whose status is "0" are left out; otherwise only the requested status is
 * returned. Other optional filters join the same LinqKit predicate. The template is then
 * left-joined, and results are sorted by I_Sort and then newest first before counting and paging.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevBoxRepository : IRepositoryBase<TDEV_Box>
    {
        /// <summary>
        /// 条件分页查询网关（含网关模板名称与图片）
        /// </summary>
        Task<IEnumerable<TdevBoxViewModel>> GetConditionAsync(TdevBoxSearchModel searchModel);
    }

    public class TdevBoxRepository : RepositoryBase<TDEV_Box>, ITdevBoxRepository
    {
        public TdevBoxRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<TdevBoxViewModel>> GetConditionAsync(TdevBoxSearchModel searchModel)
        {
            // The predicate starts always true so each condition below narrows it with an AND.
            var predicate = PredicateBuilder.New<TDEV_Box>(true);
            // Rows with status "0" appear only when "0" itself is requested; for example, C_Status
            // "0" returns only those rows, while an empty status hides them.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
                predicate = predicate.And(i => i.C_Status == searchModel.C_Status);
            else
                predicate = predicate.And(i => i.C_Status != "0");
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(i => i.C_ID == searchModel.C_ID);
            // Name and box number use substring matches; QR code, machine code, template, store
            // and run status need exact equality.
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_BoxNo)) predicate = predicate.And(i => i.C_BoxNo.Contains(searchModel.C_BoxNo));
            if (!string.IsNullOrEmpty(searchModel.C_QRCode)) predicate = predicate.And(i => i.C_QRCode == searchModel.C_QRCode);
            if (!string.IsNullOrEmpty(searchModel.C_MachineCode)) predicate = predicate.And(i => i.C_MachineCode == searchModel.C_MachineCode);
            if (!string.IsNullOrEmpty(searchModel.C_BoxTempCode)) predicate = predicate.And(i => i.C_BoxTempCode == searchModel.C_BoxTempCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) predicate = predicate.And(i => i.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_RunStatus)) predicate = predicate.And(i => i.C_RunStatus == searchModel.C_RunStatus);

            // A left join: a box whose template is missing stays in the list, with a null template
            // name and image path.
            var query = from b in DbContext.GetDbSet<TDEV_Box>().AsNoTracking().Where(predicate)
                        from t in DbContext.GetDbSet<TDEV_BoxTemplate>().Where(t => t.C_ID == b.C_BoxTempCode).DefaultIfEmpty()
                        orderby b.I_Sort, b.D_CreateOn descending
                        select new TdevBoxViewModel
                        {
                            C_ID = b.C_ID,
                            C_Name = b.C_Name,
                            C_BoxNo = b.C_BoxNo,
                            C_QRCode = b.C_QRCode,
                            C_ImagePath = t.C_ImagePath,
                            C_MachineCode = b.C_MachineCode,
                            D_ProdDate = b.D_ProdDate,
                            C_BoxTempCode = b.C_BoxTempCode,
                            C_BoxTempName = t.C_Name,
                            C_StoreCode = b.C_StoreCode,
                            I_Sort = b.I_Sort,
                            C_Remark = b.C_Remark,
                            C_CreateBy = b.C_CreateBy,
                            D_CreateOn = b.D_CreateOn,
                            C_LastUpdatedBy = b.C_LastUpdatedBy,
                            D_LastUpdatedOn = b.D_LastUpdatedOn,
                            C_RunStatus = b.C_RunStatus,
                            C_Status = b.C_Status,
                        };
            // The count is taken after all filters and before Page, so TotalCount reports every
            // matching box.
            searchModel.TotalCount = await query.CountAsync();
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.ToListAsync();
        }
    }
}
