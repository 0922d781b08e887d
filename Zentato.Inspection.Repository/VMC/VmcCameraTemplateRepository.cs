/*
 * Lists camera templates for display, filtered by optional id, name and status and enriched with
 * the creator's name. The creator is found by comparing the stored creator text with each user id
 * as text. The ordered query then goes with the search model to ToSearchPageAsync.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.LGS;

namespace Zentato.Inspection.Repository.VMC.Interface
{
    public interface IVmcCameraTemplateRepository : IRepositoryBase<TVMC_CameraTemplate>
    {
        Task<IEnumerable<VmcCameraTemplateViewModel>> GetConditionAsync(VmcCameraTemplateSearch searchModel);
    }

    public class VmcCameraTemplateRepository : RepositoryBase<TVMC_CameraTemplate>, IVmcCameraTemplateRepository
    {
        public VmcCameraTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<VmcCameraTemplateViewModel>> GetConditionAsync(VmcCameraTemplateSearch searchModel)
        {
            // With every filter empty, the predicate stays true and all templates are returned. Id
            // and status match exactly, and the name matches by Contains.
            var predicate = PredicateBuilder.New<TVMC_CameraTemplate>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(t => t.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(t => t.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_Status)) predicate = predicate.And(t => t.C_Status == searchModel.C_Status);

            // The user id is converted to text to match C_CreateBy. Rows come lowest I_Sort first,
            // then newest first.
            var query = from t in DbContext.GetDbSet<TVMC_CameraTemplate>().AsNoTracking().Where(predicate)
                        join u in DbContext.GetDbSet<TSYS_User>().AsNoTracking() on t.C_CreateBy equals u.C_UserID.ToString() into users
                        from u in users.DefaultIfEmpty()
                        orderby t.I_Sort, t.D_CreateOn descending
                        select new VmcCameraTemplateViewModel
                        {
                            // A creator with no matching user keeps the template and leaves
                            // C_CreateName null.
                            C_ID = t.C_ID, C_Name = t.C_Name, C_QRCode = t.C_QRCode, C_Marker = t.C_Marker, C_ProdArea = t.C_ProdArea,
                            C_Manufacturer = t.C_Manufacturer, C_ImagePath = t.C_ImagePath, C_IconPath = t.C_IconPath, C_ThreeDPath = t.C_ThreeDPath,
                            C_Parameter = t.C_Parameter, C_Contacts = t.C_Contacts, C_ContactPhone = t.C_ContactPhone, C_OfficialWebsiteUrl = t.C_OfficialWebsiteUrl,
                            I_ValiDays = t.I_ValiDays, I_Sort = t.I_Sort, C_Remark = t.C_Remark, C_CreateBy = t.C_CreateBy, C_CreateName = u.C_Name,
                            D_CreateOn = t.D_CreateOn, C_LastUpdatedBy = t.C_LastUpdatedBy, D_LastUpdatedOn = t.D_LastUpdatedOn, C_Status = t.C_Status,
                        };
            // The shaped query runs only when ToSearchPageAsync executes it with the search model.
            return await query.ToSearchPageAsync(searchModel);
        }
    }
}
