/*
 * Builds the filtered, joined camera list for display. Text fields in the search model add exact
 * or contains conditions. An organisation GUID restricts cameras to that organisation's stores,
 * and a device code restricts them to cameras linked to that device; all conditions are combined
 * with AND. The cameras are then left-joined to template, store and type code detail, ordered, and
 * passed with the search model to ToSearchPageAsync.
 */
using System;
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
    public interface IVmcCameraRepository : IRepositoryBase<TVMC_Camera>
    {
        Task<IEnumerable<VmcCameraViewModel>> GetConditionAsync(VmcCameraSearch searchModel);
    }

    public class VmcCameraRepository : RepositoryBase<TVMC_Camera>, IVmcCameraRepository
    {
        public VmcCameraRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<VmcCameraViewModel>> GetConditionAsync(VmcCameraSearch searchModel)
        {
            // An empty search model leaves the predicate true and returns every camera.
            var predicate = PredicateBuilder.New<TVMC_Camera>(true);
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(t => t.C_ID == searchModel.C_ID);
            // Name and camera number use Contains; the other text fields must match exactly.
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(t => t.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_CameraNo)) predicate = predicate.And(t => t.C_CameraNo.Contains(searchModel.C_CameraNo));
            if (!string.IsNullOrEmpty(searchModel.C_CameraTempCode)) predicate = predicate.And(t => t.C_CameraTempCode == searchModel.C_CameraTempCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) predicate = predicate.And(t => t.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_Type)) predicate = predicate.And(t => t.C_Type == searchModel.C_Type);
            if (!string.IsNullOrEmpty(searchModel.C_RunStatus)) predicate = predicate.And(t => t.C_RunStatus == searchModel.C_RunStatus);
            if (!string.IsNullOrEmpty(searchModel.C_Status)) predicate = predicate.And(t => t.C_Status == searchModel.C_Status);
            // An organisation code that is empty or not a GUID adds no condition, rather than
            // matching nothing.
            if (Guid.TryParse(searchModel.C_OrgCode, out var orgCode))
            {
                // This stays an unexecuted query, so the store list becomes a subquery inside the
                // camera query instead of a separate round trip.
                var stores = DbContext.GetDbSet<TPNT_StoreOrg>().Where(o => o.C_OrgCode == orgCode).Select(o => o.C_StoreCode);
                predicate = predicate.And(t => stores.Contains(t.C_StoreCode));
            }
            if (!string.IsNullOrEmpty(searchModel.C_DevCode))
            {
                // Selects the cameras linked to the device through TVMC_DevCamera. A device with
                // no links makes the result empty.
                var cameras = DbContext.GetDbSet<TVMC_DevCamera>().Where(d => d.C_DevStoreCode == searchModel.C_DevCode).Select(d => d.C_CameraCode);
                predicate = predicate.And(t => cameras.Contains(t.C_ID));
            }

            // Store ids are compared as text against the string store code. Type detail is matched
            // by code only, so a code in several detail rows repeats the camera once per row. Rows
            // come lowest I_Sort first, then newest first.
            var query = from c in DbContext.GetDbSet<TVMC_Camera>().AsNoTracking().Where(predicate)
                        join tp in DbContext.GetDbSet<TVMC_CameraTemplate>().AsNoTracking() on c.C_CameraTempCode equals tp.C_ID into templates
                        from tp in templates.DefaultIfEmpty()
                        join s in DbContext.GetDbSet<TPNT_Store>().AsNoTracking() on c.C_StoreCode equals s.C_ID.ToString() into stores
                        from s in stores.DefaultIfEmpty()
                        join code in DbContext.GetDbSet<TBDM_CodeDetail>().AsNoTracking() on c.C_Type equals code.C_Code into codes
                        from code in codes.DefaultIfEmpty()
                        orderby c.I_Sort, c.D_CreateOn descending
                        select new VmcCameraViewModel
                        {
                            // A missing template, store or type detail leaves the matching name or
                            // value null.
                            C_ID = c.C_ID, C_Name = c.C_Name, C_CameraNo = c.C_CameraNo, C_QRCode = c.C_QRCode, C_MachineCode = c.C_MachineCode,
                            D_ProdDate = c.D_ProdDate, C_CameraTempCode = c.C_CameraTempCode, C_CameraTempName = tp.C_Name, C_StoreCode = c.C_StoreCode,
                            C_StoreName = s.C_Name, C_Type = c.C_Type, C_TypeName = code.C_Name, TypeValue = code.C_Value, C_SnapURL = c.C_SnapURL,
                            C_VideoURL = c.C_VideoURL, C_M3u8URL = c.C_M3u8URL, C_Serial = c.C_Serial, C_CameraCode = c.C_CameraCode, I_Sort = c.I_Sort,
                            C_Remark = c.C_Remark, C_CreateBy = c.C_CreateBy, D_CreateOn = c.D_CreateOn, C_LastUpdatedBy = c.C_LastUpdatedBy,
                            D_LastUpdatedOn = c.D_LastUpdatedOn, C_RunStatus = c.C_RunStatus, C_Status = c.C_Status,
                        };
            return await query.ToSearchPageAsync(searchModel);
        }
    }
}
