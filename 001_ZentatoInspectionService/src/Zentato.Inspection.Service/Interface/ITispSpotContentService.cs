using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡更点内容
    /// </summary>
    public interface ITispSpotContentService : IBaseService<TispSpotContentViewModel>, IBaseServiceById<TispSpotContentViewModel, Guid>
    {
        /// <summary>
        /// 获取所有内容
        /// </summary>
        Task<IEnumerable<TispSpotContentViewModel>> GetAllAsync();

        /// <summary>
        /// 根据条件查询巡更点内容
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotContentViewModel>> GetByConditionAsync(Expression<Func<TispSpotContentViewModel, bool>> expression);

        /// <summary>
        /// 修改巡更点内容
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TispSpotContentUpdateViewModel updateModel);
        /// <summary>
        /// 根据巡更点id查询内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        IEnumerable<TispContentViewModel> GetBySpotIdAsync(Guid id);
    }
}
