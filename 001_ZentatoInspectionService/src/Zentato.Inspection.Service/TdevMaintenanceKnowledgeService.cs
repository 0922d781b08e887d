/*
 * Manages maintenance knowledge records. It maps view models to TDEV_MaintenanceKnowledge entities
 * with AutoMapper, stores them through the repository, and stamps the caller's ApiUserId from the
 * claims accessor on every write. Each write stages a change on the repository, then awaits
 * SaveAsync and throws a plain Exception when that returns false. Records are never physically
 * removed: deletes set C_Status to "0", and the list and search queries return only rows whose
 * C_Status is "1". Three interface members throw NotSupportedException.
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
    public class TdevMaintenanceKnowledgeService : ITdevMaintenanceKnowledgeService

    {

        /// <summary>

        /// 注入连接

        /// </summary>

        private readonly ITdevMaintenanceKnowledgeRepository _repository;

        private readonly IMapper _mapper;

        /// <summary>
        /// Supplies ApiUserId, which is recorded as the creator on insert and as the last updater
        /// on delete and update.
        /// </summary>
        private readonly IClaimsAccessor _claims;



        public TdevMaintenanceKnowledgeService(IClaimsAccessor claims, 

            ITdevMaintenanceKnowledgeRepository repository,

            IMapper mapper)

        {

            _repository = repository;

            _mapper = mapper;

            _claims = claims;



        }



        public async Task CreateOneAsync(TdevMaintenanceKnowledgeViewModel viewModel)

        {



            var content = _mapper.Map<TDEV_MaintenanceKnowledge>(viewModel);

            // The key is always a fresh Guid string, so any C_ID carried over from the view model
            // by the mapping is replaced.
            content.C_ID = Guid.NewGuid().ToString();

            content.C_CreateBy = _claims.ApiUserId;

            content.D_CreateOn = DateTime.Now;



            // New records start active with status "1", the value that GetAllAsync and
            // GetConditionAsync filter on.
            content.C_Status = "1";



            // Create only stages the entity; nothing is stored until SaveAsync below, and a false
            // result becomes an exception.
            _repository.Create(content);



            var result = await _repository.SaveAsync();



            if (!result)

            {

                throw new Exception("创建失败");

            }



        }



        public async Task DeleteAsync(Guid id)

        {

            // Looks the row up by Guid, while the string overload below matches C_ID directly;
            // both then soft-delete the same way.
            var content = await _repository.GetByIdAsync(id);



            if (content == null)

            {

                throw new Exception("数据库中没有此数据");

            }



            content.C_LastUpdatedBy = _claims.ApiUserId;

            content.D_LastUpdatedOn = DateTime.Now;



            // Soft delete: the row stays in the table but drops out of GetAllAsync and
            // GetConditionAsync, which require status "1".
            content.C_Status = "0";



            _repository.Update(content);



            var result = await _repository.SaveAsync();



            if (!result)

            {

                throw new Exception("删除失败");

            }



        }



        public async Task DeleteAsync(string code)

        {

            // FirstOrDefault takes the first match, so the method throws when no row has this C_ID
            // and marks only one row when several share it.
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



        public async Task<IEnumerable<TdevMaintenanceKnowledgeViewModel>> GetAllAsync()

        {

            var pagedList = await _repository.GetAllAsync();

            // Inactive rows are dropped from the set the repository returns, and only the
            // remaining rows are mapped to view models.
            var contentDtoList = _mapper.Map<IEnumerable<TdevMaintenanceKnowledgeViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());

            return contentDtoList.ToList();

        }



        /// <summary>

        /// 条件查询

        /// </summary>

        /// <param name="searchModel">查询条件</param>

        /// <returns></returns>

        public async Task<IEnumerable<TdevMaintenanceKnowledgeViewModel>> GetConditionAsync(TdevMaintenanceKnowledgeSearchModel searchModel)

        {

            // The LinqKit predicate starts as true and each And below narrows it, so with no
            // search fields set only the status check applies.
            var predicate = PredicateBuilder.New<TDEV_MaintenanceKnowledge>(true);

            predicate = predicate.And(i => i.C_Status == "1");



            if (!string.IsNullOrEmpty(searchModel.C_DevTempCode))

                predicate = predicate.And(i => i.C_DevTempCode.Equals(searchModel.C_DevTempCode));

            if (!string.IsNullOrEmpty(searchModel.C_ID))

                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));

            // The name is a substring match, so "pump" matches "Oil pump check", while the
            // template code and id must match exactly.
            if (!string.IsNullOrEmpty(searchModel.C_Name))

                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));





            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn",

                searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);

            // The total match count is written back onto the caller's search model so it can be
            // read alongside the returned page.
            searchModel.TotalCount = list.Totals;



            var dtoList = _mapper.Map<List<TDEV_MaintenanceKnowledge>, List<TdevMaintenanceKnowledgeViewModel>>(list.Rows);



            return dtoList;

        }



        public async Task<TdevMaintenanceKnowledgeViewModel> GetByIdAsync(Guid id)

        {

            // Unlike the list queries, this lookup does not filter on C_Status, so a record with
            // status "0" is still returned.
            var content = await _repository.GetByIdAsync(id);



            var contentDto = _mapper.Map<TdevMaintenanceKnowledgeViewModel>(content);



            return contentDto;

        }



        public async Task UpdateAsync(string code, TdevMaintenanceKnowledgeUpdateModel updateModel)

        {

            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);

            var content = items.FirstOrDefault();

            if (content == null)

            {

                throw new Exception("没有此数据");

            }



            content.C_LastUpdatedBy = _claims.ApiUserId;

            content.D_LastUpdatedOn = DateTime.Now;



            // Copies the update model's mapped members onto the loaded entity in place rather than
            // creating a new one, so members the mapping leaves out keep their stored values.
            _mapper.Map(updateModel, content, typeof(TdevMaintenanceKnowledgeUpdateModel), typeof(TDEV_MaintenanceKnowledge));



            _repository.Update(content);



            var result = await _repository.SaveAsync();



            if (!result)

            {

                throw new Exception("更新失败");

            }



        }

        /// <summary>
        /// This member and the next two throw on every call, so callers must use GetConditionAsync,
        /// GetByIdAsync and UpdateAsync instead.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevMaintenanceKnowledgeViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevMaintenanceKnowledgeViewModel>> GetByConditionAsync(Expression<Func<TdevMaintenanceKnowledgeViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }



}
