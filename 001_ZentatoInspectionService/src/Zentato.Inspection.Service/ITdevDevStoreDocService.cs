using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// tdev_boxDocument的服务接口
    /// </summary>
    public interface ITdevDevStoreDocService : IBaseService<TdevDevStoreDocViewModel>,
            IBaseServiceById<TdevDevStoreDocViewModel, string>
    {
        #region tdev_boxDocument
        /// <summary>
        /// 查询tdev_boxDocument数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevDevStoreDocViewModel>> GetConditionAsync(TdevDevStoreDocSearchModel searchModel);
        /// <summary>
        /// 更新tdev_boxDocument
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task UpdateAsync(string id, TdevDevStoreDocViewModel updateModel);

        /// <summary>
        /// 根据设备码获取文件控制台与和凭证本盒子的所有文件
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevDevStoreDocViewModel>> GetDevFile(TdevDevStoreDocSearchModel searchModel);
        #endregion
    }
}
