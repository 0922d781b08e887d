/*
 * Manages store records and their links to organisations. Single-row create, update and soft
 * delete go through the repository and throw when SaveAsync returns false. The two organisation
 * methods instead open a unit-of-work transaction, register rows, and commit only when every
 * registration returned true, rolling back otherwise. GetAllAsync and GetConditionAsync keep only
 * rows whose C_Status is "1", so a store disabled by DeleteAsync drops out of them. The claims
 * accessor supplies the user id stamped on created and updated rows.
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
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// TPNT_Store表服务实现
    /// </summary>
    public class TpntStoreService : ITpntStoreService
    {
        private readonly ITpntStoreRepository _repository;//访问数据库的TPNT_StoreRepository
        private readonly ITpntStoreOrgRepository _storeOrgrepository;//访问数据库的TPNT_StoreOrgRepository
        /// <summary>
        /// The transaction scope is used only by CreateStoreByOrgAsync and AllotStoreByOrgAsync;
        /// the other write paths save through _repository instead.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;//AutoMapper
        /// <summary>
        /// Supplies ApiUserId, the user id written into the create and update audit columns.
        /// </summary>
        private readonly IClaimsAccessor _claims;//API身份认证接口

        public TpntStoreService(IClaimsAccessor claims,ITpntStoreRepository repository, ITpntStoreOrgRepository storeOrgrepository, IUnitOfWork unitOfWork, IMapper mapper)
        {
            this._repository = repository;
            this._storeOrgrepository = storeOrgrepository;
            this._unitOfWork = unitOfWork;
            this._mapper = mapper;
            _claims = claims;
        }

        /// <summary>
        /// 添加TPNT_Store以及TPNT_STORE_ORG数据
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateOneAsync(TpntStoreViewModel viewModel)
        {
            var content = _mapper.Map<TPNT_Store>(viewModel);
            content.C_ID = Guid.NewGuid();
            // The new Guid doubles as the store code in string form, so C_Code always equals
            // C_ID.ToString(); organisation links store that same string in C_StoreCode.
            content.C_Code = content.C_ID.ToString();
            content.C_CreateBy = _claims.ApiUserId;//创建人id
            content.D_CreateOn = DateTime.Now;//创建时间
            content.C_Status = "1";//默认启用
            _repository.Create(content);
            // A false result from SaveAsync is turned into an exception below, so the caller only
            // sees success or a throw.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }
        /// <summary>
        /// 通过组织新增业主表
        /// </summary>
        /// <param name="orgCode"></param>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateStoreByOrgAsync(Guid orgCode,TpntStoreCreateModel viewModel)
        {
            // The store row is built the same way as in CreateOneAsync: a fresh Guid as id, its
            // string as code, the creator, the time and status "1".
            var content = _mapper.Map<TPNT_Store>(viewModel);
            content.C_ID = Guid.NewGuid();
            content.C_Code = content.C_ID.ToString();
            content.C_CreateBy = _claims.ApiUserId;//创建人id
            content.D_CreateOn = DateTime.Now;//创建时间
            content.C_Status = "1";//默认启用

            // This flag decides in finally whether to commit. It stays false unless both
            // registrations return true, and it is also false when anything throws.
            bool bResult = false;
            try
            {
                _unitOfWork.BeginTransaction();

                // RegisterNew reports success as a bool; a false here leads to rollback in
                // finally.
                bResult = await _unitOfWork.RegisterNew<TPNT_Store>(content);
                //关系表数据
                TPNT_StoreOrg storeOrg = new TPNT_StoreOrg()
                {
                    C_StoreCode = content.C_Code,
                    C_OrgCode = orgCode,
                    C_Type = "1",
                    C_CreateBy = _claims.ApiUserId,//创建人id
                    D_CreateOn = DateTime.Now,//创建时间
                };
                // The && short-circuits, so if the store registration returned false the link row
                // is never registered. Links made at creation get type "1", while
                // AllotStoreByOrgAsync writes "2".
                bResult = bResult && await _unitOfWork.RegisterNew<TPNT_StoreOrg>(storeOrg);
            }
            catch
            {
                bResult = false;//失败时由finally回滚
                throw;
            }
            finally
            {
                // Commit happens only when both rows were registered. Any false result or
                // exception rolls back, and because the catch rethrows, the exception still
                // reaches the caller after the rollback.
                if (bResult)
                {
                    await _unitOfWork.CommitAsync();
                }
                else
                {
                    _unitOfWork.Rollback();//失败回滚
                }
            }
        }

        /// <summary>
        /// 通过组织allot业主表
        /// </summary>
        /// <param name="orgCode"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task AllotStoreByOrgAsync(Guid orgCode, Guid storeCode)
        {
            //同一组织不能重复分配同一业主
            var StoreOrgList = _storeOrgrepository.GetAll().Where(t => t.C_OrgCode == orgCode && t.C_StoreCode == storeCode.ToString()).ToList();
            // Existing links for this organisation and store are loaded first, and any match
            // rejects the call before a transaction starts. The store Guid is compared in string
            // form, matching how C_Code is stored.
            if (StoreOrgList.Count > 0)
            {
                throw new Exception("该组织下已经分配了相同的业主！");
            }
            else
            {
                bool bResult = false;
                try
                {
                    _unitOfWork.BeginTransaction();

                    //关系表数据
                    TPNT_StoreOrg storeOrg = new TPNT_StoreOrg()
                    {
                        C_StoreCode = storeCode.ToString(),
                        C_OrgCode = orgCode,
                        C_Type = "2",
                        C_CreateBy = _claims.ApiUserId,//创建人id
                        D_CreateOn = DateTime.Now,//创建时间
                    };
                    // Only one row is registered here, so bResult is simply this registration's
                    // result; false leads to rollback in finally.
                    bResult = await _unitOfWork.RegisterNew<TPNT_StoreOrg>(storeOrg);
                }
                catch
                {
                    _unitOfWork.Rollback();//失败回滚
                    throw;
                }
                finally
                {
                    if (bResult)
                    {
                        await _unitOfWork.CommitAsync();
                    }
                    else
                    {
                        _unitOfWork.Rollback();//失败回滚
                    }
                }

            }
        }

        /// <summary>
        /// 通过id单条删除TPNT_Store表
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task DeleteAsync(Guid id)
        {
            // This is a soft delete. The row stays in the table with C_Status "0", which
            // GetAllAsync and GetConditionAsync filter out, while GetByIdAsync still returns it.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;//过滤器带入值
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";//0未启用
            _repository.Update(content);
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
        public async Task<IEnumerable<TpntStoreViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // Only enabled stores (status "1") are mapped and returned.
            var contentDtoList = _mapper.Map<IEnumerable<TpntStoreViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        /// <summary>
        /// 带条件分页查询
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TpntStoreViewModel>> GetConditionAsync(TpntStoreSearchModel searchModel)
        {
          // New(true) starts from an always-true expression so each And narrows it. With an empty
          // or null C_Name, only the status filter applies.
          var predicate = PredicateBuilder.New<TPNT_Store>(true);
          //过滤条件
          predicate = predicate.And(i => i.C_Status.Equals("1"));
          if (!string.IsNullOrEmpty(searchModel.C_Name))
          {
            // The lambda captures searchModel.C_Name, giving a substring match on the store name.
            predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));

          }

          PageData<TPNT_Store> list = await _repository.GetPageAsync(predicate,"C_Name,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);

          // The total is written back onto the caller's search model; that is how it reaches the
          // caller alongside the returned rows.
          searchModel.TotalCount = list.Totals;
          var dtoList = _mapper.Map<List<TpntStoreViewModel>>(list.Rows);

          return dtoList;
        }

        /// <summary>
        /// 通过Id查询数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TpntStoreViewModel> GetByIdAsync(Guid id)
        {
            // There is no status check here, so a soft-deleted store is returned as well.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TpntStoreViewModel>(content);
            return contentDto;
        }

        public async Task UpdateAsync(Guid id, TpntStoreUpdateModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;//过滤器带入值
            content.D_LastUpdatedOn = DateTime.Now;
            // This maps onto the loaded entity instead of creating a new one, so the id and the
            // audit fields just set stay on the same object that is passed to Update.
            _mapper.Map(updateModel, content, typeof(TpntStoreUpdateModel), typeof(TPNT_Store));
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// The work is synchronous underneath: the repository call runs on the calling thread, and
        /// the mapped list is wrapped in an already completed task.
        /// </summary>
        public Task<IList<TpntTypeViewModel>> GetAllPntType()
        {
            var TpntTypes = _repository.GetAllPntType();
            var pageData = _mapper.Map<IList<TpntTypeViewModel>>(TpntTypes);
            return Task.FromResult(pageData);
        }

        public Task<TpntStoreViewModel> GetStoreByCodeAsync(string code)
        {
            // The call passes straight through. The repository already returns the view model, so
            // no mapping happens here.
            return _repository.GetStoreByCodeAsync(code);
        }

        /// <summary>
        /// This and the next two interface members are not supported by this service and throw
        /// NotSupportedException on every call.
        /// </summary>
        public Task<int> UpdateOneAsync(TpntStoreViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TpntStoreViewModel>> GetByConditionAsync(Expression<Func<TpntStoreViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
