/*
 * Manages product SKU records: it maps view models to TPRD_ProdSKU entities, stamps audit fields
 * from the caller's claims, and saves through the repository. When a lookup misses or SaveAsync
 * returns false, it throws a plain Exception. Rows are never removed: deletion sets C_Status to
 * "0", and both list methods return only rows whose C_Status is "1". The conditional search builds
 * a LinqKit predicate, pages through the repository and writes the total row count back onto the
 * search model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using System.Linq.Expressions;
using LinqKit;
using System;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Common.Exceptions;
using Zentato.Inspection.Common.Accessor.Interface;

namespace Zentato.Inspection.Service
{
    public class TprdProdSKUService : ITprdProdSKUService
    {
        private readonly ITprdProdSKURepository _repository;

        private readonly IMapper _mapper;

        private readonly IClaimsAccessor _claims;

        public TprdProdSKUService(
            IClaimsAccessor claims,
            ITprdProdSKURepository repository,
            IMapper mapper
            )
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        public async Task CreateOneAsync(TprdProdSKUViewModel viewModel)
        {
            // Whatever C_SKUCode the view model carries is overwritten with a fresh GUID string.
            // Status starts at "1", so the new row shows up at once in GetAllAsync and
            // GetConditionAsync.
            TPRD_ProdSKU content = _mapper.Map<TPRD_ProdSKU>(viewModel);
            content.C_SKUCode = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";

            _repository.Create(content);

            // A false return from SaveAsync, rather than a thrown error, is the failure signal and
            // is turned into an exception here.
            bool result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task DeleteAsync(string id)
        {
            TPRD_ProdSKU content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // This is a soft delete: the row stays with status "0" and the update stamps. It drops
            // out of both list queries, but GetByIdAsync still finds it because that lookup has no
            // status filter.
            content.C_Status = "0";
            _repository.Update(content);

            bool result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("删除失败");
            }

        }

        public async Task<IEnumerable<TprdProdSKUViewModel>> GetAllAsync()
        {
            // 执行查询
            IEnumerable<TPRD_ProdSKU> pagedList = await _repository.GetAllAsync();
            // The static type is IEnumerable, so this status filter runs in memory over every row
            // the repository returned.
            IEnumerable<TprdProdSKUViewModel> contentDtoList = _mapper.Map<IEnumerable<TprdProdSKUViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TprdProdSKUViewModel>> GetConditionAsync(TprdProdSKUSearchModel searchModel)
        {
            // The predicate starts from the active-status condition, and each non-empty criterion
            // is ANDed on. An empty C_Name adds no filter at all rather than matching empty names.
            // Text fields use Contains, so a C_Name of "bolt" matches "Hex bolt M8".
            ExpressionStarter<TPRD_ProdSKU> predicate = PredicateBuilder.New<TPRD_ProdSKU>(i => i.C_Status == "1");

            // A null or Guid.Empty type code means no type filter.
            if (searchModel.C_TypeCode.HasValue && !Guid.Empty.Equals(searchModel.C_TypeCode))
                predicate = predicate.And(i => i.C_TypeCode.Equals(searchModel.C_TypeCode));
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_Spec))
                predicate = predicate.And(i => i.C_Spec.Contains(searchModel.C_Spec));
            if (!string.IsNullOrEmpty(searchModel.C_Brand))
                predicate = predicate.And(i => i.C_Brand.Contains(searchModel.C_Brand));
            if (!string.IsNullOrEmpty(searchModel.C_Vender))
                predicate = predicate.And(i => i.C_Vender.Contains(searchModel.C_Vender));
            if (!string.IsNullOrEmpty(searchModel.C_ProdArea))
                predicate = predicate.And(i => i.C_ProdArea.Contains(searchModel.C_ProdArea));

            // 设置排序
            string sorting = "C_Name,-D_CreateOn";//默认排序字段

            // The sort string, the pagination flag, the page index and the page size are passed to
            // the repository unchanged, and the repository interprets them.
            PageData<TPRD_ProdSKU> list = await this._repository.GetPageAsync(predicate, sorting,
                searchModel.IsPagination,
                searchModel.PageIndex, searchModel.PageSize);

            // The total is returned through the caller's own search model, so callers read
            // TotalCount from the object they passed in.
            searchModel.TotalCount = list.Totals;

            List<TprdProdSKUViewModel> dtoList = _mapper.Map<List<TPRD_ProdSKU>, List<TprdProdSKUViewModel>>(list.Rows);

            return dtoList;
        }

        public async Task<TprdProdSKUViewModel> GetByIdAsync(string id)
        {
            // Matches on C_SKUCode with no status check. When nothing matches it returns null
            // instead of throwing as the write methods do.
            var item = await _repository.GetByConditionAsync(i => i.C_SKUCode == id);

            TPRD_ProdSKU content = item.FirstOrDefault();
            if (content == null) return null;

            TprdProdSKUViewModel contentDto = _mapper.Map<TprdProdSKUViewModel>(content);

            return contentDto;
        }

        public async Task UpdateAsync(string id, TprdProdSKUUpdateModel updateModel)
        {
            TPRD_ProdSKU content = await _repository.GetByIdAsync(id);

            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;

            // The audit stamps are set before the map, so any value the mapping configuration
            // writes to those properties wins.
            _mapper.Map(updateModel, content, typeof(TprdProdSKUUpdateModel), typeof(TPRD_ProdSKU));

            _repository.Update(content);

            bool result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Calling this interface member, or either of the two below, always throws
        /// NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TprdProdSKUViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TprdProdSKUViewModel>> GetByConditionAsync(Expression<Func<TprdProdSKUViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
