using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 岗位表
    /// </summary>
    public interface ITsysPostService : IBaseService<TsysPostViewModel>, IBaseServiceById<TsysPostViewModel, Guid>
    {
        /// <summary>
        /// 获取所有职位
        /// </summary>
        Task<IEnumerable<TsysPostViewModel>> GetAllAsync();

        /// <summary>
        /// 修改职位
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateUser"></param>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TsysPostUpdateViewModel updateUser);
    }
}
