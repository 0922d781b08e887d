/*
 * Declares the service for TpntAreaViewModel records: fetch all, filter by an expression over the
 * view model, search with TpntAreaSearchModel, and update or delete by a string code, on top of
 * the Guid-keyed create, get, existence check and delete from the base interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;


namespace Zentato.Inspection.Service
{
    public interface ITpntAreaService : IBaseService<TpntAreaViewModel>,
    IBaseServiceById<TpntAreaViewModel,Guid>
    {
        /// <summary>
        /// 获取TpntArea所有数据
        /// </summary>
        Task<IEnumerable<TpntAreaViewModel>> GetAllAsync();
        
        
        /// <summary>
        /// 通过条件获取TpntArea
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TpntAreaViewModel>> GetByConditionAsync(Expression<Func<TpntAreaViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TpntArea
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(string code, TpntAreaUpdateModel updateModel);

        
        /// <summary>
        /// 通过条件获取TpntArea
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TpntAreaViewModel>> GetConditionAsync(TpntAreaSearchModel searchModel);
        /// <summary>
        /// Sits beside the inherited DeleteAsync(Guid id); a string argument binds here and a Guid
        /// binds to the base method.
        /// </summary>
        Task DeleteAsync(string code);

    }
}
