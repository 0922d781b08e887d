/*
 * Declares the camera template service. It uses the string-keyed base members and adds update,
 * disabling and a filtered search, matching the first three members of IVmcCameraService.
 */
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.VMC.Interface
{
    public interface IVmcCameraTemplateService : IBaseService<VmcCameraTemplateViewModel>, IBaseServiceById<VmcCameraTemplateViewModel, string>
    {
        /// <summary>
        /// The model comes first and the id second.
        /// </summary>
        Task UpdateAsync(VmcCameraTemplateViewModel viewModel, string Id);

        Task ForbiddenAsync(string id);

        Task<IEnumerable<VmcCameraTemplateViewModel>> GetConditionAsync(VmcCameraTemplateSearch searchModel);
    }
}
