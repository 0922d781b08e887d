using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.LGS.Interface
{
    /// <summary>
    /// 大屏管理
    /// </summary>
    public interface ILargeScreenControlService : IBaseService<LargeScreenControlViewModel>, IBaseServiceById<LargeScreenControlViewModel, string>
    {
        /// <summary>
        /// 根据条件查询大屏管理
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<LargeScreenControlViewModel>> GetConditionAsync(LargeScreenControlSearch searchModel);

        /// <summary>
        /// 修改大屏控制
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="Id"></param>
        /// <returns></returns>
        Task UpdateAsync(LargeScreenControlViewModel viewModel, string Id);
        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        Task SaveAsync(List<LargeScreenControlViewModel> viewModel);

        /// <summary>
        /// 根据大屏Code删除
        /// </summary>
        /// <param name="LargeScreenCode"></param>
        /// <returns></returns>
        Task DeleteByLargeScreenCodeAsync(string LargeScreenCode);
    }
}
