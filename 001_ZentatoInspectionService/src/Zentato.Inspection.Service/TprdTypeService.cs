/*
 * Manages TPRD_Type records through a repository, using AutoMapper to convert between view, update
 * and search models and the entity. Records are soft-deleted: status "1" marks a live record and
 * "0" a deleted one, and the list and search reads return only status "1". Each write stamps the
 * current API user from the claims accessor and the local time, then queues the change with Create
 * or Update, then calls SaveAsync. If SaveAsync returns false, the write throws.
 */
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Helper;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using System.Linq;
using LinqKit;



namespace Zentato.Inspection.Service
{
    public class TprdTypeService: ITprdTypeService

    {
        private readonly ITprdTypeRepository _repository;
        private readonly IMapper _mapper;

        private readonly IClaimsAccessor _claims;
        public TprdTypeService(IClaimsAccessor claims, ITprdTypeRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        public async Task CreateOneAsync(TprdTypeViewModel viewModel)
        {
            TPRD_Type content = _mapper.Map<TPRD_Type>(viewModel);
            // The key is assigned after mapping, so any key the view model carried is replaced by
            // a fresh Guid.
            content.C_Code = Guid.NewGuid();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // New records start live with status "1", which is the value the list and search reads
            // filter on.
            content.C_Status = "1"; ;
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }
        public async Task DeleteAsync(Guid id)
        {
            TPRD_Type content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Deletion only sets status "0" and saves, so the row stays in the store but drops out
            // of GetAllAsync and GetConditionAsync results.
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<IEnumerable<TprdTypeViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();

            // The repository returns every row, and the status filter runs in memory afterwards.
            var contentDtoList = _mapper.Map<IEnumerable<TprdTypeViewModel>>(pagedList.Where(i=>i.C_Status == "1").ToList()); ;
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TprdTypeViewModel>> GetConditionAsync(TprdTypeSearchModel searchModel)
        {
            // The builder starts as an always-true predicate, so each And narrows it. With no name
            // given, only the status test applies.
            var predicate = PredicateBuilder.New<TPRD_Type>(true);

            predicate= predicate.And(i => i.C_Status.Equals("1"));

            // The name filter is a substring match and is added only for a non-empty name.
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));      

            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            // The total comes back through the caller's search model, while the method returns
            // only the rows.
            searchModel.TotalCount = list.Totals;

            var dtoList = _mapper.Map<List<TPRD_Type>, List<TprdTypeViewModel>>(list.Rows);

            return dtoList;
        }

        public async Task<TprdTypeViewModel> GetByIdAsync(Guid id)
        {
            // There is no status check here, so a soft-deleted record is still returned by id.
            var content = await _repository.GetByIdAsync(id);           
            var contentDto = _mapper.Map<TprdTypeViewModel>(content);            
            return  contentDto;
        }

        public async Task UpdateAsync(Guid id, TprdTypeUpdateModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此数据");      
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // This Map overload writes into the loaded entity rather than creating a new one, so
            // the same instance is passed to Update.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }  

        /// <summary>
        /// Every call throws NotSupportedException, as do IsExistAsync and GetByConditionAsync.
        /// </summary>
        public Task<int> UpdateOneAsync(TprdTypeViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TprdTypeViewModel>> GetByConditionAsync(Expression<Func<TprdTypeViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
