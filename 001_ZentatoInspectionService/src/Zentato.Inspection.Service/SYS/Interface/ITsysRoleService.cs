/*
 * Declares the role service, keyed by Guid. Creates and updates take separate models, while reads
 * return TsysRoleViewModel or, per license, TsysRoleOrgLicenseViewModel.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.SYS;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.SYS.Interface
{
    public interface ITsysRoleService : IBaseService<TsysRoleViewModel>, IBaseServiceById<TsysRoleViewModel, Guid>
    {
        Task CreateAsync(TsysRoleCreateViewModel viewModel);

        Task<IEnumerable<TsysRoleViewModel>> GetAllAsync();

        /// <summary>
        /// Filters on both license code and status, each passed as a string.
        /// </summary>
        Task<IEnumerable<TsysRoleOrgLicenseViewModel>> GetBylicenseCodeAsync(string licenseCode, string status);

        /// <summary>
        /// The id comes first here, unlike the model-first updates in the LGS and VMC services.
        /// </summary>
        Task UpdateAsync(Guid id, TsysRoleUpdateViewModel updateModel);
    }
}
