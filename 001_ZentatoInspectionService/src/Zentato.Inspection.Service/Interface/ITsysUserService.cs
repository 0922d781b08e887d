using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 用户
    /// </summary>
    public interface ITsysUserService : IBaseService<TsysUserViewModel>, IBaseServiceById<TsysUserViewModel, Guid>
    {
        /// <summary>
        /// 获取所有用户
        /// </summary>
        Task<IEnumerable<TsysUserViewModel>> GetAllAsync();

        /// <summary>
        ///根据条件查询用户
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TsysUserViewModel>> GetByConditionAsync(Expression<Func<TsysUserViewModel, bool>> expression);

        /// <summary>
        /// 编辑用户
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateUser"></param>
        /// <returns></returns>
        Task UpdateUserAsync(Guid id, TsysUserUpdateViewModel updateUser);

        /// <summary>
        /// 根据条件查找
        /// </summary>
        /// <param name="SearchModel"></param>
        /// <returns></returns>
        Task<List<TsysUserViewModel>> GetByAsync(TsysUserSearchModel SearchModel);

        /// <summary>
        /// 登录验证
        /// </summary>
        /// <param name="loginModel"></param>
        /// <returns></returns>
        Task<TsysUserViewModel> LoginByAsync(LoginModel loginModel);

        /// <summary>
        /// 根据门店code获取用户
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<TsysUserViewModel>> GetByStoreCodeAsync(string storeCode);

        /// <summary>
        /// 查询子账号
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        TsysUserViewModel GetUser(TsysUserSearchModel user);

        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task ResetPasswordAsync(Guid id);

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="id"></param>
        /// <param name="passwordModel"></param>
        /// <returns></returns>
        Task ChangePasswordAsync(Guid id, ChangePasswordModel passwordModel);

        /// <summary>
        /// 创建子账户
        /// </summary>
        /// <returns></returns>
        Task CreateOneAsync(TsysUserCreateViewModel viewModel);
        /// <summary>
        /// 通过用户名密码校验
        /// </summary>
        /// <param name="loginModel"></param>
        /// <returns></returns>
        Task<TsysUserDetailViewModel> GetUserDetailByAsync(LoginModel loginModel);
        /// <summary>
        /// Synchronous counterpart of GetUserDetailByAsync. It takes the same LoginModel and
        /// returns the same TsysUserDetailViewModel directly rather than inside a Task, so the
        /// calling thread waits until the lookup finishes. Because both methods share their input
        /// and output types, any change to LoginModel or TsysUserDetailViewModel affects both paths
        /// at once. Like GetUser, it is one of the few members of this interface that does not
        /// return a Task. Calling it from asynchronous code holds a thread for the whole lookup,
        /// while GetUserDetailByAsync lets the caller await instead.
        /// </summary>
        TsysUserDetailViewModel GetUserDetail(LoginModel loginModel);

        /// <summary>
        /// 编辑用户openid
        /// </summary>
        /// <returns></returns>
        Task UpdateUserOpenIdAsync(Guid id, string openId);

        /// <summary>
        /// 根据姓名模糊查询用户
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<List<TsysUserDetailWithOrgRoleViewModel>> GetByNameAsync(TsysUserSearchByNameModel searchModel);
        /// <summary>
        /// 根据用户Id查询用户
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        Task<TsysUserDetailWithOrgRoleViewModel> GetByUserIdAsync(Guid userId);
        /// <summary>
        /// 退出系统接口
        /// </summary>
        /// <returns></returns>
        Task LogOutByAsync();
        /// <summary>
        /// 根据手机号获取用户信息
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        Task<TsysUserViewModel> GetByMobileAsync(string mobile);

        /// <summary>
        /// 根据手机号判断是否存在
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        Task<bool> IsExistByMobileAsync(string mobile);
        /// <summary>
        /// 获取是否弹出授权页
        /// </summary>
        /// <returns></returns>
        Task<bool> IsNeedAuth();

        /// <summary>
        /// 根据IOT或PMS授权回来的openId(判断是否是登录，0保存到UserOpenId,1保持到AdminOpenId)
        /// </summary>
        /// <param name="openId"></param>
        /// <returns></returns>
        Task<bool> SetOpenId(string openId);
    }
}
