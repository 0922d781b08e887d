/*
 * Declares the role-to-hand link service, keyed by Guid rather than string. It adds create, pair
 * delete and a per-role listing.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.SYS.Interface
{
    public interface ITsysRoleHandServices : IBaseService<TSYSRoleHandViewModel>, IBaseServiceById<TSYSRoleHandViewModel, Guid>
    {
        Task CreateAsync(AddRoleHandModel viewModel);

        /// <summary>
        /// A link is identified by its hand and role codes together.
        /// </summary>
        Task DeleteRoleHandAsync(Guid handCode, Guid roleCode);

        /// <summary>
        /// Returns TSYSRoleHandModel, not the TSYSRoleHandViewModel used by the base members.
        /// </summary>
        Task<IEnumerable<TSYSRoleHandModel>> GetRoleHandListAsync(Guid roleId);
    }
}
