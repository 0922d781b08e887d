/*
 * Declares the service for dev_HandModel records keyed by Guid; writes use dev_HandModel, while
 * the search and the single lookup below return devHandViewModel instead.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Model.ViewModel.DEV;


namespace Zentato.Inspection.Service.DEV.Interface
{
    public interface IDev_HandService: IBaseService<dev_HandModel>,
    IBaseServiceById<dev_HandModel,Guid>
    {
        /// <summary>
        /// 根据id修改dev_Hand
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(Guid code, dev_HandModel updateModel);

        /// <summary>
        /// 通过条件获取dev_Hand
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<devHandViewModel>> GetConditionAsync(TdevHandSearchModel searchModel);

        /// <summary>
        /// Returns a devHandViewModel for one Guid, unlike the inherited GetByIdAsync, which
        /// returns dev_HandModel.
        /// </summary>
        Task<devHandViewModel> GetConditionByIdAsync(Guid code);

    }
}
