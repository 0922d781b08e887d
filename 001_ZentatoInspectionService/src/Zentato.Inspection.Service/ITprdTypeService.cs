/*
 * Declares the service for TprdTypeViewModel records: fetch all, filter by an expression over the
 * view model, search with TprdTypeSearchModel, and update by Guid id with TprdTypeUpdateModel.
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
    /// The base interfaces supply create, field-limited update returning an int, and get, existence
    /// check and delete, all keyed by the same Guid that UpdateAsync takes.
    /// </summary>
    public interface ITprdTypeService : IBaseService<TprdTypeViewModel>,
    IBaseServiceById<TprdTypeViewModel, Guid>
    {
        /// <summary>
        /// 获取TprdType所有数据
        /// </summary>
        Task<IEnumerable<TprdTypeViewModel>> GetAllAsync();


        /// <summary>
        /// 通过条件获取TprdType
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdTypeViewModel>> GetByConditionAsync(Expression<Func<TprdTypeViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TprdType
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(Guid id, TprdTypeUpdateModel updateModel);


        /// <summary>
        /// 通过条件获取TprdType
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdTypeViewModel>> GetConditionAsync(TprdTypeSearchModel searchModel);
        
        

    }
}
