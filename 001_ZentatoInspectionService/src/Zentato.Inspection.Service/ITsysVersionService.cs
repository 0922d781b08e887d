/*
 * Declares the service for TsysVersionViewModel records: fetch all, filter by an expression over
 * the view model, search with TsysVersionSearchModel, and update by Guid id with
 * TsysVersionUpdateModel.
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
    /// Create and field-limited update returning an int come from IBaseService; get, existence
    /// check and delete come from IBaseServiceById, keyed by the same Guid as UpdateAsync.
    /// </summary>
    public interface ITsysVersionService : IBaseService<TsysVersionViewModel>,
    IBaseServiceById<TsysVersionViewModel, Guid>
    {
        /// <summary>
        /// 获取TsysVersion所有数据
        /// </summary>
        Task<IEnumerable<TsysVersionViewModel>> GetAllAsync();


        /// <summary>
        /// 通过条件获取TsysVersion
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TsysVersionViewModel>> GetByConditionAsync(Expression<Func<TsysVersionViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TsysVersion
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(Guid id, TsysVersionUpdateModel updateModel);


        /// <summary>
        /// 通过条件获取TsysVersion
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TsysVersionViewModel>> GetConditionAsync(TsysVersionSearchModel searchModel);
        


    }
}
