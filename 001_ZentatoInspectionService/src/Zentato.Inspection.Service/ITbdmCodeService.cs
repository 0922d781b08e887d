using Zentato.Inspection.Model;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// dm_Code服务接口
    /// </summary>
    public interface ITbdmCodeService : IBaseService<TbdmCodeViewModel>, IBaseServiceById<TbdmCodeViewModel, string>
    {
        #region dm_Code

        /// <summary>
        /// 获取数据字典树
        /// </summary>
        /// <returns></returns>
        Task<List<TbdmCodeViewModel>> GetCodeListTreeAsync();

        /// <summary>
        /// 获取数据字典列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TbdmDetailCode>> GetConditionDetailAsync(TbdmCodeSearchModel searchModel);

        /// <summary>
        /// 获取数据字典列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TbdmCodeViewModel>> GetConditionAsync(TbdmCodeSearchModel searchModel);
        /// <summary>
        /// 根据条件查找数据
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TbdmCodeViewModel>> GetByConditionAsync(Expression<Func<TbdmCodeViewModel, bool>> expression);

        /// <summary>
        /// 创建明细
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        Task CreateDetailAsync(TbdmCodeDetailCreateModel viewModel);

        /// <summary>
        /// 禁用字典
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task DisabledStatusAsync(string id);

        /// <summary>
        /// 禁用字典明细
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task DisabledDetailStatusAsync(string id);

        /// <summary>
        /// 禁用或启用字典
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(string code, TbdmCodeViewModel updateModel);

        /// <summary>
        /// 编辑字典明细
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateDetailAsync(string code, TbdmCodeDetailUpdateModel updateModel);

        /// <summary>
        /// 删除字典明细
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task DeleteDetailAsync(string id);
        #endregion
    }
}
