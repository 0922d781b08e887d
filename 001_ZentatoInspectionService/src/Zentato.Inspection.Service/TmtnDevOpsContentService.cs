/*
 * Provides create, read, update and soft-delete operations for DevOps content records, translating
 * between view models and TMTN_DevOpsContent entities through AutoMapper. Each write stages a
 * change on the repository and then calls SaveAsync, turning a false result into an exception.
 * Records are never physically removed: C_Status "1" marks a live row and "0" a deleted one. The
 * current API user from the claims accessor is stamped into the create and update audit fields.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public partial class TmtnDevOpsContentService : ITmtnDevOpsContentService
    {
        #region Define
        private readonly ITmtnDevOpsContentRepository _repository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, which is written to C_CreateBy on create and to C_LastUpdatedBy on
        /// update and delete.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        #endregion

        #region Constructor
        public TmtnDevOpsContentService(IClaimsAccessor claims, ITmtnDevOpsContentRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }
        #endregion

        #region CRUD
        public async Task CreateOneAsync(TmtnDevOpsContentViewModel viewModel)
        {
            var content = _mapper.Map<TMTN_DevOpsContent>(viewModel);
            // The key is stored as a Guid string, so the string-based DeleteAsync and UpdateAsync
            // overloads look rows up by this text.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // New rows start as live ("1"), which is the only status GetAllAsync returns.
            content.C_Status = "1";
            // Create only stages the entity; nothing is persisted until SaveAsync below succeeds.
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Soft delete by primary key: the row stays in the table with status "0" and fresh audit
        /// fields, and a missing row throws before anything is saved.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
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
        /// Same soft delete, but matched on the C_ID text; if the condition returned several rows,
        /// only the first would be changed.
        /// </summary>
        public async Task DeleteAsync(string code)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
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

        public async Task<IEnumerable<TmtnDevOpsContentViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // The status filter runs in memory after every row has been loaded, so deleted rows
            // are fetched and then discarded.
            var contentDtoList = _mapper.Map<IEnumerable<TmtnDevOpsContentViewModel>>(pagedList.Where(i=>i.C_Status== "1").ToList());
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TmtnDevOpsContentViewModel>> GetConditionAsync(TmtnDevOpsContentSearchModel searchModel)
        {
            // Starting from an always-true predicate means an empty search model matches every
            // row, including deleted ones unless C_Status is given. For example, C_StoreCode "S01"
            // plus C_Name "pump" gives StoreCode == "S01" AND Name contains "pump".
            var predicate = PredicateBuilder.New<TMTN_DevOpsContent>(true);
            if (!string.IsNullOrEmpty(searchModel.C_Status))
                predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
                predicate = predicate.And(i => i.C_StoreCode.Equals(searchModel.C_StoreCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            // Name is a substring match; the other three filters above need exact equality.
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));

            // Results are ordered by I_Sort, and paging is controlled by the search model's
            // IsPagination, PageIndex and PageSize.
            var list = await _repository.GetPageAsync(predicate, "I_Sort", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            // The total is written back onto the caller's search model so the caller can build
            // paging from it.
            searchModel.TotalCount = list.Totals;
            List<TmtnDevOpsContentViewModel> dtoList = _mapper.Map<List<TMTN_DevOpsContent>, List<TmtnDevOpsContentViewModel>>(list.Rows);
            return dtoList;
        }

        public async Task<TmtnDevOpsContentViewModel> GetByIdAsync(Guid id)
        {
            // Unlike the delete and update paths, there is no null check here, and the mapped
            // result is returned as is.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TmtnDevOpsContentViewModel>(content);
            return contentDto;
        }

        public async Task UpdateAsync(string code, TmtnDevOpsContentUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // Audit fields are set first; the update model is then mapped onto the same tracked
            // entity, so only the members it maps are changed.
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

        #endregion

        /// <summary>
        /// Always throws NotSupportedException, like the two methods below.
        /// </summary>
        public Task<int> UpdateOneAsync(TmtnDevOpsContentViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TmtnDevOpsContentViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TmtnDevOpsContentViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
