using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡更点人员
    /// </summary>
    public interface ITispSpotUserService : IBaseService<TispSpotUserViewModel>, IBaseServiceById<TispSpotUserViewModel, Guid>
    {
        /// <summary>
        /// 获取所有巡更点人员
        /// </summary>
        Task<IEnumerable<TispSpotUserViewModel>> GetAllAsync();

        /// <summary>
        /// 根据条件查询巡更点人员
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotUserViewModel>> GetByConditionAsync(Expression<Func<TispSpotUserViewModel, bool>> expression);

        /// <summary>
        /// 修改巡更点人员
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TispSpotUserUpdateViewModel updateModel);

        /// <summary>
        /// 根据Id查找spotUsers
        /// </summary>
        /// <param name="spotId"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotUserViewModel>> GetBySpotIdAsync(Guid spotId);
        /// <summary>
        /// 根据用户Id查找spotUsers
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        Task<IEnumerable<TispUserStoreRouteSpotViewModel>> GetByUserIdAsync(Guid userId);

        /// <summary>
        /// 分页获取
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotUserViewModel>> GetAsyncByPage(int pageSize, int pageIndex);

        /// <summary>
        /// 根据用户Id分页获取
        /// </summary>
        /// <param name="searchViewModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotUsersViewModel>> GetSpotUsersAsyncByPage(TispSpotUserSearchModel searchViewModel);
        /// <summary>
        /// 批量插入
        /// </summary>
        /// <returns></returns>
        Task CreateSpotsUsersAsync(TispSpotUserCreateViewModel viewModel);

        /// <summary>
        /// 单个插入
        /// </summary>
        /// <returns></returns>
        Task CreateSpotsUserAsync(TispSpotUserCreateViewModel viewModel);

        /// <summary>
        /// 分页查询IOT
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        Task<IEnumerable<TispSpotUsersViewModel>> GetSpotUsersAsyncByPage(int pageSize, int pageIndex);
    }
}
