/*
 * Declares the service for TmtnSpotDevOpsContentViewModel records: fetch all, filter by a LINQ
 * expression over the view model, search with TmtnSpotDevOpsContentSearchModel, and update or
 * delete by a string code. The inherited base interfaces add create, field-limited update and
 * Guid-keyed get, existence check and delete.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;


namespace Zentato.Inspection.Service
{
    public interface ITmtnSpotDevOpsContentService : IBaseService<TmtnSpotDevOpsContentViewModel>,
    IBaseServiceById<TmtnSpotDevOpsContentViewModel,Guid>
    {
        /// <summary>
        /// 获取TmtnSpotDevOpsContent所有数据
        /// </summary>
        Task<IEnumerable<TmtnSpotDevOpsContentViewModel>> GetAllAsync();
        
        
        /// <summary>
        /// 通过条件获取TmtnSpotDevOpsContent
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TmtnSpotDevOpsContentViewModel>> GetByConditionAsync(Expression<Func<TmtnSpotDevOpsContentViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TmtnSpotDevOpsContent
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(string code, TmtnSpotDevOpsContentUpdateModel updateModel);

        
        /// <summary>
        /// 通过条件获取TmtnSpotDevOpsContent
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TmtnSpotDevOpsContentViewModel>> GetConditionAsync(TmtnSpotDevOpsContentSearchModel searchModel);
        /// <summary>
        /// Overloads the inherited DeleteAsync(Guid); the compiler picks this one only for a string
        /// argument, so the caller's key type decides which delete runs.
        /// </summary>
        Task DeleteAsync(string code);

    }
}
