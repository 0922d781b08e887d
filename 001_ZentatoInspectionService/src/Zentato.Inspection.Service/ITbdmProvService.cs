using System;
using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// dm_prov服务接口
    /// </summary>
    public interface ITbdmProvService : IBaseService<TbdmProvViewModel>, IBaseServiceById<TbdmProvViewModel, Guid>
    {
        #region dm_prov

        /// <summary>
        /// 获取行政区域树
        /// </summary>
        /// <returns></returns>
        Task<List<TbdmProvViewModel>> GetProvListTreeAsync();

        /// <summary>
        /// 获取全部dm_prov
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<TbdmProvViewModel>> GetAllAsync();
        /// <summary>
        /// 根据条件查找数据
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TbdmProvViewModel>> GetByConditionAsync(Expression<Func<TbdmProvViewModel, bool>> expression);
        #endregion
    }
}
