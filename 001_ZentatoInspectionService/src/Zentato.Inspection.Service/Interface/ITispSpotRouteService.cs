using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡更点巡更线路
    /// </summary>
    public interface ITispSpotRouteService : IBaseService<TispSpotsRouteViewModel>, IBaseServiceById<TispSpotsRouteViewModel, Guid>
    {
        /// <summary>
        /// 根据条件查询巡更点线路
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotsRouteViewModel>> GetByConditionAsync(Expression<Func<TispSpotsRouteViewModel, bool>> expression);

        /// <summary>
        /// 根据用户Id分页获取巡更点线路
        /// </summary>
        /// <param name="searchViewModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotsRouteViewModel>> GetSpotRoutesAsyncByPage(TispSpotRouteSearchModel searchViewModel);
        /// <summary>
        /// 根据用户Id分页获取巡更点线路
        /// </summary>
        /// <param name="searchViewModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotsRouteViewModel>> GetSpotsRouteAsyncByPage(TispSpotRouteSearchModel searchViewModel);
        /// <summary>
        /// 修改备注
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TispContentUpdateViewModel updateModel);

        /// <summary>
        /// 关联驻点区域
        ///  </summary>
        /// <returns></returns>
        Task CreateSpotsRoutesAsync(TispSpotRouteCreateViewModel viewModel);
    }
}
