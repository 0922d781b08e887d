using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Keyed by string throughout. The by-id methods, UpdateAsync and DeleteAsync all take a
    /// string.
    /// </summary>
    public interface ITmtnRepairOrderService : IBaseService<TmtnRepairOrderViewModel>,
    IBaseServiceById<TmtnRepairOrderViewModel, string>
    {


        /// <summary>
        /// 获取TmtnRepairOrder所有数据
        /// </summary>
        Task<IEnumerable<TmtnRepairOrderViewModel>> GetAllAsync();


        /// <summary>
        /// 通过条件获取TmtnRepairOrder
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TmtnRepairOrderViewModel>> GetByConditionAsync(Expression<Func<TmtnRepairOrderViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TmtnRepairOrder
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(string code, TmtnRepairOrderUpdateModel updateModel);


        /// <summary>
        /// 通过条件获取TmtnRepairOrder
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TmtnRepairOrderViewModel>> GetConditionAsync(TmtnRepairOrderSearchModel searchModel);
        /// <summary>
        /// Since TId is string, this has the same signature as the base DeleteAsync(string id). One
        /// public method in the implementing class satisfies both unless one of them is implemented
        /// explicitly.
        /// </summary>
        Task DeleteAsync(string code);
        /// <summary>
        /// Unlike the base CreateOneAsync, which returns no value, this returns the
        /// TMTN_RepairOrder entity rather than a view model.
        /// </summary>
        Task<TMTN_RepairOrder> CreateRepairOrderAsync(TmtnRepairOrderViewModel content);
        /// <summary>
        /// 根据条件获取记录列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TmtnRepairOrderWithImageViewModel>> GetRepairOrderWithImageAsync(TmtnRepairOrderSearchModel searchModel);
        /// <summary>
        /// 屏幕记录
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TmtnRepairOrderRecordDetailViewMode>> GetRecordsConditionAsync(TmtnRepairOrderRecordSearchModel searchModel);
        /// <summary>
        /// 近30天的记录统计
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<TispRecord30DaysStatisticsViewModel> GetRecords30DaysStatisticsAsync(string storeCode);
        /// <summary>
        /// 屏幕记录环形图，网点已完成/总工单比率
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<RepairStatistics> GetRepairStatisticsAsync(string storeCode);
        /// <summary>
        /// 屏幕记录动态，网点已完成/总工单比率
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<FullScreenRecordItem>> GetRepairStatisticsFullScreenAsync(string storeCode);
    }
}
