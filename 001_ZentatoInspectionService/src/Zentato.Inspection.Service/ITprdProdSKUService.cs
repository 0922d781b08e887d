/*
 * Declares the service for TprdProdSKUViewModel records, keyed by string rather than Guid: fetch
 * all, filter by an expression, search with TprdProdSKUSearchModel, and update with
 * TprdProdSKUUpdateModel.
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
    /// Because IBaseServiceById is closed over string, the inherited GetByIdAsync, IsExistAsync and
    /// DeleteAsync take the same string key as UpdateAsync, with no second overload.
    /// </summary>
    public interface ITprdProdSKUService : IBaseService<TprdProdSKUViewModel>,
    IBaseServiceById<TprdProdSKUViewModel,string>
    {
        /// <summary>
        /// 获取TprdProdSKU所有数据
        /// </summary>
        Task<IEnumerable<TprdProdSKUViewModel>> GetAllAsync();
        
        
        /// <summary>
        /// 通过条件获取TprdProdSKU
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdProdSKUViewModel>> GetByConditionAsync(Expression<Func<TprdProdSKUViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TprdProdSKU
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(string id, TprdProdSKUUpdateModel updateModel);

        
        /// <summary>
        /// 通过条件获取TprdProdSKU
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdProdSKUViewModel>> GetConditionAsync(TprdProdSKUSearchModel searchModel);
        
        

    }
}
