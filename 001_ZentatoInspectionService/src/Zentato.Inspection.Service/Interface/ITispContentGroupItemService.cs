using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 巡检内容分组项目
    /// </summary>
    public interface ITispContentGroupItemService : IBaseService<TispContentGroupItemViewModel>, IBaseServiceById<TispContentGroupItemViewModel, Guid>
    {

        /// <summary>
        /// 获取所有巡检分组内容
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<TispContentGroupItemViewModel>> GetAllAsync();

        /// <summary>
        /// 获取通过groupId巡检内容分组项目
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        Task<IEnumerable<TispContentGroupItemViewModel>> GetContentGroupItemByGroupIdAsync(Guid groupId);

        /// <summary>
        /// 获取通过groupId、contentId 巡检内容分组项目
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        Task<IEnumerable<TISP_ContentGroupItem>> GetContentGroupItemByIdAsync(Guid groupId, Guid contentId);

        /// <summary>
        /// 批量添加巡检项目 
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        Task CreateContentGroupItemsAsync(IEnumerable<TispContentGroupItemCreateViewModel> items);
    }
}
