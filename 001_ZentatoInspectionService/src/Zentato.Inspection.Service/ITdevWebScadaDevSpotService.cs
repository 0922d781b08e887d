/*
 * Declares the awaitable contract for WebScada device-spot records, keyed by string ids, on top of
 * the generic base and by-id services. Lookups take a search model or a device id string and
 * return view models, plain strings or a bool. Writes take a create or update model, an id list or
 * a code, and return a bare Task. The spot, box and existence types come from the DEV
 * sub-namespaces imported here.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 接口：WebScada设备对点表
    /// </summary>    
    public interface ITdevWebScadaDevSpotService : IBaseService<TdevWebScadaDevSpotViewModel>, IBaseServiceById<TdevWebScadaDevSpotViewModel, string>
    {
        /// <summary>
        /// 根据异步获取模型
        /// </summary>
        /// <returns>模型集</returns>
        Task<IEnumerable<TdevWebScadaDevSpotViewModel>> GetAllAsync();
        /// <summary>
        /// 根据异步条件获取模型
        /// </summary>
        /// <param name="expression"></param>
        /// <returns>模型</returns>
        Task<IEnumerable<TdevWebScadaDevSpotViewModel>> GetByConditionAsync(Expression<Func<TdevWebScadaDevSpotViewModel, bool>> expression);
        /// <summary>
        /// 异步更新
        /// </summary>
        /// <param name="updateModel">更新模型</param>
        /// <returns></returns>
        Task UpdateAsync(string code, TdevWebScadaDevSpotUpdateModel updateModel);

        /// <summary>
        /// Takes only a sequence of ids and no positions, so the order of that sequence is the only
        /// ordering information this call carries.
        /// </summary>
        Task UpdateSortAsync(IEnumerable<string> ids);
        /// <summary>
        /// 异步根据条件获取
        /// </summary>
        /// <param name="searchModel">搜索模型</param>
        /// <returns>模型集</returns>
        Task<IEnumerable<TdevWebScadaDevSpotViewModel>> GetConditionAsync(TdevWebScadaDevSpotSearchModel searchModel);
        /// <summary>
        /// 异步删除
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task DeleteAsync(string code);

        /// <summary>
        /// Returns a bare Task, so a caller gets no new key back and must query again to find the
        /// created spot.
        /// </summary>
        Task CreateAsync(TdevWebScadaDevSpotCreateModel viewModel);

        /// <summary>
        /// Each of these per-device reads returns a plain string rather than a typed model, so the
        /// compiler does not check the shape of the result.
        /// </summary>
        Task<string> GetWebScadaByAsync(string devId);

        Task<string> GetWebScadaDevSpotValue(string devId);

        Task<string> GetWebScadaDevSpotHisData(string devId);
        /// <summary>
        /// Returns an existence flag for the given model; the lower-case name is part of the
        /// contract and callers must use it as written.
        /// </summary>
        Task<bool> devBoxIsExist(TdevWebScadaDevSpotIsExist model);
        /// <summary>
        /// Takes the same string code as DeleteAsync, yet the two are separate members.
        /// </summary>
        Task DeleteDataAsync(string code);
        /// <summary>
        /// Returns box rows built from a DevBoxSearchModel, not spot view models.
        /// </summary>
        Task<IEnumerable<DevBoxViewModel>> GetdevDevBoxConditionAsync(DevBoxSearchModel searchModel);
    }
}
