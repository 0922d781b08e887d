/*
 * Manages maintenance plans and their linked content rows through two repositories, using
 * AutoMapper to convert between view or update models and entities. Creating a plan saves it with
 * a new string GUID and status "1", then writes one content row per code in the view model's list,
 * each pointing back to the plan through C_MaintenancePlanCode. Deleting is a soft delete that
 * sets C_Status to "0", and the list and search queries return only status "1" rows. Updating
 * rewrites the plan's fields and replaces its whole set of content rows. Each write stamps the
 * current API user from the claims accessor.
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
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TdevMaintenancePlanService : ITdevMaintenancePlanService
    {
        private readonly ITdevMaintenancePlanRepository _repository;
        /// <summary>
        /// Holds the child rows that link a plan to content codes; the link is the plan's C_ID
        /// stored in C_MaintenancePlanCode.
        /// </summary>
        private readonly ITdevMaintenancePlanContentRepository _devMaintenancePlanContentRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Source of ApiUserId, written to the create and last-updated audit fields.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        public TdevMaintenancePlanService(IClaimsAccessor claims, ITdevMaintenancePlanContentRepository devMaintenancePlanContentRepository
            , ITdevMaintenancePlanRepository repository, IMapper mapper)
        {
            _repository = repository;
            _devMaintenancePlanContentRepository = devMaintenancePlanContentRepository;
            _mapper = mapper;
            _claims = claims;
        }

        public async Task CreateOneAsync(TdevMaintenancePlanViewModel viewModel)
        {
            var content = _mapper.Map<TDEV_MaintenancePlan>(viewModel);
            // The key is set here, after mapping, so it overrides any mapped value; the content
            // rows built below take it as their parent reference.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";
            _repository.Create(content);
            var result = await _repository.SaveAsync();

          
            IList<TDEV_MaintenancePlanContent> planContentList = new List<TDEV_MaintenancePlanContent>();
            // Each code becomes its own row with its own GUID, so a code listed twice gives two
            // rows. An empty list leaves the plan with no content, and a null list throws after
            // the plan itself has been saved.
            foreach (var item in viewModel.MaintenancePlanContentList)
            {
                planContentList.Add(
                    new TDEV_MaintenancePlanContent
                    {
                        C_ID = Guid.NewGuid().ToString(),
                        C_DeviceTempOpsContentCode = item,
                        C_MaintenancePlanCode = content.C_ID,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now,
                    });
            }

            await _devMaintenancePlanContentRepository.CreateRangeAsync(planContentList);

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

        public async Task DeleteAsync(string code)
        {
            // Matches on the string key; FirstOrDefault takes the first row if several share it,
            // and null if none do.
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
        public async Task<IEnumerable<TdevMaintenancePlanViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // The repository returns every row, and the status filter then runs in memory.
            var contentDtoList = _mapper.Map<IEnumerable<TdevMaintenancePlanViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TdevMaintenancePlanViewModel>> GetConditionAsync(TdevMaintenancePlanSearchModel searchModel)
        {
            // Starting from true means a search with no fields set matches every active plan; each
            // filled field adds one more AND condition.
            ExpressionStarter<TDEV_MaintenancePlan> predicate = PredicateBuilder.New<TDEV_MaintenancePlan>(true);
            predicate = predicate.And(i => i.C_Status == "1");
            if (!string.IsNullOrEmpty(searchModel.C_DevTempCode))
                predicate = predicate.And(i => i.C_DevTempCode.Equals(searchModel.C_DevTempCode));
            // With C_StoreCode "S1", IsPublic true matches rows for store "S1" or "public", while
            // false matches "S1" only; IsPublic has no effect when no store code is given.
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
            {   
                // 公共数据标记，添加信息"public"
                if(searchModel.IsPublic)
                    predicate = predicate.And(i => i.C_StoreCode.Equals(searchModel.C_StoreCode) ||i.C_StoreCode.Equals("public"));
                else
                    predicate = predicate.And(i => i.C_StoreCode.Equals(searchModel.C_StoreCode));
            }
            
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            // Name is a substring match, while the other filters require equality.
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));


            // The predicate, sort fields and paging settings go to the repository, which returns
            // the rows together with Totals.
            PageData<TDEV_MaintenancePlan> list = await _repository.GetPageAsync(
                    predicate,
                    "C_Name,-D_CreateOn"
                , searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);

            // The total is written back onto the caller's search model, so the caller reads it
            // there after the call returns.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TdevMaintenancePlanViewModel>>(list.Rows);


            return dtoList;
        }
        public async Task<TdevMaintenancePlanViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevMaintenancePlanViewModel>(content);
            return contentDto;
        }
        public async Task UpdateAsync(string code, TdevMaintenancePlanUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Maps the update model onto the loaded entity in place rather than building a new
            // one; this runs after the audit fields are set.
            _mapper.Map(updateModel, content, typeof(TdevMaintenancePlanUpdateModel), typeof(TDEV_MaintenancePlan));
            _repository.Update(content);
            var result = await _repository.SaveAsync();


            // The content rows are replaced wholesale. Every row whose C_MaintenancePlanCode
            // equals code is removed, then one row is created per code in the update list. The
            // plan was found by C_ID == code, so content.C_ID on the new rows is that same value.
            ExpressionStarter<TDEV_MaintenancePlanContent> predicate = PredicateBuilder.New<TDEV_MaintenancePlanContent>(true);
            predicate=predicate.And(i => i.C_MaintenancePlanCode.Equals(code));
            IEnumerable<TDEV_MaintenancePlanContent> planContent = await _devMaintenancePlanContentRepository.GetByConditionAsync(predicate);
            await _devMaintenancePlanContentRepository.RemoveRangeAsync(planContent);

            IList<TDEV_MaintenancePlanContent> planContentList = new List<TDEV_MaintenancePlanContent>();
            foreach (var item in updateModel.MaintenancePlanContentList)
            {
                planContentList.Add(
                    new TDEV_MaintenancePlanContent
                    {
                        C_ID = Guid.NewGuid().ToString(),
                        C_DeviceTempOpsContentCode = item,
                        C_MaintenancePlanCode = content.C_ID,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now,
                    });
            }

            await _devMaintenancePlanContentRepository.CreateRangeAsync(planContentList);

            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// This member and the two after it always throw NotSupportedException, so callers must use
        /// the other query and update methods.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevMaintenancePlanViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevMaintenancePlanViewModel>> GetByConditionAsync(Expression<Func<TdevMaintenancePlanViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
