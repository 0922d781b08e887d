/*
 * Manages TDEV_DeviceTempArchives rows through the same pattern as the device part service.
 * AutoMapper turns view models into entities on create and copies update models onto loaded
 * entities, and the repository stores them. Each write records the current user and local time,
 * then throws when SaveAsync reports false. Records are soft-deleted by setting C_Status to "0".
 * List and search return only status "1", while lookup by id and update do not filter on status.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Api;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TdevDeviceTempArchivesService : ITdevDeviceTempArchivesService
    {
        private readonly ITdevDeviceTempArchivesRepository _repository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Its ApiUserId becomes C_CreateBy on create and C_LastUpdatedBy on delete and update.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        public TdevDeviceTempArchivesService(IClaimsAccessor claims, ITdevDeviceTempArchivesRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        /// <summary>
        /// Mapping runs first, then the key, creator, time and status are set. As a result, every
        /// new record is active under a new GUID string regardless of the input.
        /// </summary>
        public async Task CreateOneAsync(TdevDeviceTempArchivesViewModel viewModel)
        {
            //AutoMapper映射
            var content = _mapper.Map<TDEV_DeviceTempArchives>(viewModel);
            content.C_ID = Guid.NewGuid().ToString();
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
        /// Finds the record by primary key and flips it to "0" instead of removing it. Repeating
        /// the call on a deleted record succeeds and updates the audit fields again.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            //把更新人设置为当前登录人
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            //设置为假删除状态
            content.C_Status = "0";
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// Takes the first record whose C_ID equals the string, then performs the same soft delete.
        /// </summary>
        public async Task DeleteAsync(string code)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            //把更新人设置为当前登录人
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            //设置为假删除状态
            content.C_Status = "0";
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
 

        public async Task<IEnumerable<TdevDeviceTempArchivesViewModel>> GetAllAsync()
        {
            // The query returns every record. Inactive ones are dropped afterwards in memory, not
            // in the database.
            var pagedList = await _repository.GetAllAsync();
            var contentDtoList = _mapper.Map<IEnumerable<TdevDeviceTempArchivesViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TdevDeviceTempArchivesViewModel>> GetConditionAsync(TdevDeviceTempArchivesSearchModel searchModel)
        {
            // Starting from true and then AND-ing the status test gives the same filter as
            // starting directly with the status test. Empty or null search fields add no term, so
            // a model with only C_DevTempCode "T1" matches active rows whose code equals "T1".
            ExpressionStarter<TDEV_DeviceTempArchives> predicate = PredicateBuilder.New<TDEV_DeviceTempArchives>(true);
            predicate = predicate.And(i => i.C_Status == "1");
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            // Unlike the exact matches on C_ID and C_DevTempCode, C_Name uses a substring match.
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_DevTempCode)) predicate = predicate.And(i => i.C_DevTempCode.Equals(searchModel.C_DevTempCode));
            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            // The caller reads the total count for paging from the search model after this call.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TDEV_DeviceTempArchives>, List<TdevDeviceTempArchivesViewModel>>(list.Rows);
            return dtoList;
        }

        /// <summary>
        /// Also returns records already marked "0".
        /// </summary>
        public async Task<TdevDeviceTempArchivesViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevDeviceTempArchivesViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// The status is not checked, so an inactive record can still be updated. Because the audit
        /// fields are set before the map, any of those members that the update model also maps take
        /// the model's values.
        /// </summary>
        public async Task UpdateAsync(string code, TdevDeviceTempArchivesUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C=>C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        #region 基类有的
        /// <summary>
        /// Every member in this region throws NotSupportedException whenever it is called.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevDeviceTempArchivesViewModel viewModel, params System.String[] fields)
        {
            throw new NotSupportedException();
        }


        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
        public Task<IEnumerable<TdevDeviceTempArchivesViewModel>> GetByConditionAsync(Expression<Func<TdevDeviceTempArchivesViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }

        public Task UpdateAsync(string code, TpntAreaUpdateModel updateModel)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevDeviceTempArchivesViewModel>> GetConditionAsync(TpntAreaSearchModel searchModel)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
