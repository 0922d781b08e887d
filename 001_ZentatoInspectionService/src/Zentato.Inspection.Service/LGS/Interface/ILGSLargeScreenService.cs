using Zentato.Inspection.Model;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.LGS.Interface
{
    /// <summary>
    /// 大屏管理
    /// </summary>
    public interface ILGSLargeScreenService : IBaseService<LargeScreenViewModel>, IBaseServiceById<LargeScreenViewModel, string>
    {
        /// <summary>
        /// 根据条件查询大屏管理
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<LargeScreenViewModel>> GetConditionAsync(LargeScreenSearch searchModel);

        /// <summary>
        /// 修改大屏管理
        /// </summary>
        /// <param name="viewModel"></param>
        /// <param name="Id"></param>
        /// <returns></returns>
        Task UpdateAsync(LargeScreenViewModel viewModel, string Id);

        /// <summary>
        /// 修改大屏图片
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="Id"></param>
        /// <returns></returns>
        Task<bool> UpdateImageAsync(string FilePath, string Id);
        /// <summary>
        /// 运维报修工单滚动统计（最近30天）（大屏看板）
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <returns></returns>
        Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP30DaysStatistics(string DevStoreCode);
        /// <summary>
        /// 运维报修工单滚动统计（最近7天）（大屏看板）
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <returns></returns>
        Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP7DaysStatistics(string DevStoreCode);
        /// <summary>
        /// 运维统计滚动逐日统计（大屏看板）
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        Task<IEnumerable<DaysStatusStatistics>> DevOpsDaysStatistics(string DevStoreCode, int days);
        /// <summary>
        /// 报修工单首次响应时间(分钟)、首次到场时间(分钟)、现场处置时间(分钟)滚动逐日统计（大屏看板）
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        Task<IEnumerable<DaysStatusStatistics>> RepairOrderDaysStatistics(string DevStoreCode, int days);
        /// <summary>
        /// 巡检工单完成时间(分钟)统计（大屏看板）  ISPStatus= 20
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        Task<IEnumerable<DaysStatusStatistics>> ISPDaysStatistics(string DevStoreCode, int days);

        /// <summary>
        /// 本年度维修工单饼状图
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <param name="months"></param>
        /// <returns></returns>
        Task<RepairStatistics> GeDevOpsStatisticsMonthPieAsync(string DevStoreCode, int months);
        /// <summary>
        /// 本年度运维仪表盘饼状图
        /// </summary>
        /// <param name="DevStoreCode"></param>
        /// <param name="months"></param>
        /// <returns></returns>
        Task<RepairStatistics> GeRepairOrderStatisticsMonthPieAsync(string DevStoreCode, int months);
    }
}
