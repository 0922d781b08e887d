/*
 * Declares the awaitable contract for dispatched ops tasks on top of the base services, whose
 * by-id interface is parameterised with Guid. Besides the single-record members it returns the
 * TMTN_DevOps entity from a string-id lookup and from create. It also serves image-bearing task
 * lists, store-level statistics and per-device full-screen lists and counts. Ops and repair
 * variants share parameter and return types, so callers must pick the right member by name.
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
    /// 接口：派发任务
    /// </summary>    
    public interface ITmtnDevOpsService : IBaseService<TmtnDevOpsViewModel>, IBaseServiceById<TmtnDevOpsViewModel, Guid>
    {
        /// <summary>
        /// 根据异步获取模型
        /// </summary>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnDevOpsViewModel>> GetAllAsync();

        /// <summary>
        /// Takes the id as a string and returns the TMTN_DevOps entity rather than a view model,
        /// unlike the other reads here.
        /// </summary>
        Task<TMTN_DevOps> GetByIdAsync(string id);
        /// <summary>
        /// 根据异步条件获取模型
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>模型</returns>
        Task<IEnumerable<TmtnDevOpsViewModel>> GetByConditionAsync(Expression<Func<TmtnDevOpsViewModel, bool>> expression);
        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="updateModel">更新模型</param>
        /// <returns></returns>
        Task UpdateAsync(string code, TmtnDevOpsUpdateModel updateModel);
        /// <summary>
        /// 异步根据条件获取
        /// </summary>
        /// <param name="searchModel">搜索模型</param>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnDevOpsViewModel>> GetConditionAsync(TmtnDevOpsSearchModel searchModel);
        /// <summary>
        /// 异步删除
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task DeleteAsync(string code);

        /// <summary>
        /// Takes a view model and returns the entity, so a caller receives the created task object
        /// instead of reloading it.
        /// </summary>
        Task<TMTN_DevOps> CreateDevOpsAsync(TmtnDevOpsViewModel content);

        /// <summary>
        /// Filtered by an order search model and returns tasks carrying image data.
        /// </summary>
        Task<IEnumerable<TmtnDevOpsWithImageViewModel>> GetDevOpsWithImageAsync(TmtnDevOpsOrderSearchModel searchModel);

        /// <summary>
        /// 获取30天点检记录统计
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<TispRecord30DaysStatisticsViewModel> GetRecords30DaysStatisticsAsync(string storeCode);

        /// <summary>
        /// Takes the same storeCode as the statistics call above but returns a sequence of
        /// FullScreenRecordItem instead of one summary model.
        /// </summary>
        Task<IEnumerable<FullScreenRecordItem>> GetRecords30DaysStatisticsFullScreenAsync(string storeCode);

        /// <summary>
        /// 根据设备ID、角色ID和搜索条件获取该设备的欠维护记录
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<DevOpsFullScreenRecord>> GetDevOpsFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel);

        /// <summary>
        /// Repair counterpart of the ops list above, with the same parameter and return types, so
        /// swapping the two calls would still compile.
        /// </summary>
        Task<IEnumerable<DevOpsFullScreenRecord>> GetDevRepairFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel);

        /// <summary>
        /// Both count members return RepairStatistics, the type ITmtnDevOperateRecordService also
        /// returns, whether counting ops or repairs.
        /// </summary>
        Task<RepairStatistics> GetDevOpsCountFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel);

        Task<RepairStatistics> GetDevRepairCountFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel);

        /// <summary>
        /// 根据设备的ID和角色ID获取设备查询巡检未保养的欠保养记录
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<DevOpsFullScreenRecord>> GetISPRecordAsync(DevOpsItemSearchModel searchModel);
    }
}
