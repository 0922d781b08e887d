/*
 * Declares the service for TprdLogViewModel records: fetch all, filter by an expression over the
 * view model, search with TprdLogSearchModel, and update by Guid id with TprdLogUpdateModel.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;


namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Create, field-limited update returning an int, and Guid-keyed get, existence check and
    /// delete come from the two base interfaces; no string-keyed delete is declared here.
    /// </summary>
    public interface ITprdLogService : IBaseService<TprdLogViewModel>,
    IBaseServiceById<TprdLogViewModel,Guid>
    {
        /// <summary>
        /// 获取TprdLog所有数据
        /// </summary>
        Task<IEnumerable<TprdLogViewModel>> GetAllAsync();
        
        
        /// <summary>
        /// 通过条件获取TprdLog
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdLogViewModel>> GetByConditionAsync(Expression<Func<TprdLogViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TprdLog
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(Guid id, TprdLogUpdateModel updateModel);

        
        /// <summary>
        /// 通过条件获取TprdLog
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdLogViewModel>> GetConditionAsync(TprdLogSearchModel searchModel);
        


    }
}
