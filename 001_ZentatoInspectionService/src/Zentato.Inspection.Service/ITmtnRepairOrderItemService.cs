using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 接口：报修单内容(检修)
    /// </summary>    
    public interface ITmtnRepairOrderItemService : IBaseService<TmtnRepairOrderItemViewModel>, IBaseServiceById<TmtnRepairOrderItemViewModel, Guid>
    {
        /// <summary>
        /// 根据异步获取模型
        /// </summary>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnRepairOrderItemViewModel>> GetAllAsync();
        /// <summary>
        /// 根据异步条件获取模型
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>模型</returns>
        Task<IEnumerable<TmtnRepairOrderItemViewModel>> GetByConditionAsync(Expression<Func<TmtnRepairOrderItemViewModel, bool>> expression);
        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="updateModel">更新模型</param>
        /// <returns></returns>
        Task UpdateAsync(string code, TmtnRepairOrderItemUpdateModel updateModel);
        /// <summary>
        /// 异步根据条件获取
        /// </summary>
        /// <param name="searchModel">搜索模型</param>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnRepairOrderItemViewModel>> GetConditionAsync(TmtnRepairOrderItemSearchModel searchModel);

        /// <summary>
        /// 通过报修单项Id和角色Id (设备Id找报修单详情中的设备Id)和，三者角色分类
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="repairId"></param>
        /// <returns></returns>
        Task<TmtnRepairOrderItemDetailViewMode> GetRepairOrderItemAsync(string devId, string repairId);

        /// <summary>
        /// Takes the key as a string while this interface's by-id key is Guid.
        /// </summary>
        Task DeleteAsync(string code);

        /// <summary>
        /// 创建报修检修单
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        Task CreateRepairOrderItemAsync(TmtnRepairOrderItemViewModel content);
    }
}
