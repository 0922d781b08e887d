/*
 * Provides create, read, update and hard-delete operations for log entries. Each write goes
 * through the repository and throws when SaveAsync returns false. Entities and view models are
 * converted with AutoMapper, and the claims accessor supplies the creator id on new rows. The
 * filtered query builds a LinqKit predicate from the search model and writes the total count back
 * onto that model. Three interface members are left unsupported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// TPRD_Log表服务实现
    /// </summary>
    public class TprdLogService : ITprdLogService
    {
        private readonly ITprdLogRepository _repository;//访问数据库的TPRD_LogRepository
        private readonly IMapper _mapper;//AutoMapper
        /// <summary>
        /// Only CreateOneAsync reads this; updates in this service stamp no last-updated fields.
        /// </summary>
        private readonly IClaimsAccessor _claims;//API身份认证接口

        public TprdLogService(IClaimsAccessor claims,ITprdLogRepository repository, IMapper mapper)
        {
            this._repository = repository;
            this._mapper = mapper;
            _claims = claims;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateOneAsync(TprdLogViewModel viewModel)
        {
            var content = _mapper.Map<TPRD_Log>(viewModel);
            // The generated Guid goes directly into C_Code, and no separate id is assigned in this
            // method.
            content.C_Code = Guid.NewGuid();
            content.C_CreateBy = _claims.ApiUserId;//创建人id
            content.D_CreateOn = DateTime.Now;//创建时间
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 通过id单条删除TPRD_Log表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // This is a hard delete. The log row is removed outright, unlike stores, which are
            // only disabled through their status.
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 返回的ViewModel列表是不带分页的，如果要带分页看下边带分页的示例
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TprdLogViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // There is no status filter, so every log row is mapped and returned.
            var contentDtoList = _mapper.Map<IEnumerable<TprdLogViewModel>>(pagedList.ToList());
            return contentDtoList.ToList();
        }

        /// <summary>
        /// 带条件分页查询
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TprdLogViewModel>> GetConditionAsync(TprdLogSearchModel searchModel) 
        {
            // The predicate starts from true, so when no C_StoreCode is given every log matches.
            var predicate = PredicateBuilder.New<TPRD_Log>(true);
            //过滤条件
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {
              // This is a substring match on the store code: a partial code matches every log
              // whose code contains it.
              predicate = predicate.And(i => i.C_StoreCode.Contains(searchModel.C_StoreCode));

            }

            PageData<TPRD_Log> list = await _repository.GetPageAsync(predicate, "-D_CreateOn",searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);

            // The total is written back onto the caller's search model, next to the returned page
            // of mapped rows.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TprdLogViewModel>>(list.Rows);

            return dtoList;
        }

        /// <summary>
        /// 通过Id查询数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TprdLogViewModel> GetByIdAsync(Guid id)
        {
            // Unlike update and delete, this method does not check for a missing row before
            // mapping.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TprdLogViewModel>(content);
            return contentDto;
        }

        public async Task UpdateAsync(Guid id, TprdLogUpdateModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // No audit fields are stamped before the map, so only what the update model carries
            // changes on the loaded entity.
            _mapper.Map(updateModel, content, typeof(TprdLogUpdateModel), typeof(TPRD_Log));
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// This and the next two interface members throw NotSupportedException on every call.
        /// </summary>
        public Task<int> UpdateOneAsync(TprdLogViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TprdLogViewModel>> GetByConditionAsync(Expression<Func<TprdLogViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
