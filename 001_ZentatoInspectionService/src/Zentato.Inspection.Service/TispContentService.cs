/*
 * Manages inspection content items and bulk-saves imported contents, groups and group links.
 * Single-item create, update and soft delete stamp the acting user and local time, then save
 * through the repository and throw when the save reports false. The bulk save instead runs on a
 * unit of work inside one transaction. It registers contents, then groups, then group items, and
 * commits only when the last step that ran succeeded. Queries filter by store code, either in
 * memory over all rows or through a LinqKit predicate passed to the repository's paging call.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Dto;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TispContentService : ITispContentService
    {
        private readonly ITispContentRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        /// <summary>
        /// Owns the transaction used only by CreateIspContent. The other methods save through the
        /// repository.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        public TispContentService(IClaimsAccessor claims, ITispContentRepository repository, IMapper mapper, IUnitOfWork unitOfWork)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// 创建巡检内容
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TispContentViewModel viewModel)
        {

            TISP_Content content = _mapper.Map<TISP_Content>(viewModel);
            // Key, creator, creation time and status are set after mapping, so they override the
            // view model. A new item always starts with status "1".
            content.C_ID = Guid.NewGuid();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";
            _repository.Create(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 保存巡检相关数据到数据库
        /// </summary>
        /// <returns></returns>
        public async Task<bool> CreateIspContent(List<TISP_Content> contentArray, List<TISP_ContentGroup> contentGroupArray, List<TISP_ContentGroupItem> groupItemArray)
        {
            bool result = false;
            // The transaction opens before any registration so the three lists commit or roll back
            // together in the finally block.
            _unitOfWork.BeginTransaction();
            try
            {
                if (contentArray.Count > 0)
                    result = await _unitOfWork.RegisterRangeNew(contentArray);

                // Groups are registered only if the content step succeeded or there were no
                // contents to register. A failed content step leaves result false, which skips
                // every later step.
                if (contentGroupArray.Count > 0 && (result || contentArray.Count == 0))
                    result = await _unitOfWork.RegisterRangeNew(contentGroupArray);

                // Example: 2 contents, 0 groups and 3 items. Contents return true, groups are
                // skipped, and items run because result is still true. Had contents returned
                // false, both later steps would be skipped and the transaction rolled back. With
                // all three lists empty nothing runs, so result stays false and the method rolls
                // back and returns false.
                if (groupItemArray.Count > 0 && (result || contentArray.Count + contentGroupArray.Count == 0))
                    result = await _unitOfWork.RegisterRangeNew(groupItemArray);
            }
            catch
            {
                // Setting result to false before rethrowing makes the finally block roll back
                // instead of commit.
                result = false;
                throw;
            }
            finally
            {
                // Whether to commit or roll back depends only on the result of the last step that
                // ran.
                if (result) await _unitOfWork.CommitAsync();
                else _unitOfWork.Rollback();
            }

            return result;
        }

        /// <summary>
        /// 逻辑删除巡检内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检内容");

            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // This is a soft delete: the status becomes "0" and the row remains in the table.
            content.C_Status = "0";
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 获取所有巡检内容（过滤了已删除项）
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TispContentViewModel>> GetAllAsync(string storeCode)
        {
            var pagedList = await _repository.GetAllAsync();
            // Every row is loaded and the store filter runs in memory afterwards. The == operator
            // compares strings ordinally, so codes that differ only in case do not match.
            var contentDtoList = _mapper.Map<IEnumerable<TispContentViewModel>>(pagedList.Where(i => i.C_StoreCode == storeCode));
            return contentDtoList.ToList();
        }

        /// <summary>
        /// 根据条件获取巡检内容
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TispContentViewModel>> GetContentsConditionAsync(TispContentSearchModel searchModel)
        {
            // Starting the builder with true lets each condition below be added with And, with no
            // special case for the first one.
            ExpressionStarter<TISP_Content> predicate = PredicateBuilder.New<TISP_Content>(true);
            // The store code condition is always applied. Status and name are added only when they
            // are non-empty.
            predicate = predicate.And(i => i.C_StoreCode.Equals(searchModel.C_StoreCode));
            if (!string.IsNullOrEmpty(searchModel.C_Status))
                predicate = predicate.And(i => i.C_Status.Contains(searchModel.C_Status));
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));

            // Rows are ordered by I_Sort. Whether to paginate, and the page index and size, are
            // all taken from the search model.
            var list = await _repository.GetPageAsync(predicate, "I_Sort", searchModel.IsPagination,
                searchModel.PageIndex, searchModel.PageSize, true);
            // The unpaged total is written back onto the search model, which is how callers learn
            // it.
            searchModel.TotalCount = list.Totals;

            var dtoList = _mapper.Map<List<TISP_Content>, List<TispContentViewModel>>(list.Rows);
            return dtoList;
        }

        /// <summary>
        /// 根据巡检内容ID获取对象
        /// </summary>
        /// <param name="id">巡检内容ID</param>
        /// <returns></returns>
        public async Task<TispContentViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TispContentViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// 根据ID更新巡检内容对象
        /// </summary>
        /// <param name="id">巡检内容ID</param>
        /// <param name="updateModel">巡检内容信息</param>
        /// <returns></returns>
        public async Task UpdateAsync(Guid id, TispContentUpdateViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检点");

            }
            // The map runs first, then the audit fields and status are assigned, so those
            // assignments win over anything the mapping wrote. Status takes updateModel.C_Status
            // as given, so an update can both deactivate and reactivate an item.
            _mapper.Map(updateModel, content, typeof(TispContentUpdateViewModel), typeof(TISP_Content));
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = updateModel.C_Status;
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public Task<int> UpdateOneAsync(TispContentViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TispContentViewModel>> GetByConditionAsync(Expression<Func<TispContentViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
