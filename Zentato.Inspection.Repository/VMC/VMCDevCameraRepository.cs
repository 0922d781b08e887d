/*
 * Handles the links between devices and cameras. One method removes every link of a device, and
 * the other builds a filtered, joined list for display. The list query starts from the link rows
 * and left-joins the camera, the device and the code detail for the camera type. It then hands the
 * ordered query with the search model to ToSearchPageAsync.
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
    public interface IVMCDevCameraRepository : IRepositoryBase<TVMC_DevCamera>
    {
        Task<bool> DeleteBYDevStoreCode(string devStoreCode);
        Task<IEnumerable<VmcDevCameraViewModel>> GetConditionAsync(VmcDevSearch searchModel);
    }

    public class VMCDevCameraRepository : RepositoryBase<TVMC_DevCamera>, IVMCDevCameraRepository
    {
        public VMCDevCameraRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 删除设备的全部摄像头关联（没有关联也算成功）
        /// </summary>
        public async Task<bool> DeleteBYDevStoreCode(string devStoreCode)
        {
            // A tracked load, so the base RemoveRangeAsync receives entities the context knows.
            var devCameras = await DbContext.GetDbSet<TVMC_DevCamera>().Where(t => t.C_DevStoreCode == devStoreCode).ToListAsync();
            await RemoveRangeAsync(devCameras);
            // True is returned once RemoveRangeAsync finishes, whatever it removed.
            return true;
        }

        public async Task<IEnumerable<VmcDevCameraViewModel>> GetConditionAsync(VmcDevSearch searchModel)
        {
            // Starting from true, an empty search model applies no filter. Each non-empty field
            // adds an exact-match AND condition.
            var predicate = PredicateBuilder.New<TVMC_DevCamera>(true);
            if (!string.IsNullOrEmpty(searchModel.C_Status)) predicate = predicate.And(t => t.C_Status == searchModel.C_Status);
            if (!string.IsNullOrEmpty(searchModel.C_CameraCode)) predicate = predicate.And(t => t.C_CameraCode == searchModel.C_CameraCode);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode)) predicate = predicate.And(t => t.C_DevStoreCode == searchModel.C_DevStoreCode);

            // The code detail is matched on the code alone, so a type code present in several
            // detail rows yields one result row per detail row. Rows come newest first, and equal
            // timestamps have no fixed order.
            var query = from d in DbContext.GetDbSet<TVMC_DevCamera>().AsNoTracking().Where(predicate)
                        join c in DbContext.GetDbSet<TVMC_Camera>().AsNoTracking() on d.C_CameraCode equals c.C_ID into cameras
                        from c in cameras.DefaultIfEmpty()
                        join s in DbContext.GetDbSet<TDEV_DevStore>().AsNoTracking() on d.C_DevStoreCode equals s.C_ID into devStores
                        from s in devStores.DefaultIfEmpty()
                        join code in DbContext.GetDbSet<TBDM_CodeDetail>().AsNoTracking() on c.C_Type equals code.C_Code into codes
                        from code in codes.DefaultIfEmpty()
                        orderby d.D_CreateOn descending
                        select new VmcDevCameraViewModel
                        {
                            // When the camera, device or type detail is missing, its columns stay
                            // null, but the link row itself is kept.
                            C_ID = d.C_ID, C_CameraCode = d.C_CameraCode, C_CameraName = c.C_Name, C_CameraNo = c.C_CameraNo, C_Serial = c.C_Serial,
                            C_CameraType = c.C_Type, C_CameraTypeValue = code.C_Value, C_RunStatus = c.C_RunStatus, C_CameraStatus = c.C_Status,
                            C_VideoURL = c.C_VideoURL, C_DevStoreCode = d.C_DevStoreCode, C_DevStoreName = s.C_Name, C_NumberCode = s.C_NumberCode,
                            F_ShootingTime = d.F_ShootingTime, C_Status = d.C_Status, C_CreateBy = d.C_CreateBy, D_CreateOn = d.D_CreateOn, C_Creator = d.C_Creator,
                        };
            return await query.ToSearchPageAsync(searchModel);
        }
    }
}
