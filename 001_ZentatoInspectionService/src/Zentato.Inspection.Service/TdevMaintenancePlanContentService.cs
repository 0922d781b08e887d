/*
 * Manages maintenance plan content records. It maps view models to TDEV_MaintenancePlanContent
 * entities with AutoMapper and stores them through the repository. Each write stages a change,
 * then awaits SaveAsync and throws a plain Exception when that returns false. Deletes remove the
 * row through the repository's Delete instead of marking a status, and no read filters on status.
 * Creation stamps the caller's ApiUserId and the local time; three interface members throw
 * NotSupportedException.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Exceptions;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;


namespace Zentato.Inspection.Service

{
    public class TdevMaintenancePlanContentService : ITdevMaintenancePlanContentService

    {

        /// <summary>

        /// 注入连接

        /// </summary>

        private readonly ITdevMaintenancePlanContentRepository _repository;

        private readonly IMapper _mapper;

        /// <summary>
        /// Read only in CreateOneAsync, where ApiUserId becomes the creator; updates and deletes
        /// record no user.
        /// </summary>
        private readonly IClaimsAccessor _claims;



        public TdevMaintenancePlanContentService(IClaimsAccessor claims, 

            ITdevMaintenancePlanContentRepository repository,

            IMapper mapper)

        {

            _repository = repository;

            _mapper = mapper;

            _claims = claims;



        }



        public async Task CreateOneAsync(TdevMaintenancePlanContentViewModel viewModel)

        {



            var content = _mapper.Map<TDEV_MaintenancePlanContent>(viewModel);

            // The id is always a fresh Guid string, which replaces any C_ID carried over by the
            // mapping.
            content.C_ID = Guid.NewGuid().ToString();

            content.C_CreateBy = _claims.ApiUserId;

            // DateTime.Now records local server time, not UTC.
            content.D_CreateOn = DateTime.Now;



            // Create only stages the entity; the insert happens at SaveAsync, and a false result
            // becomes an exception.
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

                throw new Exception("数据库中没有此数据");

            }

            // Hard delete: once SaveAsync succeeds the row is gone and no longer reachable through
            // any method of this service.
            _repository.Delete(content);



            var result = await _repository.SaveAsync();



            if (!result)

            {

                throw new Exception("删除失败");

            }



        }



        public async Task DeleteAsync(string code)

        {

            // Matches on the string C_ID, so the method throws when none matches and deletes only
            // the first row when several match.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);

            var content = items.FirstOrDefault();



            if (content == null)

            {

                throw new Exception("没有此数据");

            }



            _repository.Delete(content);



            var result = await _repository.SaveAsync();



            if (!result)

            {

                throw new Exception("删除失败");

            }



        }



        public async Task<IEnumerable<TdevMaintenancePlanContentViewModel>> GetAllAsync()

        {

            var pagedList = await _repository.GetAllAsync();

            // Every stored row is mapped and returned, because this entity gets no status filter
            // here.
            var contentDtoList = _mapper.Map<IEnumerable<TdevMaintenancePlanContentViewModel>>(pagedList.ToList());

            return contentDtoList.ToList();

        }



        /// <summary>

        /// 条件查询

        /// </summary>

        /// <param name="searchModel">查询条件</param>

        /// <returns></returns>

        public async Task<IEnumerable<TdevMaintenancePlanContentViewModel>> GetConditionAsync(TdevMaintenancePlanContentSearchModel searchModel)

        {

            // Starts as true so that an empty search model matches every row; each non-empty field
            // adds an AND condition.
            var predicate = PredicateBuilder.New<TDEV_MaintenancePlanContent>(true);



            if (!string.IsNullOrEmpty(searchModel.C_DeviceTempOpsContentCode))

                predicate = predicate.And(i => i.C_DeviceTempOpsContentCode.Equals(searchModel.C_DeviceTempOpsContentCode));

            if (!string.IsNullOrEmpty(searchModel.C_ID))

                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));

            // The plan code is a substring match, so "MP01" also matches "MP012", while the
            // content code and id must match exactly.
            if (!string.IsNullOrEmpty(searchModel.C_MaintenancePlanCode))

                predicate = predicate.And(i => i.C_MaintenancePlanCode.Contains(searchModel.C_MaintenancePlanCode));





            // The sort order and paging settings go straight to the repository, and TotalCount
            // receives the total match count for the caller.
            var list = await _repository.GetPageAsync(predicate, "C_ID,-D_CreateOn",

                searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);

            searchModel.TotalCount = list.Totals;



            var dtoList = _mapper.Map<List<TDEV_MaintenancePlanContent>, List<TdevMaintenancePlanContentViewModel>>(list.Rows);



            return dtoList;

        }



        public async Task<TdevMaintenancePlanContentViewModel> GetByIdAsync(Guid id)

        {

            var content = await _repository.GetByIdAsync(id);



            // No existence or status check is made here, so the fetched entity goes straight to
            // the mapper.
            var contentDto = _mapper.Map<TdevMaintenancePlanContentViewModel>(content);



            return contentDto;

        }



        public async Task UpdateAsync(string code, TdevMaintenancePlanContentUpdateModel updateModel)

        {

            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);

            var content = items.FirstOrDefault();

            if (content == null)

            {

                throw new Exception("没有此数据");

            }



            // Maps the update model onto the existing entity in place, so unmapped members keep
            // their stored values; no last-updated fields are set here.
            _mapper.Map(updateModel, content, typeof(TdevMaintenancePlanContentUpdateModel), typeof(TDEV_MaintenancePlanContent));



            _repository.Update(content);



            var result = await _repository.SaveAsync();



            if (!result)

            {

                throw new Exception("更新失败");

            }



        }

        /// <summary>
        /// This member and the next two throw on every call, so callers must use the query and
        /// update methods above.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevMaintenancePlanContentViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevMaintenancePlanContentViewModel>> GetByConditionAsync(Expression<Func<TdevMaintenancePlanContentViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }



}
