using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 组织机构表
    /// </summary>
    public interface ITsysOrganizeService : IBaseService<TsysOrganizeViewModel>, IBaseServiceById<TsysOrganizeViewModel, Guid>
    {
        /// <summary>
        /// 获取列表树
        /// </summary>
        /// <returns></returns>
        Task<List<TsysOrganizeTree>> GetListTreeAsync();

        /// <summary>
        /// 获取机构列表树
        /// </summary>
        /// <returns></returns>
        Task<List<TsysOrganizeTree>> GetOrganizeListTreeAsync();

        /// <summary>
        /// 根据机构权限获取所有职位明细
        /// </summary>
        /// <returns></returns>
        Task<TsysOrg> GetOrgsByAsync();

        /// <summary>
        /// 根据StoreIDId查找机构
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<List<TsysOrganizeTree>> GetByOrganizeCodeAsync(Guid id);

        /// <summary>
        /// 编辑组织机构
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TsysOrganizeUpdateViewModel updateModel);

        /// <summary>
        /// 添加组织机构
        /// </summary>
        Task CreateAsync(TsysOrganizeCreateViewModel viewModel);
    }
}
