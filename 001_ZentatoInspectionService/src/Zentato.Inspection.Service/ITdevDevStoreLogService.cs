/*
 * Declares the service contract for store log records, keyed by Guid through IBaseServiceById. It
 * adds full listing, filtering with an expression over the view model, search with
 * TdevDevStoreLogSearchModel, and update by string code.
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
    /// Tdev_boxLogReport服务接口
    /// </summary>
    public interface ITdevDevStoreLogService : IBaseService<TdevDevStoreLogViewModel>, IBaseServiceById<TdevDevStoreLogViewModel, Guid>
    {
        #region Tdev_boxLogReport
        /// <summary>
        /// 获取全部Tdev_boxLogReport
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<TdevDevStoreLogViewModel>> GetAllAsync();
        /// <summary>
        /// 根据条件查找数据
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevDevStoreLogViewModel>> GetByConditionAsync(Expression<Func<TdevDevStoreLogViewModel, bool>> expression);
        /// <summary>
        /// 更新Tdev_boxLogReport
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task UpdateAsync(string code, TdevDevStoreLogUpdateModel updateModel);

        /// <summary>
        /// 查询Tdev_boxLogReport数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevDevStoreLogViewModel>> GetConditionAsync(TdevDevStoreLogSearchModel searchModel);
        /// <summary>
        /// Deletion is keyed by a string code rather than the Guid id used by the inherited
        /// members.
        /// </summary>
        Task DeleteAsync(string code);
        #endregion
    }
}
