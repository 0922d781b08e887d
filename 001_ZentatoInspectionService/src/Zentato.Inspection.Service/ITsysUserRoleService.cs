/*
 * Declares the service for user roles keyed by Guid: list a user's roles, create roles from
 * TsysUserRoleCreateModel, and create or list role privileges, where privileges are looked up by a
 * string role id.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Model.ViewModel;


namespace Zentato.Inspection.Service
{
    public interface ITsysUserRoleService : IBaseService<TsysUserRoleViewModel>,
    IBaseServiceById<TsysUserRoleViewModel, Guid>
    {
        /// <summary>
        /// 获取TsysUserRole所有数据
        /// </summary>
        Task<IEnumerable<TsysUserRoleViewModel>> GetUserRolesByUserIdAsync(Guid id);


        Task CreateRolesAsync(TsysUserRoleCreateModel viewModel);

        Task CreateRolePrivsAsync(TsysRolePrivCreateModel viewModel);


        Task<IEnumerable<TsysRolePrivViewModel>> GetRolePrivsByRoleIdAsync(string roleId);
    }
}
