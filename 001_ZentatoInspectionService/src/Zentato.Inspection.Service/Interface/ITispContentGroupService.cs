using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡检内容分组
    /// </summary>
    public interface ITispContentGroupService : IBaseService<TispContentGroupViewModel>, IBaseServiceById<TispContentGroupViewModel, Guid>
    {
        /// <summary>
        /// 条件获取巡检内容分组
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TispContentGroupViewModel>> GetContentGroupsAsync(TispContentGroupsSearchModel searchModel);

        /// <summary>
        /// 获取所有巡检内容分组
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<TispContentGroupViewModel>> GetAllAsync();

        /// <summary>
        /// 更新巡检内容分组
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TispContentUpdateGroupViewModel updateModel);

    }
}
