using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// dev_boxMigrateReport的服务接口
    /// </summary>
    public interface ITdevDevStoreMigrateService : IBaseService<TdevDevStoreMigrateViewModel>,
            IBaseServiceById<TdevDevStoreMigrateViewModel, string>
    {
        #region dev_boxMigrateReport
        /// <summary>
        /// 查询dev_boxMigrateReport数据
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TdevDevStoreMigrateViewModel>> GetConditionAsync(TdevDevStoreMigrateSearchModel searchModel);
        #endregion
    }
}
