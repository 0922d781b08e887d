using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡更记录
    /// </summary>
    public interface ITispRecordService : IBaseService<TispRecordViewModel>, IBaseServiceById<TispRecordViewModel, Guid>
    {
        /// <summary>
        /// 获取所有记录
        /// </summary>
        Task<IEnumerable<TispRecordViewModel>> GetAllAsync(string storeCode);

        /// <summary>
        /// 根据条件查询巡更管理记录
        /// </summary>
        Task<IEnumerable<TispRecordViewModel>> GetByConditionAsync(Expression<Func<TispRecordViewModel, bool>> expression);

        /// <summary>
        /// 修改巡更管理记录
        /// </summary>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TispRecordUpdateViewModel updateModel);

        /// <summary>
        /// 批量添加巡更记录
        /// </summary>
        /// <param name="records"></param>
        /// <returns></returns>
        Task CreateRecordAndImageAsync(IEnumerable<TispRecordViewModel> records);

        /// <summary>
        /// 添加巡更记录
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        Task CreateRecordAsync(TispRecordCreateViewModel record);
         

        /// <summary>
        /// 获取指定的巡更记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<TispRecordViewModel> GetRecordAsync(Guid id);

        /// <summary>
        /// 获取记录内容
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRecordDetailViewModel>> GetRecordsConditionAsync(TispRecordSearchModel searchModel);
        /// <summary>
        /// 维保任务所有巡更记录
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<AllSpotRecordWithDevViewModel>> GetAllSpotRecordAsync(AllSpotRecordSearchModel searchModel);
        /// <summary>
        /// 个人任务执行记录
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<AllSpotRecordViewModel>> GetUserSpotRecordAsync(UserSpotRecordSearchModel searchModel);
        /// <summary>
        /// 个人今日已做任务
        /// </summary>
        /// <param name="id"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<int> GetUserTodaySpotRecordCountAsync(Guid id, string storeCode);
        /// <summary>
        /// 个人今日未做任务
        /// </summary>
        /// <param name="id"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<int> GetUserTodayNotSpotRecordCountAsync(Guid id, string storeCode);
        /// <summary>
        /// 个人今日已做任务
        /// </summary>
        /// <param name="id"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodaySpotRecordsAsync(Guid id, string storeCode);
        /// <summary>
        /// 获取个人今日未做任务
        /// </summary>
        /// <param name="id"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodayNotSpotRecordsAsync(Guid id, string storeCode);
        /// <summary>
        /// 取近30天巡检任务执行率
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<TispRecord30DaysStatisticsViewModel> GetRecords30DaysStatisticsAsync(string storeCode);
        /// <summary>
        /// 近7天警情处理率
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<TispAlarmRecovery7DaysStatisticsViewModel> GetAlarmRecovery7DaysStatisticsAsync(string storeCode);

        /// <summary>
        /// 今日巡检点统计
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<TodaySpotStatistics> GetTodaySpotStatisticsAsync(string storeCode);
        /// <summary>
        /// 今日巡检项统计
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<TodaySpotContentStatistics> GetTodaySpotContentStatisticsAsync(string storeCode);

        /// <summary>
        /// 近12月份巡检点统计
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<Record12MonthStatisticsViewModel> GetRecord12MonthStatisticsAsync(string storeCode);
        /// <summary>
        /// 近12月份巡检点统计 - 大屏
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<FullScreenRecordItem>> GetRecord12MonthStatisticsFullScreenAsync(string storeCode);
        /// <summary>
        /// 近12月份巡检点统计(包括运维人员) - 大屏
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<FullScreenRecordItem>> GetAllDevOpsRecord12MonthStatisticsFullScreenAsync(string storeCode);
    }
}
