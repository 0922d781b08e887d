/*
 * Stores and queries device log entries. Each write maps or loads a TDEV_DevStoreLog, changes it,
 * stages it in the repository, then calls SaveAsync and throws if it returns false. Unlike the
 * device file service, deletes remove rows outright, and updates set no last-updated fields; only
 * creation records the API user and time. Reads map entities to view models, and the filtered
 * query also writes the total row count back onto the search model.
 */
using AutoMapper;
using LinqKit;
using log4net;
using Zentato.Core.Common.Extensions;
using Zentato.Inspection.Common;
using Zentato.Inspection.Common.Accessor.Interface;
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
    /// <summary>
    /// 设备日志接口方法集合
    /// </summary>
    public class TdevDevStoreLogService : ITdevDevStoreLogService
    {
        private readonly ITdevDevStoreLogRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;

        public TdevDevStoreLogService(IClaimsAccessor claims, ITdevDevStoreLogRepository repository, IMapper mapper)
        {
            this._repository = repository;
            this._mapper = mapper;
            this._claims = claims;
        }

        #region 实现接口

        public async Task CreateOneAsync(TdevDevStoreLogViewModel viewModel)
        {
            var content = _mapper.Map<TDEV_DevStoreLog>(viewModel);
            // A fresh key is set after mapping, so a C_ID supplied in the view model is discarded.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            _repository.Create(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Looks the row up by its Guid key; the string overload below finds it by C_ID instead.
        /// Both remove the row physically rather than changing a status.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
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
        /// Matches C_ID against code and deletes only the first match; an unmatched code throws
        /// before anything is staged.
        /// </summary>
        public async Task DeleteAsync(string code)
        {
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

        //查询所有
        public async Task<IEnumerable<TdevDevStoreLogViewModel>> GetAllAsync()
        {
            // Loads every log row with no filter or paging, so the result grows with the table.
            var pagedList = await _repository.GetAllAsync();
            // ToList runs the query before mapping, and the mapped sequence is materialized again
            // so callers receive a list rather than a lazy sequence.
            var contentDtoList = _mapper.Map<IEnumerable<TdevDevStoreLogViewModel>>(pagedList.ToList());
            return contentDtoList.ToList();
        }

        //获取条件
        public async Task<IEnumerable<TdevDevStoreLogViewModel>> GetConditionAsync(TdevDevStoreLogSearchModel searchModel)
        {
            // Begins always true; each non-empty search field adds an AND condition. Example:
            // C_DeviceCode "D1" and C_Type "err" give DeviceCode == "D1" AND Type contains "err";
            // with no fields set, every row is eligible.
            var predicate = PredicateBuilder.New<TDEV_DevStoreLog>(true);
            // Message and type use substring matching, while device code and id must match
            // exactly.
            if (!string.IsNullOrEmpty(searchModel.C_LogMsg))
                predicate = predicate.And(i => i.C_LogMsg.Contains(searchModel.C_LogMsg));
            if (!string.IsNullOrEmpty(searchModel.C_DeviceCode))
                predicate = predicate.And(i => i.C_DeviceCode.Equals(searchModel.C_DeviceCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
           
            if (!string.IsNullOrEmpty(searchModel.C_Type))
                predicate = predicate.And(i => i.C_Type.Contains(searchModel.C_Type));
            

            // Sorting and paging happen in the repository; its Totals value is copied to
            // searchModel.TotalCount before the current page of rows is mapped.
            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TDEV_DevStoreLog>, List<TdevDevStoreLogViewModel>>(list.Rows);
            return dtoList;
        }

        /// <summary>
        /// 根据id获取设备日志
        /// </summary>
        /// <param name="id">设备日志ID</param>
        /// <returns>设备日志DTO</returns>
        public async Task<TdevDevStoreLogViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevDevStoreLogViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// Copies updateModel onto the first entity whose C_ID equals code; no audit fields are
        /// changed here.
        /// </summary>
        public async Task UpdateAsync(string code, TdevDevStoreLogUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);

            var content = items.FirstOrDefault();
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
        /// Not supported and always throws; use UpdateAsync to change a log entry.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevDevStoreLogViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws; filtered reads go through GetConditionAsync.
        /// </summary>
        public Task<IEnumerable<TdevDevStoreLogViewModel>> GetByConditionAsync(Expression<Func<TdevDevStoreLogViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }

        #endregion 实现接口
    }
}
