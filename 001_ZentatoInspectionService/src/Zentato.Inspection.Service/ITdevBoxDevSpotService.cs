using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// tdev_Box_DevSpot的服务接口
    /// </summary>
    public interface ITdevBoxDevSpotService : IBaseService<TdevBoxDevSpotViewModel>,
            IBaseServiceById<TdevBoxDevSpotViewModel, string>
    {
        #region tdev_Box_DevSpot
        /// <summary>
        /// 查询tdev_Box_DevSpot数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevBoxDevSpotViewModel>> GetConditionAsync(TdevBoxDevSpotSearchModel searchModel);
        /// <summary>
        /// 更新tdev_Box_DevSpot
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task UpdateAsync(string id, TdevBoxDevSpotUpdateModel updateModel);
        #endregion
    }
}
