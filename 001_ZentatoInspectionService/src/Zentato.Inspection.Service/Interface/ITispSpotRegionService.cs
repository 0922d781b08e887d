using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡更点巡更区域
    /// </summary>
    public interface ITispSpotRegionService : IBaseService<TispSpotsRegionViewModel>, IBaseServiceById<TispSpotsRegionViewModel, Guid>
    {
        /// <summary>
        /// 根据条件查询巡更点区域
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotsRegionViewModel>> GetByConditionAsync(Expression<Func<TispSpotsRegionViewModel, bool>> expression);

        /// <summary>
        /// 根据用户Id分页获取巡更点
        /// </summary>
        /// <param name="searchViewModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotsRegionViewModel>> GetSpotRegionsAsyncByPage(TispSpotRegionSearchModel searchViewModel);
        /// <summary>
        /// 根据用户Id分页获取巡更点
        /// </summary>
        /// <param name="searchViewModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotsRegionViewModel>> GetSpotsRegionAsyncByPage(TispSpotRegionSearchModel searchViewModel);
        /// <summary>
        /// 修改巡更时间和备注
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TispContentUpdateViewModel updateModel);

        /// <summary>
        /// 关联驻点区域
        /// </summary>
        /// <returns></returns>
        Task CreateSpotsRegionsAsync(TispSpotRegionCreateViewModel viewModel);
    }
}
