/*
 * Declares the service for records that tie an organization code (Guid) to a store code (string):
 * delete one such record, create records for many stores at once, and look up stores by
 * organization or organizations by store.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service
{
    public interface ITpntStoreOrgService : IBaseService<TpntStoreOrgViewModel>,
    IBaseServiceById<TpntStoreOrgViewModel, Guid>
    {
        /// <summary>
        /// 删除门店通过网点和门店编号
        /// </summary>
        /// <param name="orgCode"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<bool> DeleteByOrgStoreCodeAsync(Guid orgCode, string storeCode);

        Task<IEnumerable<TpntStoreViewModel>> GetStoresByOrgCodeAsync(TpntStoreSearchModel searchModel);
        Task<IEnumerable<TpntStoreViewModel>> GetStoresOnlyByOrgCodeAsync(Guid orgCode);

        Task<IEnumerable<TsysOrganizeViewModel>> GetOrgsByStoreCodeAsync(string storeCode);

        /// <summary>
        /// Takes one organization and any number of store codes, so a single call can cover many
        /// stores.
        /// </summary>
        Task CreateOrgStoresAsync(Guid orgCode, IEnumerable<string> storeCodes);
    }
}
