using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    ///  巡检内容
    /// </summary>
    public interface ITispContentService : IBaseService<TispContentViewModel>, IBaseServiceById<TispContentViewModel, Guid>
    {
        /// <summary>
        /// 添加巡检内容 
        /// </summary>
        /// <param name="Content"></param>
        /// <returns></returns>
        Task<bool> CreateIspContent(List<TISP_Content> contentArray, List<TISP_ContentGroup> contentGroupArray, List<TISP_ContentGroupItem> groupItemArray);

        /// <summary>
        /// 获取巡检所有数据
        /// </summary>
        Task<IEnumerable<TispContentViewModel>> GetAllAsync(string storeCode);

        /// <summary>
        /// 通过条件获取巡检
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TispContentViewModel>> GetByConditionAsync(Expression<Func<TispContentViewModel, bool>> expression);

        /// <summary>
        /// 根据id修改巡检
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(Guid id, TispContentUpdateViewModel updateModel);

        /// <summary>
        /// 通过条件获取巡检
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispContentViewModel>> GetContentsConditionAsync(TispContentSearchModel searchModel);

    }
}
