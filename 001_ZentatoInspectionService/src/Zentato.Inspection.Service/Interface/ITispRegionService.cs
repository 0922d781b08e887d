using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡更区域
    /// </summary>
    public interface ITispRegionService : IBaseService<TispRegionViewModel>, IBaseServiceById<TispRegionViewModel, Guid>
    {
        /// <summary>
        /// 获取所有区域
        /// </summary>
        Task<IEnumerable<TispRegionViewModel>> GetAllAsync();

        /// <summary>
        /// 根据条件查询巡更区域
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRegionViewModel>> GetByConditionAsync(Expression<Func<TispRegionViewModel, bool>> expression);

        /// <summary>
        /// 修改巡更区域
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TispRegionUpdateViewModel updateModel);

        /// <summary>
        /// 获取绑定相应工单的区域
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRegionViewModel>> GetRegionsConditionAsync(TispRegionSearchModel searchModel);
    }
}
