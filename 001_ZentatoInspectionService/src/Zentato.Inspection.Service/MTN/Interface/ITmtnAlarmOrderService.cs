using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.MTN.Interface
{
    /// <summary>
    /// Alarm orders are keyed by string codes through IBaseServiceById. CreateOrderAsync returns
    /// the stored TMTN_AlarmOrder entity rather than a view model. UpdateAsync and OrderFlowAsync
    /// take the code first and the model second. The list, record and statistics queries all share
    /// AlarmOrderSearchModel. GetAlarmOrderStatisticsAsync has two overloads, and only one of them
    /// takes a month count. Attachments are looked up by record id. GetByMessageCodeAsync returns a
    /// single view model for a message code.
    /// </summary>
    public interface ITmtnAlarmOrderService : IBaseService<AlarmOrderViewModel>, IBaseServiceById<AlarmOrderViewModel, string>
    {
        /// <summary>
        /// 创建报警工单
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        Task<TMTN_AlarmOrder> CreateOrderAsync(AddAlarmOrderViewModel viewModel);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(string code, AlarmOrderViewModel updateModel);

        /// <summary>
        /// 修改工单状态
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task OrderFlowAsync(string code, UpdateAlarmOrderViewModel updateModel);

        /// <summary>
        /// 检索工单列表
        /// </summary>
        /// <param name="searchModel"></param>
        Task<IEnumerable<AlarmOrderViewModel>> GetAlarmOrderList(AlarmOrderSearchModel searchModel);

        /// <summary>
        /// 获取工单统计
        /// </summary>
        /// <param name="storeCode">门店编码</param>
        /// <returns></returns>
        Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode);

        /// <summary>
        /// 获取工单统计
        /// </summary>
        /// <param name="storeCode">门店编码</param>
        /// <param name="months">月份数量</param>
        /// <returns></returns>
        Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode, int months);

        /// <summary>
        /// 工单记录查询
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<AlarmOrderRecordViewModel>> GetAlarmOrderRecordList(AlarmOrderSearchModel searchModel);

        /// <summary>
        /// 工单记录附件查询
        /// </summary>
        /// <param name="RecordId"></param>
        /// <returns></returns>
        Task<IEnumerable<AlarmOrderFile>> GetAlarmOrderRecordAppList(string RecordId);

        /// <summary>
        /// 维修统计
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<AlarmOrderStatistics> AlarmOrderStatistics(AlarmOrderSearchModel searchModel);

        /// <summary>
        /// 查询设备所有告警-用于恢复时 通知所有告警人
        /// </summary>
        /// <param name="messageCode"></param>
        /// <returns></returns>
        Task<AlarmOrderViewModel> GetByMessageCodeAsync(string messageCode);
    }
}
