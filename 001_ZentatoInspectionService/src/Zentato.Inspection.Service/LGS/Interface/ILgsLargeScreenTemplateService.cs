/*
 * Declares the service contract for large screen templates. It builds on the string-keyed base
 * services and adds a filtered query driven by LargeScreenTemplateSearch plus an update.
 */
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.LGS.Interface
{
    public interface ILgsLargeScreenTemplateService : IBaseService<LGS_LargeScreenTemplateViewModel>, IBaseServiceById<LGS_LargeScreenTemplateViewModel, string>
    {
        Task<IEnumerable<LGS_LargeScreenTemplateViewModel>> GetConditionAsync(LargeScreenTemplateSearch searchModel);
        /// <summary>
        /// The model comes first and the id second, the reverse of
        /// ITmtnAlarmOrderService.UpdateAsync.
        /// </summary>
        Task UpdateAsync(LGS_LargeScreenTemplateViewModel viewModel, string Id);
    }
}
