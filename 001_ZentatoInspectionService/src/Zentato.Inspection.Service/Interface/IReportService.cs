using System;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.SearchModel;
using System.Collections.Generic;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// Keyed by Guid. GetReportDataByIdAsync returns object, so callers have to check the runtime
    /// type of the report data themselves.
    /// </summary>
    public interface IReportService:IBaseService<ReportViewModel>,
    IBaseServiceById<ReportViewModel,Guid>
    {
        /// <summary>
        /// 根据id修改Report
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(Guid id, ReportUpdateViewModel updateModel);
        /// <summary>
        /// 获取没有报告数据的报告列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<ReportViewModel>> GetWithoutReportData(ReportSearchModel searchModel);
        /// <summary>
        /// 通过报告id获取完整记录数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<object> GetReportDataByIdAsync(Guid id);

        /// <summary>
        /// 获取隐患整改验收表报告数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<HiddenDangerRectificationAcceptanceFormViewModel> GetHiddenDangerRectificationAcceptanceFormReportDataByIdAsync(Guid id);
    }
}
