/*
 * Manages area records with soft deletion. Creating a record assigns a fresh GUID string as
 * C_Code, stamps the current user and local time, and sets C_Status to "1". Both delete overloads
 * only set C_Status to "0" and record who made the change. Reads come in three forms: GetAllAsync
 * returns only rows with status "1", GetConditionAsync builds an optional filter and leaves paging
 * to the repository, and GetByIdAsync maps a single row. Every write stages the change on the
 * repository, calls SaveAsync, and throws a plain Exception if it reports false.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TpntAreaService : ITpntAreaService
    {
        private readonly ITpntAreaRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;

        public TpntAreaService(IClaimsAccessor claims, ITpntAreaRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        public async Task CreateOneAsync(TpntAreaViewModel viewModel)
        {

            // The entity is mapped first and then overwritten, so any C_Code, creator or status
            // sent in the view model is replaced by the values set on the server below.
            var content = _mapper.Map<TPNT_Area>(viewModel);
            content.C_Code = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";
            this._repository.Create(content);
            var result = await this._repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }

        }

        /// <summary>
        /// Soft delete by primary key: the row stays in the table, and afterward only GetAllAsync,
        /// or a search with C_Status "1", leaves it out.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var content = await this._repository.GetByIdAsync(id);
            if (null == content)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// Same soft delete, but the row is looked up by C_Code; if several rows share the code,
        /// only the first one returned is marked.
        /// </summary>
        public async Task DeleteAsync(string code)
        {
            var items = await this._repository.GetByConditionAsync(C => C.C_Code == code);
            var content = items.FirstOrDefault();
            if (null == content)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<IEnumerable<TpntAreaViewModel>> GetAllAsync()
        {
            var pagedList = await this._repository.GetAllAsync();
            // The status filter runs in memory after the repository returns every row, so deleted
            // rows are fetched and then dropped before mapping.
            var contentDtoList = _mapper.Map<IEnumerable<TpntAreaViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            var result = contentDtoList.ToList();
            return result;
        }

        public async Task<IEnumerable<TpntAreaViewModel>> GetConditionAsync(TpntAreaSearchModel searchModel)
        {
            // Starting from true means an empty search model matches every row, including
            // soft-deleted ones. Each non-empty field then narrows the match with AND: for
            // example, C_Status "1" with C_Name "East" keeps active rows whose name contains
            // "East".
            var predicate = PredicateBuilder.New<TPNT_Area>(true);
            if (!string.IsNullOrEmpty(searchModel.C_Status)) predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode)) predicate = predicate.And(i => i.C_StoreCode.Equals(searchModel.C_StoreCode));
            if (!string.IsNullOrEmpty(searchModel.C_Code)) predicate = predicate.And(i => i.C_Code.Equals(searchModel.C_Code));
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));

            var list = await _repository.GetPageAsync(predicate, "I_Sort",
                searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            // TotalCount is written back onto the caller's search model, so the caller can read
            // the total alongside the returned page.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TPNT_Area>, List<TpntAreaViewModel>>(list.Rows);
            return dtoList;

        }

        public async Task<TpntAreaViewModel> GetByIdAsync(Guid id)
        {
            var content = await this._repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TpntAreaViewModel>(content);
            return contentDto;
        }

        public async Task UpdateAsync(string code, TpntAreaUpdateModel updateModel)
        {
            var items = await this._repository.GetByConditionAsync(C => C.C_Code == code);
            var content = items.FirstOrDefault();
            if (null == content)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // The audit fields are set before mapping, so if the update model also maps those
            // properties, its values win.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// These members satisfy the interface but always throw NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TpntAreaViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TpntAreaViewModel>> GetByConditionAsync(Expression<Func<TpntAreaViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
