using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Tdev_DevSpot服务接口
    /// </summary>
    public interface ITdevDevSpotService : IBaseService<TdevDevSpotViewModel>, IBaseServiceById<TdevDevSpotViewModel, Guid>
    {
        #region Tdev_DevSpot
        /// <summary>
        /// 获取全部Tdev_DevSpot
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<TdevDevSpotViewModel>> GetAllAsync();
        /// <summary>
        /// 根据条件查找数据
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevDevSpotViewModel>> GetByConditionAsync(Expression<Func<TdevDevSpotViewModel, bool>> expression);
        /// <summary>
        /// 更新Tdev_DevSpot
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task UpdateAsync(string code, TdevDevSpotUpdateModel updateModel);
        /// <summary>
        /// 更新Tdev_DevSpot
        /// </summary>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateDevSpotAsync(TdevDevSpotsUpdateModel updateModel);
        /// <summary>
        /// 查询Tdev_DevSpot数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevDevSpotViewModel>> GetConditionAsync(TdevDevSpotSearchModel searchModel);
        /// <summary>
        /// Deletes by the string code, although the key type declared through IBaseServiceById for
        /// this interface is Guid.
        /// </summary>
        Task DeleteAsync(string code);
        #endregion
    }
}
