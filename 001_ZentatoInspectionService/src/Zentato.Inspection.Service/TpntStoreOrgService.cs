/*
 * Links organizations to stores through join rows keyed by C_OrgCode and C_StoreCode. Writes stamp
 * the current user and local time, queue rows on the repository and commit them with one
 * SaveAsync, throwing if it reports false. Unlike the area service, DeleteAsync removes the row
 * outright instead of changing a status. Store and organization lookups pass straight to
 * repository queries, except that a caller whose license type is "SYSTEM" gets every store
 * regardless of organization.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TpntStoreOrgService : ITpntStoreOrgService
    {
        private readonly ITpntStoreOrgRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;

        public TpntStoreOrgService(IClaimsAccessor claims, ITpntStoreOrgRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        public async Task CreateOneAsync(TpntStoreOrgViewModel viewModel)
        {

            var content = _mapper.Map<TPNT_StoreOrg>(viewModel);
            content.D_CreateOn = DateTime.Now;
            content.C_CreateBy = _claims.ApiUserId;

            this._repository.Create(content);
            var result = await this._repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }

        }
        /// <summary>
        /// The repository performs and reports this deletion itself, so the method returns its bool
        /// rather than throwing.
        /// </summary>
        public async Task<bool> DeleteByOrgStoreCodeAsync(Guid orgCode, string storeCode)
        {
            var content = await this._repository.DeleteByOrgStoreCodeAsync(orgCode, storeCode);
            return content;
        }

        public async Task CreateOrgStoresAsync(Guid orgCode, IEnumerable<string> storeCodes)
        {
            // One row is queued per code, and all of them are committed together by the single
            // SaveAsync below. Codes are not de-duplicated, so a repeated code queues repeated
            // rows.
            foreach (var item in storeCodes)
            {
                _repository.Create(new TPNT_StoreOrg()
                {
                    C_OrgCode = orgCode,
                    C_StoreCode = item,
                    C_CreateBy = _claims.ApiUserId,
                    D_CreateOn = DateTime.Now,
                });
            }
            var result = await this._repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task<IEnumerable<TpntStoreViewModel>> GetStoresByOrgCodeAsync(TpntStoreSearchModel searchModel)
        {
            return await _repository.GetStoresByOrgCodeAsync(searchModel);
        }
        public async Task<IEnumerable<TpntStoreViewModel>> GetStoresOnlyByOrgCodeAsync(Guid orgCode)
        {
            // For "SYSTEM" licenses the orgCode argument is ignored and every store is returned.
            if (_claims.LicenseTypeCode == "SYSTEM")
            {
                return await _repository.GetAllStoresAsync();
            }

            var searchModel = new TpntStoreSearchModel();
            searchModel.orgCode = orgCode;
            // The search is passed with pagination switched off, unlike GetStoresByOrgCodeAsync,
            // where the caller decides.
            searchModel.IsPagination = false;
            return await _repository.GetStoresByOrgCodeAsync(searchModel);
        }
        public async Task<IEnumerable<TsysOrganizeViewModel>> GetOrgsByStoreCodeAsync(string storeCode)
        {
            var content = await _repository.GetOrgsByStoreCodeAsync(storeCode);
            return content;
        }
        public async Task<IEnumerable<TpntStoreOrgViewModel>> GetAllAsync()
        {
            var pagedList = await this._repository.GetAllAsync();
            // Unlike the area service, no status filter is applied here; every link row is mapped.
            var contentDtoList = _mapper.Map<IEnumerable<TpntStoreOrgViewModel>>(pagedList.ToList());
            return contentDtoList.ToList();
        }

        public async Task<TpntStoreOrgViewModel> GetByIdAsync(Guid id)
        {
            var content = await this._repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TpntStoreOrgViewModel>(content);
            return contentDto;
        }

        public async Task DeleteAsync(Guid id)
        {
            var content = await this._repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // Hard delete: the row is removed from the table once SaveAsync succeeds.
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Both members always throw NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TpntStoreOrgViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
