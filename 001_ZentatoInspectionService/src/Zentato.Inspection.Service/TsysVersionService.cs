/*
 * Manages TSYS_Version app-version records. It maps the view model to the entity, stamps the audit
 * fields from the claims accessor, writes through the repository and throws when SaveAsync returns
 * false. Deletion is a soft delete that sets C_Status to "0", and both list methods return only
 * rows whose status is "1". Ids are Guid values, and no uniqueness check is made on create or
 * update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Utility.Extensions;
using Zentato.Inspection.Common.Utility.Helpers;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.UnitWork;
using AutoMapper;
using Newtonsoft.Json.Linq;
using Mapster;
using Zentato.Core.Common.FilesHelper;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using Zentato.Inspection.Common.Utility;
using Microsoft.EntityFrameworkCore;
using LinqKit;

namespace Zentato.Inspection.Service
{
    public class TsysVersionService : ITsysVersionService
    {
        private readonly ITsysVersionRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TsysVersionService(IClaimsAccessor claims, ITsysVersionRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }
        /// <summary>
        /// 创建一个APP
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TsysVersionViewModel viewModel)
        {
            var content = _mapper.Map<TSYS_Version>(viewModel);

            // A fresh Guid is assigned after mapping, replacing any id carried by the view model.
            content.C_ID = Guid.NewGuid();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // GetAllAsync and GetConditionAsync return only status "1" rows, so this makes the new
            // version visible to both.
            content.C_Status = "1";
            _repository.Create(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }
        /// <summary>
        ///  删除一个APP
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)

        {
            // A missing id throws. An existing row stays in the table with status "0", which hides
            // it from both list methods but not from GetByIdAsync.
            var content = await _repository.GetByIdAsync(id);
            if (content == null) throw new Exception("数据库中没有此数据");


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
        /// 获取全部 列表
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TsysVersionViewModel>> GetAllAsync()
        {

            // Every row is loaded from the repository, and the status "1" filter is then applied
            // in memory.
            var pagedList = await _repository.GetAllAsync();
            // ToList runs the filter before mapping, so the mapper receives a concrete list.
            var contentDtoList = _mapper.Map<IEnumerable<TsysVersionViewModel>>(pagedList.Where(i=>i.C_Status=="1").ToList());

            return contentDtoList.ToList();
        }
        /// <summary>
        /// 获取条件分页列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TsysVersionViewModel>> GetConditionAsync(TsysVersionSearchModel searchModel)
        {
            var predicate = PredicateBuilder.New<TSYS_Version>(true);

                // The status is fixed to "1" here, and the search model offers no way to include
                // deleted rows.
                predicate = predicate.And(i => i.C_Status.Equals("1"));

         

            // The app code is a substring match; for example, searching "ab" matches "xabc".
            if (!string.IsNullOrEmpty(searchModel.C_AppCode)) predicate = predicate.And(i => i.C_AppCode.Contains(searchModel.C_AppCode));
           


            // The paging flag, page index and page size come straight from the search model, and
            // TotalCount is then set on that same model for the caller.
            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            searchModel.TotalCount = list.Totals;

            var dtoList = _mapper.Map<List<TSYS_Version>, List<TsysVersionViewModel>>(list.Rows);

            return dtoList;
        }

        public async Task<TsysVersionViewModel> GetByIdAsync(Guid id)
        {
            // No status filter is applied, so a soft-deleted version is still found by its id.
            var content = await _repository.GetByIdAsync(id);
       
            var contentDto = _mapper.Map<TsysVersionViewModel>(content);

            return contentDto;
        }
        /// <summary>
        /// 更新一个APP
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(Guid id, TsysVersionUpdateModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);

            if (content == null)
            {
                throw new Exception("没有此数据");
            }
           

      

            // Unlike the BOX spot service, the updater here is always ApiUserId, with no Linsence
            // check.
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Maps the update model onto the loaded entity in place; which fields it overwrites
            // depends on the mapping configuration.
            _mapper.Map(updateModel, content);

         
           _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }

        }

        public Task<int> UpdateOneAsync(TsysVersionViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TsysVersionViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TsysVersionViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
