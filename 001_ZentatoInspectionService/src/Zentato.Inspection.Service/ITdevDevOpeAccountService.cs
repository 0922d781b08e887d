/*
 * Declares the service contract for device operation account records, keyed by Guid through
 * IBaseServiceById. It adds full listing, expression-based filtering and search with a search
 * model. It also covers updates either by code or from a single update model, deletion by string
 * code, and a selection list for configuration.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Tdev_DevOpeAccountReport服务接口
    /// </summary>
    public interface ITdevDevOpeAccountService : IBaseService<TdevDevOpeAccountViewModel>, IBaseServiceById<TdevDevOpeAccountViewModel, Guid>
    {
        #region Tdev_DevOpeAccountReport
        /// <summary>
        /// 获取全部Tdev_DevOpeAccountReport
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<TdevDevOpeAccountViewModel>> GetAllAsync();
        /// <summary>
        /// 根据条件查找数据
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevDevOpeAccountViewModel>> GetByConditionAsync(Expression<Func<TdevDevOpeAccountViewModel, bool>> expression);
        /// <summary>
        /// 更新Tdev_DevOpeAccountReport
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task UpdateAsync(string code, TdevDevOpeAccountUpdateModel updateModel);
        /// <summary>
        /// 更新Tdev_DevOpeAccountReport
        /// </summary>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateDevOpeAccountAsync(TdevDevOpeAccountUpdateModel updateModel);

        /// <summary>
        /// 查询Tdev_DevOpeAccountReport数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevDevOpeAccountViewModel>> GetConditionAsync(TdevDevOpeAccountSearchModel searchModel);
        /// <summary>
        /// Removal here takes a string code, unlike the Guid key used by the members inherited from
        /// the base interfaces.
        /// </summary>
        Task DeleteAsync(string code);
        /// <summary>
        /// Builds DevOpeAccountConfigSelect items from the same search model type that
        /// GetConditionAsync accepts.
        /// </summary>
        Task<List<DevOpeAccountConfigSelect>> GetDevOpeAccountConfigSelectAsync(TdevDevOpeAccountSearchModel searchModel);
        #endregion
    }
}
