/*
 * Declares the camera service. Beyond the string-keyed base members it covers camera update,
 * disabling and search, camera migration records, and device-camera bindings, plus lookups by
 * AIBox id and by serial.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.VMC.Interface
{
    public interface IVmcCameraService : IBaseService<VmcCameraViewModel>, IBaseServiceById<VmcCameraViewModel, string>
    {
        Task UpdateAsync(VmcCameraViewModel viewModel, string Id);

        Task ForbiddenAsync(string id);

        Task<IEnumerable<VmcCameraViewModel>> GetConditionAsync(VmcCameraSearch searchModel);

        Task<IEnumerable<VmcCameraMigrateViewModel>> GetCameraMigrateConditionAsync(VmcCameraMigrateSearch searchModel);

        /// <summary>
        /// Takes the entity directly, as CreateDevCamera does, instead of a view model.
        /// </summary>
        Task CreateCameraMigrate(TVMC_CameraMigrate content);

        Task CreateDevCamera(TVMC_DevCamera content);

        /// <summary>
        /// Creates bindings from one VmcDevCamera model, whereas CreateDevCamera takes a single
        /// entity.
        /// </summary>
        Task CreateDevCameraList(VmcDevCamera model);

        Task DeleteDevCameraAsync(string id);

        Task<IEnumerable<VmcDevCameraViewModel>> GetDevCameraConditionAsync(VmcDevSearch searchModel);

        /// <summary>
        /// Returns plain strings for the given AIBoxID, not camera models.
        /// </summary>
        Task<List<string>> GetCameraByTDH(string AIBoxID);

        /// <summary>
        /// Returns the TVMC_Camera entity found by serial, not a view model.
        /// </summary>
        Task<TVMC_Camera> GetCameraEntity(string serial);
    }
}
