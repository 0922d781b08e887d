/*
 * Manages operations-content records for device templates. It maps view models to
 * TDEV_DeviceTempOpsContent entities through AutoMapper and persists them through the repository.
 * Writes stamp the caller's ApiUserId from the claims accessor and the local time, call SaveAsync,
 * and throw when it reports false. Deletion is soft: it sets C_Status to "0", and GetAllAsync
 * keeps only rows whose status is "1", while GetConditionAsync filters on status only when the
 * search model asks. Three interface members throw NotSupportedException.
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Holds no state apart from the three injected dependencies, which the create, delete and
    /// update methods use in the same map, stamp and save pattern.
    /// </summary>
    public class TdevDeviceTempOpsContentService : ITdevDeviceTempOpsContentService
    {
        private readonly ITdevDeviceTempOpsContentRepository _repository;
        private readonly IMapper _mapper;

        private readonly IClaimsAccessor _claims;
        public TdevDeviceTempOpsContentService(IClaimsAccessor claims, ITdevDeviceTempOpsContentRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        /// <summary>创建</summary>
        public async Task CreateOneAsync(TdevDeviceTempOpsContentViewModel viewModel)
        {
            var content = _mapper.Map<TDEV_DeviceTempOpsContent>(viewModel);
            // The key is generated here as a new GUID string, replacing any C_ID the view model
            // carried after mapping.
            content.C_ID = Guid.NewGuid().ToString();
             content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // New rows start active; "1" is the value GetAllAsync keeps, and both delete overloads
            // change it to "0".
            content.C_Status = "1";
            _repository.Create(content);
            // SaveAsync reports failure as false rather than throwing, so a false result is turned
            // into an exception here.
            var result = await _repository.SaveAsync();
            if (result == false)
            {
                throw new Exception("创建失败");
            }
        }
        
      

        /// <summary>
        /// 删除运维内容信息
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            // Finds the row by primary key; the string overload below finds it by matching the
            // C_ID text instead.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Soft delete: the row stays in the table with status "0", so it drops out of
            // GetAllAsync but GetByIdAsync and an unfiltered GetConditionAsync still return it.
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (result == false)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 删除运维内容信息
        /// </summary>
        public async Task DeleteAsync(string code)
        {
            // FirstOrDefault takes the first match if several rows share the code, and only that
            // row is marked deleted.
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
            if (result == false)
            {
                throw new Exception("删除失败");
            }
        }      
        /// <summary>
        /// 查询所有的运维内容
        /// </summary>
        public async Task<IEnumerable<TdevDeviceTempOpsContentViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // Status filtering runs in memory after the repository returns every row; for rows
            // with statuses "1", "0", "1" the result holds two view models.
            var contentDtoList = _mapper.Map<IEnumerable<TdevDeviceTempOpsContentViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

       

        /// <summary>
        /// 根据查询条件返回运维内容列表
        /// </summary>
        public async Task<IEnumerable<TdevDeviceTempOpsContentViewModel>> GetConditionAsync(TdevDeviceTempOpsContentSearchModel searchModel)
        {
            //定义查询条件
            var predicate = PredicateBuilder.New<TDEV_DeviceTempOpsContent>(true);   //全部表达式
            // Starting from a true predicate, each non-empty field ANDs one more condition, so an
            // empty search model matches every row, soft-deleted ones included.
            if (!string.IsNullOrEmpty(searchModel.C_Status)) //筛选状态
                predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            if (!string.IsNullOrEmpty(searchModel.C_DevTempCode)) //筛选设备模板代码
                predicate = predicate.And(i => i.C_DevTempCode.Equals(searchModel.C_DevTempCode));
            if (!string.IsNullOrEmpty(searchModel.C_Type)) //筛选类型
                predicate = predicate.And(i => i.C_Type.Equals(searchModel.C_Type));
            if (!string.IsNullOrEmpty(searchModel.C_ID)) //筛选ID
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            // Name is a substring match, whereas the other fields require equality.
            if (!string.IsNullOrEmpty(searchModel.C_Name)) //筛选名称
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            //分页查询数据结果集
            var list = await _repository.GetPageAsync(predicate, "I_Sort,D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize); 

            // The count is written back onto the caller's search model, which doubles as output,
            // while only the returned rows are mapped.
            searchModel.TotalCount = list.Totals; //记录总条数
            var dtoList = _mapper.Map<List<TDEV_DeviceTempOpsContent>, List<TdevDeviceTempOpsContentViewModel>>(list.Rows);
            return dtoList;
        }

        /// <summary>
        /// 根据Id返回运维内容数据
        /// </summary>
        public async Task<TdevDeviceTempOpsContentViewModel> GetByIdAsync(Guid id)
        {
            //在数据库中查询对应数据
            var content = await _repository.GetByIdAsync(id);
            //实体类映射
            var contentDto = _mapper.Map<TdevDeviceTempOpsContentViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// 更新运维内容信息
        /// </summary>
        public async Task UpdateAsync(string code, TdevDeviceTempOpsContentUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            //实体类映射
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Copies the update model onto the already loaded entity in place, after the audit
            // stamps are set; this method itself does not set C_Status.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (result == false)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// This and the next two interface members are not implemented and always throw
        /// NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevDeviceTempOpsContentViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevDeviceTempOpsContentViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TdevDeviceTempOpsContentViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
