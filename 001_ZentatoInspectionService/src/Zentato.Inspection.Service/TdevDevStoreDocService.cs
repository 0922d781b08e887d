/*
 * Manages device file records: creating them, marking them deleted, updating them, and querying
 * them by filter or id. Each write builds or loads a TDEV_DevStoreDoc entity, sets audit fields
 * from the claims accessor, stages it in the repository and then calls SaveAsync, throwing if that
 * returns false. Deletion changes the status to "0" instead of removing the row, and the default
 * filtered query excludes that status. Created records get status "1" so that the default query
 * lists them.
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
    /// 设备文件接口方法集合
    /// </summary>
    public class TdevDevStoreDocService : ITdevDevStoreDocService
    {
        /// <summary>
        /// Repository for TDEV_DevStoreDoc; the boolean result of its SaveAsync decides whether
        /// each write method here throws.
        /// </summary>
        private readonly ITdevDevStoreDocRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
        private readonly ITmtnDevOpsRecordRepository _tmtnDevOpsRecordRepository;
        public TdevDevStoreDocService(ITmtnDevOpsRecordRepository tmtnDevOpsRecordRepository, IClaimsAccessor claims, InspectionDbContext sqlDBContext, ITdevDevStoreDocRepository repository, IMapper mapper)
        {
            this._repository = repository;
            this._mapper = mapper;
            this._claims = claims;
            _sqlDBContext = sqlDBContext;
            _tmtnDevOpsRecordRepository = tmtnDevOpsRecordRepository;
        }

        #region 实现接口

        public async Task CreateOneAsync(TdevDevStoreDocViewModel viewModel)
        {
            // The key is generated here and assigned after mapping, so any C_ID in the view model
            // is replaced.
            var id = Guid.NewGuid().ToString();
            var content = _mapper.Map<TDEV_DevStoreDoc>(viewModel);
            content.C_ID = id;
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // Status "1" marks a live record; DeleteAsync sets "0", which is the value the default
            // filter in GetConditionAsync excludes.
            content.C_Status = "1";
            _repository.Create(content);

            // Create only stages the entity; SaveAsync persists it, and a false result becomes an
            // exception instead of a silent no-op.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Soft delete: the row stays with status "0" and last-updated audit fields, which hides it
        /// from GetConditionAsync unless that status is asked for explicitly.
        /// </summary>
        public async Task DeleteAsync(string id)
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



        /// <summary>
        /// Finds records whose C_ID equals code and updates only the first one; an unknown code
        /// throws before anything is staged.
        /// </summary>
        public async Task UpdateAsync(string code, TdevDevStoreDocViewModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);

            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // When the claims carry no Linsence value, the API user is recorded as updater;
            // otherwise a fixed Guid is recorded instead.
            content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId : Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
            content.D_LastUpdatedOn = DateTime.Now;

            _mapper.Map(updateModel, content);
            _repository.Update(content);

            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        //获取条件
        public async Task<IEnumerable<TdevDevStoreDocViewModel>> GetConditionAsync(TdevDevStoreDocSearchModel searchModel)
        {
            // Starts as an always-true predicate so each optional filter can be ANDed on. Example:
            // empty C_Status and C_DevStoreCode "D1" give status != "0" AND code == "D1".
            var predicate = PredicateBuilder.New<TDEV_DevStoreDoc>(true);
            // An explicit status replaces the default exclusion, so passing "0" is how deleted
            // records are listed through this method.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
                predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            else
                predicate = predicate.And(i => !i.C_Status.Equals("0"));
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                predicate = predicate.And(i => i.C_DevStoreCode.Equals(searchModel.C_DevStoreCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));

            // Name uses substring matching, while status, device store code and id must match
            // exactly.
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            // A null or empty IdList adds no restriction rather than matching no rows.
            if (searchModel.IdList != null && searchModel.IdList.Count() > 0)
                predicate = predicate.And(i => searchModel.IdList.Contains(i.C_ID));

            // The sort string, pagination flag and page bounds go straight to the repository;
            // Totals is written back to searchModel.TotalCount, so callers read the count from the
            // object they passed in.
            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TDEV_DevStoreDoc>, List<TdevDevStoreDocViewModel>>(list.Rows);
            return dtoList;
        }

        /// <summary>
        /// Passes the search model to the repository query as is; no status filter or mapping is
        /// added here.
        /// </summary>
        public Task<IEnumerable<TdevDevStoreDocViewModel>> GetDevFile(TdevDevStoreDocSearchModel searchModel)
        {
            return _repository.GetDevFile(searchModel);
        }

        public async Task<TdevDevStoreDocViewModel> GetByIdAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevDevStoreDocViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// Not supported and always throws; changes go through UpdateAsync.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevDevStoreDocViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        #endregion 实现接口
    }
}
