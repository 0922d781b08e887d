/*
 * Manages WebScada records. It maps view models to entities and back with AutoMapper, stamps audit
 * fields from the caller's claims, and saves through the repository. Rows are soft-deleted: status
 * "1" marks a live row and "0" a deleted one, and the list and search reads keep only "1". Each
 * write loads or builds the entity, sets its audit fields, stages it with Create or Update, and
 * then calls SaveAsync, throwing if that returns false. Search narrows a LinqKit predicate and
 * writes the total count back into the search model.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TdevWebScadaService : ITdevWebScadaService
    {
        private readonly ITdevWebScadaRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TdevWebScadaService(IClaimsAccessor claims,ITdevWebScadaRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }
        public async Task CreateOneAsync(TdevWebScadaViewModel viewModel)
        {
            var content = _mapper.Map<TDEV_WebScada>(viewModel);
            // The key is always generated here as a new GUID string, so any id mapped in from the
            // view model is overwritten.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // New rows start live, so the status-filtered reads include them at once.
            content.C_Status = "1";
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result) { throw new Exception("创建失败"); }
        }

        public async Task DeleteAsync(string code)
        {
            // This is a soft delete: the row stays and only gets status "0" plus updater stamps.
            // The lookup ignores status, so deleting a row that is already deleted succeeds and
            // stamps it again.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null) { throw new Exception("没有此数据"); }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result) { throw new Exception("删除失败"); }
        }

        public async Task<IEnumerable<TdevWebScadaViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // The live-status filter runs on the full result after the repository returns it.
            var contentDtoList = _mapper.Map<IEnumerable<TdevWebScadaViewModel>>(pagedList.Where<TDEV_WebScada>(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TdevWebScadaViewModel>> GetConditionAsync(TdevWebScadaSearchModel searchModel)
        {
            // Starting from an always-true predicate lets each And only narrow it. With every
            // search field null or empty, this matches all live rows.
            var predicate = PredicateBuilder.New<TDEV_WebScada>(true);
            predicate = predicate.And(i => i.C_Status == "1");
            if (!string.IsNullOrEmpty(searchModel.C_DevCode))
                predicate = predicate.And(i => i.C_DevCode.Equals(searchModel.C_DevCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            var list = await _repository.GetPageAsync(
                        predicate, 
                        "C_Name,-D_CreateOn", 
                        searchModel.IsPagination, 
                        searchModel.PageIndex, 
                        searchModel.PageSize,
                        true);
            // The total is written back into the caller's search model, so the caller reads it
            // from there after the call.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TDEV_WebScada>, List<TdevWebScadaViewModel>>(list.Rows);

            return dtoList;
        }

        public async Task<TdevWebScadaViewModel> GetByIdAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevWebScadaViewModel>(content);
            return contentDto;
        }

        public async Task UpdateAsync(string code, TdevWebScadaUpdateModel updateModel)
        {
           
            // The lookup matches on id only, so a soft-deleted row can still be updated.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null) { throw new Exception("没有此数据"); }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // The audit stamps are set before mapping, and the update model is mapped onto the
            // loaded instance instead of a new entity.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result) { throw new Exception("更新失败"); }
        }

        /// <summary>
        /// Partial-field updates are not offered here; UpdateAsync is the only update path.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevWebScadaViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevWebScadaViewModel>> GetByConditionAsync(Expression<Func<TdevWebScadaViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
