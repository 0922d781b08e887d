/*
 * Declares the service contract for large screen events. Generic members come from IBaseService
 * and IBaseServiceById keyed by string, and this interface adds batch creation, filtered search
 * and update.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.LGS.Interface
{
    public interface ILargeScreenEventService : IBaseService<LargeScreenEventViewModel>, IBaseServiceById<LargeScreenEventViewModel, string>
    {
        /// <summary>
        /// Takes entity objects, not view models. The status argument defaults to "1" when omitted.
        /// </summary>
        Task CreateListAsync(List<TLGS_LargeScreenEvent> viewModel, string status = "1");
        Task<IEnumerable<LargeScreenEventViewModel>> GetConditionAsync(LargeScreenEventSearch searchModel);
        Task UpdateAsync(LargeScreenEventViewModel viewModel, string Id);
    }
}
