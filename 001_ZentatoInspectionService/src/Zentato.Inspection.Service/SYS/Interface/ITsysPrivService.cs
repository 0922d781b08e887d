/*
 * Declares the privilege service. It inherits only the string-keyed IBaseServiceById, not
 * IBaseService, and adds create, status change, update and a tree query.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.SYS.Interface
{
    public interface ITsysPrivService : IBaseServiceById<TsysPrivViewModel, string>
    {
        Task CreateOneAsync(TsysPrivViewModel viewModel);

        /// <summary>
        /// Only the id is passed, so the caller supplies no target status.
        /// </summary>
        Task UpdateStatusAsync(string id);

        Task UpdateOneAsync(string id, TsysPrivViewModel updateModel);

        Task<List<TsysPrivTreeModel>> GetPrivTree(TsysPrivSearch model);
    }
}
