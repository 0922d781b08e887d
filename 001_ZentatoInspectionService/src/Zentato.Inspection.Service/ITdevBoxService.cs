using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// tdev_box的服务接口
    /// </summary>
    public interface ITdevBoxService : IBaseService<TdevBoxViewModel>,
            IBaseServiceById<TdevBoxViewModel, string>
    {
        #region tdev_box
        /// <summary>
        /// 查询tdev_box数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevBoxViewModel>> GetConditionAsync(TdevBoxSearchModel searchModel);
        /// <summary>
        /// 更新tdev_Box
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task UpdateAsync(string id, TdevBoxUpdateModel updateModel);

        /// <summary>
        /// 根据设备码获取盒子参数
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task<TdevBoxViewModel> GetConditionByIdAsync(string code);

        /// <summary>
        /// 根据ID复制盒子参数
        /// </summary>
        /// <param name="oldId"></param>
        /// <returns></returns>
        Task CopyCreateAsync(string oldId);
        #endregion
    }
}
