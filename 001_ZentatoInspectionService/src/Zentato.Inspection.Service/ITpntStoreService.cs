/*
 * Declares the service for TpntStoreViewModel records keyed by Guid: fetch all, filter by
 * expression, search, update by Guid id, and fetch one store by its string code. It also lists
 * TpntTypeViewModel entries and has two operations that create or assign a store under an
 * organization code.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Service
{
    public interface ITpntStoreService : IBaseService<TpntStoreViewModel>,
    IBaseServiceById<TpntStoreViewModel, Guid>
    {
        /// <summary>
        /// 获取TpntStore所有数据
        /// </summary>
        Task<IEnumerable<TpntStoreViewModel>> GetAllAsync();


        /// <summary>
        /// 通过条件获取TpntStore
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TpntStoreViewModel>> GetByConditionAsync(Expression<Func<TpntStoreViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TpntStore
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(Guid id, TpntStoreUpdateModel updateModel);


        /// <summary>
        /// 通过条件获取TpntStore
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TpntStoreViewModel>> GetConditionAsync(TpntStoreSearchModel searchModel);

        Task<IList<TpntTypeViewModel>> GetAllPntType();



        /// <summary>
        /// Takes TpntStoreCreateModel rather than the view model used by the inherited
        /// CreateOneAsync, plus the organization's Guid.
        /// </summary>
        Task CreateStoreByOrgAsync(Guid orgCode, TpntStoreCreateModel viewModel);
        /// <summary>
        /// Both arguments are Guids here, while GetStoreByCodeAsync looks a store up by a string
        /// code.
        /// </summary>
        Task AllotStoreByOrgAsync(Guid orgCode, Guid storeCode);

        #region 新后台网点管理
        /// <summary>
        /// 根据门店编号，获取门店信息
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        Task<TpntStoreViewModel> GetStoreByCodeAsync(string code);
        #endregion 新后台网点管理

    }
}
