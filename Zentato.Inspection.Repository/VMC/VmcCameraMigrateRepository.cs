/*
 * Lists camera migration records with optional filters on camera code and name. Each record is
 * given the names of both the store the camera left and the store it moved to. The same store
 * query is joined twice under different names, and the result goes with the search model to
 * ToSearchPageAsync.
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
    public interface IVmcCameraMigrateRepository : IRepositoryBase<TVMC_CameraMigrate>
    {
        Task<IEnumerable<VmcCameraMigrateViewModel>> GetConditionAsync(VmcCameraMigrateSearch searchModel);
    }

    public class VmcCameraMigrateRepository : RepositoryBase<TVMC_CameraMigrate>, IVmcCameraMigrateRepository
    {
        public VmcCameraMigrateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<VmcCameraMigrateViewModel>> GetConditionAsync(VmcCameraMigrateSearch searchModel)
        {
            // With no filter set, every record matches. The camera code must match exactly, while
            // the name only needs to contain the text.
            var predicate = PredicateBuilder.New<TVMC_CameraMigrate>(true);
            if (!string.IsNullOrEmpty(searchModel.C_CameraCode)) predicate = predicate.And(t => t.C_CameraCode == searchModel.C_CameraCode);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(t => t.C_Name.Contains(searchModel.C_Name));

            // Kept as an unexecuted query, so using it in both joins below still produces a single
            // database query.
            var stores = DbContext.GetDbSet<TPNT_Store>().AsNoTracking();
            // Store ids are compared as text against the string codes. Records come newest first.
            var query = from m in DbContext.GetDbSet<TVMC_CameraMigrate>().AsNoTracking().Where(predicate)
                        join last in stores on m.C_LastStoreCode equals last.C_ID.ToString() into lasts
                        from last in lasts.DefaultIfEmpty()
                        join current in stores on m.C_CurrentStoreCode equals current.C_ID.ToString() into currents
                        from current in currents.DefaultIfEmpty()
                        orderby m.D_CreateOn descending
                        select new VmcCameraMigrateViewModel
                        {
                            // A missing store leaves its name null without dropping the record.
                            C_ID = m.C_ID, C_Name = m.C_Name, C_CameraCode = m.C_CameraCode, C_LastStoreCode = m.C_LastStoreCode, C_LastStoreName = last.C_Name,
                            C_CurrentStoreCode = m.C_CurrentStoreCode, C_CurrentStoreName = current.C_Name, C_Remark = m.C_Remark,
                            C_CreateBy = m.C_CreateBy, D_CreateOn = m.D_CreateOn,
                        };
            return await query.ToSearchPageAsync(searchModel);
        }
    }
}
