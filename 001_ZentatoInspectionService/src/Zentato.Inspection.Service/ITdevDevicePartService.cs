using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 接口：设备元件信息
    /// </summary>    
    public interface ITdevDevicePartService : IBaseService<TdevDevicePartViewModel>, IBaseServiceById<TdevDevicePartViewModel, Guid>
    {
        /// <summary>
        /// 根据异步获取模型
        /// </summary>
        /// <returns>模型集</returns>
        Task<IEnumerable<TdevDevicePartViewModel>> GetAllAsync();
        /// <summary>
        /// 根据异步条件获取模型
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>模型</returns>
        Task<IEnumerable<TdevDevicePartViewModel>> GetByConditionAsync(Expression<Func<TdevDevicePartViewModel, bool>> expression);
        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="updateModel">更新模型</param>
        /// <returns></returns>
        Task UpdateAsync(string code, TdevDevicePartUpdateModel updateModel);
        /// <summary>
        /// 异步根据条件获取
        /// </summary>
        /// <param name="searchModel">搜索模型</param>
        /// <returns>模型集</returns>
        Task<IEnumerable<TdevDevicePartViewModel>> GetConditionAsync(TdevDevicePartSearchModel searchModel);
        /// <summary>
        /// 异步删除
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task DeleteAsync(string code);
    }
}
