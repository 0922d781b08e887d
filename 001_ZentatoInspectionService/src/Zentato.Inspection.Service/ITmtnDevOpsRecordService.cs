/*
 * Declares the awaitable contract for operation records on top of the base services, whose by-id
 * interface is parameterised with Guid. Beyond the single-record members it adds batch create and
 * update through list models, and detail reads by search model or by a record id passed as a
 * string. Detail rows with images come back either flat or as nested lists, so a caller chooses
 * the shape it needs.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 接口：运维记录
    /// </summary>    
    public interface ITmtnDevOpsRecordService : IBaseService<TmtnDevOpsRecordViewModel>, IBaseServiceById<TmtnDevOpsRecordViewModel, Guid>
    {
        /// <summary>
        /// 根据异步获取模型
        /// </summary>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnDevOpsRecordViewModel>> GetAllAsync();
        /// <summary>
        /// 根据异步条件获取模型
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>模型</returns>
        Task<IEnumerable<TmtnDevOpsRecordViewModel>> GetByConditionAsync(Expression<Func<TmtnDevOpsRecordViewModel, bool>> expression);
        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="updateModel">更新模型</param>
        /// <returns></returns>
        Task UpdateAsync(string code, TmtnDevOpsRecordUpdateModel updateModel);
        /// <summary>
        /// 异步根据条件获取
        /// </summary>
        /// <param name="searchModel">搜索模型</param>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnDevOpsRecordViewModel>> GetConditionAsync(TmtnDevOpsRecordSearchModel searchModel);
        /// <summary>
        /// 异步删除
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task DeleteAsync(string code);

        /// <summary>
        /// The only create member here that hands back a value: a string from a list create model.
        /// </summary>
        Task<string> CreateDevOpsRecordListAsync(TmtnDevOpsRecordListCreateModel model);

        /// <summary>
        /// The batch update returns nothing, and "Updata" is spelled this way in the contract, so
        /// callers and implementations must match it exactly.
        /// </summary>
        Task UpdataDevOpsRecordListAsync(TmtnDevOpsRecordListUpdataModel model);
        Task<IEnumerable<TmtnDevOpsRecordDetailViewModel>> GetRecordsConditionAsync(TmtnDevOpsRecordDetailSearchModel searchModel);

        Task<IEnumerable<TmtnDevOpsDetailViewModel>> GetDevOpsAsync(TmtnDevOpsDetailSearchModel searchModel);

        /// <summary>
        /// Returns a list of inner lists of detail-with-image rows, which the name says are
        /// grouped; the type alone does not say how groups are ordered.
        /// </summary>
        Task<List<List<TmtnDevOpsRecordDetailWithImageViewModel>>> GetRecordItemsGroupByRecordIdAsync(string recordId);
        /// <summary>
        /// Flat form of the grouped read above, taking the same recordId string and returning one
        /// sequence.
        /// </summary>
        Task<IEnumerable<TmtnDevOpsRecordDetailWithImageViewModel>> GetRecordItemsByRecordIdAsync(string recordId);
    }
}
