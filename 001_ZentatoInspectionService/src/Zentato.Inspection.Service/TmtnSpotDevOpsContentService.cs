/*
 * Manages spot DevOps content records through a repository. It maps between view models and
 * TMTN_SpotDevOpsContent entities with AutoMapper and stamps audit fields from the current claims.
 * Records are only soft-deleted: creation sets C_Status to "1", both delete paths set it to "0",
 * and GetAllAsync returns only status "1" rows. Each write goes through Create or Update followed
 * by SaveAsync, and a false save result becomes an exception. The last three interface members
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Service
{
    public class TmtnSpotDevOpsContentService : ITmtnSpotDevOpsContentService
    {
        private readonly ITmtnSpotDevOpsContentRepository _repository;
        private readonly AutoMapper.IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, which is written into the creator and last-updater audit columns.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        public TmtnSpotDevOpsContentService(IClaimsAccessor claims, ITmtnSpotDevOpsContentRepository repository, AutoMapper.IMapper mapper)
        {
            this._repository = repository;
            this._mapper = mapper;
            _claims = claims;
        }

        public async System.Threading.Tasks.Task CreateOneAsync(TmtnSpotDevOpsContentViewModel viewModel)
        {
            var content = _mapper.Map<TMTN_SpotDevOpsContent>(viewModel);
            // The key is a fresh GUID string made here, so any C_ID mapped from the view model is
            // replaced.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            // Timestamps use local server time, not UTC.
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("创建失败");
            }
        }

        /// <summary>
        /// Soft delete by Guid key through GetByIdAsync: a missing row throws, otherwise the row is
        /// marked "0" and the updater is recorded.
        /// </summary>
        public async System.Threading.Tasks.Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new System.Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("删除失败");
            }
        }
        /// <summary>
        /// Same soft delete as the Guid overload, but the string is matched against C_ID by a
        /// condition query and the first match is used; no match throws.
        /// </summary>
        public async System.Threading.Tasks.Task DeleteAsync(string code)
        {
            var items = await _repository.GetByConditionAsync(C =>C.C_ID==code);
            var content =items.FirstOrDefault();
            if (content == null)
            {
                throw new System.Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("删除失败");
            }
        }
        public async System.Threading.Tasks.Task<IEnumerable<TmtnSpotDevOpsContentViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // All rows are loaded and the status filter runs in memory, so rows marked "0" are
            // fetched but never returned.
            var contentDtoList = _mapper.Map<IEnumerable<TmtnSpotDevOpsContentViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        public async System.Threading.Tasks.Task<IEnumerable<TmtnSpotDevOpsContentViewModel>> GetConditionAsync(
            TmtnSpotDevOpsContentSearchModel searchModel)
        {
            // Starts from an always-true predicate, so an empty search model matches every row;
            // each non-empty field ANDs one clause. Spot code and ID must match exactly, while
            // content code matches as a substring, so "AB" matches "XABY".
            var predicate = LinqKit.PredicateBuilder.New<TMTN_SpotDevOpsContent>(true);
            if (!string.IsNullOrEmpty(searchModel.C_SpotCode))
                predicate = predicate.And(i => i.C_SpotCode.Equals(searchModel.C_SpotCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            if (!string.IsNullOrEmpty(searchModel.C_DevOpsContentCode))
                predicate = predicate.And(i => i.C_DevOpsContentCode.Contains(searchModel.C_DevOpsContentCode));
            // The sort string names C_Name and D_CreateOn, the latter with a leading minus; paging
            // flag, index and size come from the search model.
            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            // The total row count goes back to the caller through the search model it passed in,
            // not through the return value.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TMTN_SpotDevOpsContent>, List<TmtnSpotDevOpsContentViewModel>>(list.Rows);
            return dtoList;
        }

        public async System.Threading.Tasks.Task<TmtnSpotDevOpsContentViewModel> GetByIdAsync(Guid id)
        {
            // There is no null check: a missing id goes straight to the mapper.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TmtnSpotDevOpsContentViewModel>(content);
            return contentDto;
        }
        public async System.Threading.Tasks.Task UpdateAsync(string code, TmtnSpotDevOpsContentUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            {
                if (content == null)
                {
                    throw new System.Exception("没有此数据");
                }
                content.C_LastUpdatedBy = _claims.ApiUserId;
                content.D_LastUpdatedOn = DateTime.Now;
                // The audit fields are set before the mapper copies updateModel onto the entity,
                // so the stored values are whatever the mapping leaves.
                _mapper.Map(updateModel, content);
                _repository.Update(content);
                var result = await _repository.SaveAsync();
                if (!result)
                {
                    throw new System.Exception("更新失败");
                }
            }
        }

        /// <summary>
        /// Not supported by this service; calling it, IsExistAsync or GetByConditionAsync always
        /// throws.
        /// </summary>
        public System.Threading.Tasks.Task<int> UpdateOneAsync(TmtnSpotDevOpsContentViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public System.Threading.Tasks.Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public System.Threading.Tasks.Task<IEnumerable<TmtnSpotDevOpsContentViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TmtnSpotDevOpsContentViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
