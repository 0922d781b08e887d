using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡更线路
    /// </summary>
    public interface ITispRouteService : IBaseService<TispRouteViewModel>, IBaseServiceById<TispRouteViewModel, Guid>
    {
        /// <summary>
        /// 获取所有线路
        /// </summary>
        Task<IEnumerable<TispRouteViewModel>> GetAllAsync();

        /// <summary>
        /// 根据条件查询巡更线路
        /// </summary>
        Task<IEnumerable<TispRouteViewModel>> GetByConditionAsync(Expression<Func<TispRouteViewModel, bool>> expression);

        /// <summary>
        /// 修改巡更线路
        /// </summary>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TispRouteUpdateViewModel updateModel);

        /// <summary>
        /// 获取相应区域下的巡更线路
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRouteViewModel>> GetRoutesConditionAsync(TispRouteSearchModel searchModel);
    }
}
