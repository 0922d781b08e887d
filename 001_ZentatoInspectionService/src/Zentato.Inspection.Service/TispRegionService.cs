/*
 * Manages region records by mapping between view models and TISP_Region entities with AutoMapper
 * and persisting them through the region repository. Each write stamps the caller's ApiUserId from
 * the claims accessor and the local time, then calls SaveAsync and throws when it returns false.
 * C_Status works as an active flag: create sets it to '1' and delete sets it to '0'. The list and
 * search reads return only rows with '1', but the single-record read does not filter.
 * UpdateOneAsync, IsExistAsync and GetByConditionAsync throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using AutoMapper;
using Zentato.Inspection.Model.Enmus;
using LinqKit;
using Zentato.Inspection.Common.Extentions;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Service 
{
    public class TispRegionService:ITispRegionService
    {
        private readonly ITispRegionRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;

        public TispRegionService(IClaimsAccessor claims,ITispRegionRepository repository,IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        public async Task CreateOneAsync(TispRegionViewModel viewModel)
        {
            // The audit and status values set below replace whatever the mapping produced for
            // those members.
            var content = _mapper.Map<TISP_Region>(viewModel);
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = '1';
            // Create only stages the entity. Nothing is written until SaveAsync, and a false
            // result from it becomes an exception.
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检路线");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Delete is soft: the row stays and only its status changes to '0'. That hides it from
            // GetAllAsync and GetRegionsConditionAsync, while GetByIdAsync still returns it.
            content.C_Status = '0';
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<IEnumerable<TispRegionViewModel>> GetAllAsync()
        {
            IEnumerable<TISP_Region> pagedList = await _repository.GetAllAsync();
            // The filter runs in memory after the repository returns every row, so inactive rows
            // are loaded and then dropped before mapping.
            IEnumerable<TispRegionViewModel> contentDtoList = _mapper.Map<IEnumerable<TispRegionViewModel>>(pagedList.Where(i=>i.C_Status=='1').ToList());
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TispRegionViewModel>> GetRegionsConditionAsync(TispRegionSearchModel searchModel)
        {
            // The predicate starts as always-true so the optional filters can be chained with And.
            // With a null or empty name, every active region matches.
            var predicate = PredicateBuilder.New<TISP_Region>(true);
            predicate=predicate.And(i=>(i.C_Status.Equals('1')));
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => (i.C_Name.Contains(searchModel.C_Name)));

            // The sort string orders by C_Name ascending, then D_CreateOn descending because of
            // the leading minus. Paging is applied only when IsPagination is set, using PageIndex
            // and PageSize.
            PageData<TISP_Region> list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn",searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            // The total count is written back onto the caller's search model, so callers read it
            // from the object they passed in, not from the return value.
            searchModel.TotalCount = list.Totals;
            List<TispRegionViewModel> dtoList = _mapper.Map<List<TISP_Region>, List<TispRegionViewModel>>(list.Rows);
            return dtoList;
        }

        public async Task<TispRegionViewModel> GetByIdAsync(Guid id)
        {
            // There is no existence or status check here, unlike in Delete and Update. A missing
            // id goes straight to the mapper, and a soft-deleted region is still returned.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TispRegionViewModel>(content);
            return contentDto;
        }

        public async Task UpdateAsync(Guid id, TispRegionUpdateViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检路线");
            }
            // The audit fields are set before the mapping, so if the update model maps onto these
            // same members, its values win.
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }

        }

        public Task<int> UpdateOneAsync(TispRegionViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TispRegionViewModel>> GetByConditionAsync(Expression<Func<TispRegionViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
