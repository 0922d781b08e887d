/*
 * Provides create, read, update and delete operations for TDEV_DevOpeAccount records, mapping
 * between view, update and search models and the entity with AutoMapper. Writes go through the
 * repository. A false result from SaveAsync is turned into an exception, so callers learn of
 * failure by a throw and not by a return value. The condition search builds a LinqKit predicate
 * from whichever search fields are filled in. It then pages the results newest first and writes
 * the total row count back into the caller's search model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Service
{
    public class TdevDevOpeAccountService : ITdevDevOpeAccountService
    {
        private readonly ITdevDevOpeAccountRepository _repository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, which is stamped as the creator of each new record.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        public TdevDevOpeAccountService(IClaimsAccessor claims, ITdevDevOpeAccountRepository repository,IUnitOfWork unitOfWork, IMapper mapper)
        {
            _repository = repository;
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            this._claims = claims;
        }
        public async Task CreateOneAsync(TdevDevOpeAccountViewModel viewModel)
        {
            TDEV_DevOpeAccount content = _mapper.Map<TDEV_DevOpeAccount>(viewModel);
            // The key is generated here after mapping, so any C_ID carried in the view model is
            // overwritten.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            // Local server time, which is the value the date-range filter in GetConditionAsync
            // later compares against.
            content.D_CreateOn = DateTime.Now;
            _repository.Create(content);
            // SaveAsync reports success as a bool, and false becomes an exception, so nothing is
            // returned on either path.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Looks the row up by its Guid key and throws if it is missing, so Delete is never called
        /// with null.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            TDEV_DevOpeAccount content = await _repository.GetByIdAsync(id);
            if (content==null)
            {
                throw new Exception("数据库中没有此数据");
            }
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Matches the string C_ID column and deletes only the first match if several rows share
        /// the same text.
        /// </summary>
        public async Task DeleteAsync(string code)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            TDEV_DevOpeAccount content = items.FirstOrDefault();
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

        public async Task<IEnumerable<TdevDevOpeAccountViewModel>> GetAllAsync()
        {
            IEnumerable<TDEV_DevOpeAccount> pagedList = await _repository.GetAllAsync();
            // The rows are materialised with ToList before mapping, and the mapped result is
            // listed again, so the caller gets an in-memory list.
            IEnumerable<TdevDevOpeAccountViewModel> contentDtoList = _mapper.Map<IEnumerable<TdevDevOpeAccountViewModel>>(pagedList.ToList());

            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TdevDevOpeAccountViewModel>> GetConditionAsync(TdevDevOpeAccountSearchModel searchModel)
        {
            // Starting from an always-true predicate means an empty search model matches every
            // row, and each non-empty field narrows the result with AND.
            ExpressionStarter<TDEV_DevOpeAccount> predicate = PredicateBuilder.New<TDEV_DevOpeAccount>(true);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                predicate = predicate.And(i => i.C_DevStoreCode.Equals(searchModel.C_DevStoreCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            if (!string.IsNullOrEmpty(searchModel.C_DevOpeAccountConfigCode))
                predicate = predicate.And(i => i.C_DevOpeAccountConfigCode == searchModel.C_DevOpeAccountConfigCode);
            // The date filter applies only when both ends are given; if only one is set, no date
            // filter is added.
            if (searchModel.D_Start.HasValue && searchModel.D_End.HasValue)
            {
                predicate = predicate.And(i => i.D_CreateOn >= searchModel.D_Start);
                // Adding one day lets the whole end day through: an end date at midnight becomes
                // midnight of the next day, and the comparison is inclusive, so a row created
                // exactly at that next midnight also matches.
                predicate = predicate.And(i => i.D_CreateOn <= searchModel.D_End.Value.AddDays(1));
            }

            // The sort string "-D_CreateOn" orders newest first, and the paging flag, page index
            // and page size come straight from the search model.
            var list = await _repository.GetPageAsync(predicate, "-D_CreateOn", searchModel.IsPagination,
                searchModel.PageIndex, searchModel.PageSize, true);
            // The search model is mutated here, so a caller reads TotalCount from the object it
            // passed in.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TDEV_DevOpeAccount>, List<TdevDevOpeAccountViewModel>>(list.Rows);

            return dtoList;
        }

        public async Task<TdevDevOpeAccountViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevDevOpeAccountViewModel>(content);

            return contentDto;
        }

        /// <summary>
        /// Finds the row by its string C_ID and maps the update model onto that loaded entity, so
        /// only members covered by that mapping change.
        /// </summary>
        public async Task UpdateAsync(string code, TdevDevOpeAccountUpdateModel updateModel)
        {

            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            TDEV_DevOpeAccount content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Passes the search model unchanged to the repository, which builds the selection list
        /// itself.
        /// </summary>
        public async Task<List<DevOpeAccountConfigSelect>> GetDevOpeAccountConfigSelectAsync(TdevDevOpeAccountSearchModel searchModel)
        {
            var result = await _repository.GetDevOpeAccountConfigSelectAsync(searchModel);

            return result;
        }
        public async Task UpdateDevOpeAccountAsync(TdevDevOpeAccountUpdateModel updateModel)
        {
            bool result = false;
            try
            {
            }
            catch (Exception)
            {
                
                throw new Exception("创建失败");
            }
            finally
            { }
        }
        #region 忽略
        public Task<int> UpdateOneAsync(TdevDevOpeAccountViewModel viewModel, params string[] fields)
        {
            throw new NotImplementedException();
        }


        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TdevDevOpeAccountViewModel>> GetByConditionAsync(Expression<Func<TdevDevOpeAccountViewModel, bool>> expression)
        {
            throw new NotImplementedException();
        }

        public Task UpdateAsync(string code, TpntAreaUpdateModel updateModel)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TdevDevOpeAccountViewModel>> GetConditionAsync(TpntAreaSearchModel searchModel)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
