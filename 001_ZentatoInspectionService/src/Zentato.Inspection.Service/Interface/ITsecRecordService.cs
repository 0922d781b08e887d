using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 安保管理
    /// </summary>
    public interface ITsecRecordService : IBaseService<TsecRecordViewModel>, IBaseServiceById<TsecRecordViewModel, Guid>
    {
        /// <summary>
        /// 获取所有安保记录
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<TsecRecordViewModel>> GetAllAsync();

        /// <summary>
        /// 根据条件查询安保管理记录
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TsecRecordViewModel>> GetByConditionAsync(Expression<Func<TsecRecordViewModel, bool>> expression);

        /// <summary>
        /// 修改安保管理记录
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        Task UpdateAsync(Guid id, TsecRecordUpdateViewModel updateModel);
    }
}
