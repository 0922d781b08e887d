/*
 * Defines the user-post service contract, extending the shared base service interfaces with one
 * asynchronous lookup that returns a single TsysUserPostViewModel for a Guid.
 */
using System;
using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// Both base interfaces are bound to TsysUserPostViewModel, and the by-id base uses Guid as its
    /// key type.
    /// </summary>
    public interface ITsysUserPostService : IBaseService<TsysUserPostViewModel>, IBaseServiceById<TsysUserPostViewModel, Guid>
    {
        /// <summary>
        /// 根据PostsIdId查找岗位管理
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<TsysUserPostViewModel> GetUserPostsByUserIdAsync(Guid id);
    }
}
