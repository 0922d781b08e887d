using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 接口：消息接收人
    /// </summary>    
    public interface ITmtnPushMsgToService : IBaseService<TmtnPushMsgToViewModel>, IBaseServiceById<TmtnPushMsgToViewModel, Guid>
    {
        /// <summary>
        /// 根据异步获取模型
        /// </summary>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnPushMsgToViewModel>> GetAllAsync();
        /// <summary>
        /// 根据异步条件获取模型
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>模型</returns>
        Task<IEnumerable<TmtnPushMsgToViewModel>> GetByConditionAsync(Expression<Func<TmtnPushMsgToViewModel, bool>> expression);
        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="updateModel">更新模型</param>
        /// <returns></returns>
        Task UpdateAsync(string code, TmtnPushMsgToUpdateModel updateModel);
        /// <summary>
        /// 异步根据条件获取
        /// </summary>
        /// <param name="searchModel">搜索模型</param>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnPushMsgToViewModel>> GetConditionAsync(TmtnPushMsgToSearchModel searchModel);
        /// <summary>
        /// 异步删除
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task DeleteAsync(string code);

        /// <summary>
        /// Batch create that takes TmtnPushMsgToViewModel items directly.
        /// CreatePushMsgToHaveListAsync instead takes a TmtnPushMsgToListCreateModel.
        /// </summary>
        Task CreatePushMsgToListAsync(IEnumerable<TmtnPushMsgToViewModel> viewModelList);

        /// <summary>
        /// 创建接收信息的权限用户
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        Task CreatePushMsgToHaveListAsync(TmtnPushMsgToListCreateModel content);

        /// <summary>
        /// 通过站房的code获取有权限的消息接收用户列表
        /// </summary>
        /// <param name="devStoreCode"></param>
        /// <returns></returns>
        Task<IEnumerable<TmtnPushMsgToUserViewModel>> GetPushMsgToUsersByAsync(string devStoreCode);

        /// <summary>
        /// 通过站房的code和用户code获取接收信息列表
        /// </summary>
        /// <param name="devStoreCode"></param>
        /// <param name="userCode"></param>
        /// <returns></returns>
        Task<TmtnUserPushMsgToViewModel> GetPushMsgTosByAsync(string devStoreCode, string userCode);

        /// <summary>
        /// JG推送
        /// </summary>
        /// <param name="pushModel">推送消息</param>
        /// <returns></returns>
        Task<bool> PushAlarmMsgAsync(TpushMsgModel pushModel);
        /// <summary>
        /// Takes a TmtnPushMsgToListDelete model, not the string code that DeleteAsync takes. Like
        /// PushAlarmMsgAsync, it reports its outcome as a bool, so callers must check the result
        /// and not rely only on the task completing.
        /// </summary>
        Task<bool> DeleteByDevPersonIdAsync(TmtnPushMsgToListDelete model);
    }
}
