using Zentato.Inspection.Model;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 接口：扫描设备操作记录
    /// </summary>    
    public interface ITmtnDevOperateRecordService : IBaseService<TmtnDevOperateRecordViewModel>, IBaseServiceById<TmtnDevOperateRecordViewModel, Guid>
    {
        /// <summary>
        /// 根据异步获取模型
        /// </summary>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnDevOperateRecordViewModel>> GetAllAsync();
        /// <summary>
        /// 根据异步条件获取模型
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>模型</returns>
        Task<IEnumerable<TmtnDevOperateRecordViewModel>> GetByConditionAsync(Expression<Func<TmtnDevOperateRecordViewModel, bool>> expression);
        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="updateModel">更新模型</param>
        /// <returns></returns>
        Task UpdateAsync(string code, TmtnDevOperateRecordUpdateModel updateModel);
        /// <summary>
        /// 异步根据条件获取
        /// </summary>
        /// <param name="searchModel">搜索模型</param>
        /// <returns>模型集</returns>
        Task<IEnumerable<TmtnDevOperateRecordViewModel>> GetConditionAsync(TmtnDevOperateRecordSearchModel searchModel);
        /// <summary>
        /// 异步删除
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task DeleteAsync(string code);

        /// <summary>
        /// 统计设备维护记录
        /// </summary>
        /// <param name="storeCode">站房Code</param>
        /// <returns></returns>
        Task<RepairStatistics> GetDevOpsStatisticsAsync(string storeCode);

        /// <summary>
        /// 全屏展示预警权限设备
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<FullScreenRecordItem>> GetDevOpsStatisticsFullScreenAsync(string storeCode);

        /// <summary>
        /// 通过DevId和RepairId获取权限下的设备维护记录详细信息
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="repairId"></param>
        /// <returns></returns>
        Task<TmtnDevOpsRecordItemDetailViewMode> GetDevOpsRecordItemAsync(string devId, string repairId);
    }
}
