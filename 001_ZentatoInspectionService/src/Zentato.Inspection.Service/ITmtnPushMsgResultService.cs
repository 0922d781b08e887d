using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 接口：接收消息结果
    /// </summary>    
    public interface ITmtnPushMsgResultService : IBaseService<TmtnPushMsgResultViewModel>, IBaseServiceById<TmtnPushMsgResultViewModel, string>
    {
        /// <summary>
        /// 根据异步获取模型
        /// </summary>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnPushMsgResultViewModel>> GetAllAsync();
        /// <summary>
        /// 根据异步条件获取模型
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>模型</returns>
        Task<IEnumerable<TmtnPushMsgResultViewModel>> GetByConditionAsync(Expression<Func<TmtnPushMsgResultViewModel, bool>> expression);
        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="updateModel">更新模型</param>
        /// <returns></returns>
        Task UpdateAsync(string code, TmtnPushMsgResultUpdateModel updateModel);
        /// <summary>
        /// 异步根据条件获取
        /// </summary>
        /// <param name="searchModel">搜索模型</param>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnPushMsgResultViewModel>> GetConditionAsync(TmtnPushMsgResultSearchModel searchModel);
        /// <summary>
        /// 异步删除
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task DeleteAsync(string code);
        /// <summary>
        /// 获取预警消息数量统计
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<DevAlarmCount> GetPushMsgResultContentAsync(TmtnPushMsgResultSearchModel searchModel);
        /// <summary>
        /// 更改确认状态
        /// </summary>
        /// <param name="msgCode"></param>
        /// <param name="Status"></param>
        /// <returns></returns>
        Task UpdateStatusAsync(string msgCode, string Status, string userId);
    }
}
