using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 安保检查项
    /// </summary>
    public interface ITsecRecordItemService : IBaseService<TsecRecordItemViewModel>, IBaseServiceById<TsecRecordItemViewModel, Guid>
    {
        /// <summary>
        /// 添加检查结果
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        Task CreateSecurityRecordItemAsync(TsecRecordItemCreateViewModel item);

        /// <summary>
        /// 批量添加检查结果
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        Task CreateSecurityRecordItemsAsync(IEnumerable<TsecRecordItemCreateViewModel> items);

        /// <summary>
        /// 根据记录Id查找检查项及检查项中的图片
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        Task<IEnumerable<TsecRecordItemWithImagesViewModel>> GetSecurityRecordItemByIdAsync(Guid recordId);

        /// <summary>
        /// 根据记录Id及内容Id查找安保检查项
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TsecRecordItemDetailViewModel>> GetSecurityRecordItemsAsync(TsecRecordItemsSearchModel searchModel);
    }
}
