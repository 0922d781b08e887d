using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// dev_BoxTemplate的服务接口
    /// </summary>
    public interface ITdevBoxTemplateService : IBaseService<TdevBoxTemplateViewModel>,
            IBaseServiceById<TdevBoxTemplateViewModel, string>
    {
        #region dev_BoxTemplate
        /// <summary>
        /// 查询dev_BoxTemplate数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevBoxTemplateViewModel>> GetConditionAsync(TdevBoxTemplateSearchModel searchModel);
        /// <summary>
        /// 更新dev_BoxTemplate
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task UpdateAsync(string id, TdevBoxTemplateUpdateModel updateModel);
        #endregion
    }
}
