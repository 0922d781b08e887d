/*
 * Manages BOX device-spot records: it creates them, soft-deletes them, updates them and returns
 * filtered, paged lists. Each write goes through the repository and ends with SaveAsync, and a
 * false result from SaveAsync is turned into an exception. View and update models are mapped to
 * the TDEV_BoxDevSpot entity with AutoMapper, and the audit fields come from the claims accessor.
 * A Chinese name must be unique within one box code; this is checked on create and again when a
 * record is renamed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Utility.Extensions;
using Zentato.Inspection.Common.Utility.Helpers;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.UnitWork;
using AutoMapper;
using Newtonsoft.Json.Linq;
using Mapster;
using Zentato.Core.Common.FilesHelper;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using Zentato.Inspection.Common.Utility;
using Microsoft.EntityFrameworkCore;
using LinqKit;

namespace Zentato.Inspection.Service
{
    public class TdevBoxDevSpotService : ITdevBoxDevSpotService
    {
        /// <summary>
        /// Reads and writes TDEV_BoxDevSpot rows, and every write below is followed by SaveAsync.
        /// </summary>
        private readonly ITdevBoxDevSpotRepository _repository;
        private readonly IMapper _mapper;

        private readonly InspectionDbContext _sqlDBContext;
        private readonly ITmtnDevOpsRecordRepository _tmtnDevOpsRecordRepository;//设备运维记录表

        /// <summary>
        /// Supplies ApiUserId for the audit columns, and Linsence, which UpdateAsync checks.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        public TdevBoxDevSpotService(ITmtnDevOpsRecordRepository tmtnDevOpsRecordRepository, IClaimsAccessor claims, InspectionDbContext sqlDBContext,ITdevBoxDevSpotRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
            _tmtnDevOpsRecordRepository = tmtnDevOpsRecordRepository;
        }
        /// <summary>
        /// 创建一个BOX清单
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TdevBoxDevSpotViewModel viewModel)
        {

            // Uniqueness is judged on Chinese name and box code together, so the same name under a
            // different box code is allowed. Any match stops the call before anything is created.
            var item = await _repository.GetByConditionAsync(C=>C.C_ChineseName==viewModel.C_ChineseName&&C.C_BoxCode==viewModel.C_BoxCode);
            if (item.FirstOrDefault() != null) throw new Exception("中文名已被占用");

            string id = Guid.NewGuid().ToString();
            var content = _mapper.Map<TDEV_BoxDevSpot>(viewModel);

            // Set after mapping so that the generated id replaces any C_ID copied from the view
            // model.
            content.C_ID = id;

           

            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_DevSpotCode = Guid.NewGuid().ToString();
            if (string.IsNullOrEmpty(content.C_DevSpotCode))
            {
                content.C_DevSpotCode = id;
            }
            // New rows start as "1". DeleteAsync later changes this to "0" rather than removing
            // the row.
            content.C_Status = "1";
            _repository.Create(content);
            // A false result from SaveAsync becomes an exception, so callers see either success or
            // a throw.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }
        /// <summary>
        ///  删除一个
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(string id)

        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null) throw new Exception("数据库中没有此数据");


            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // This is a soft delete: the row stays and only its status changes, so GetByIdAsync
            // can still return it.
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// 更新一个
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(string code, TdevBoxDevSpotUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C=>C.C_ID==code);

            var content = items.FirstOrDefault();

            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            //判断是否重复
            if (content.C_ChineseName != updateModel.C_ChineseName)
            { 
            // This check runs only when the name changes. It leaves out this record through C_ID
            // != code and compares against the incoming box code, so a name already used in that
            // box is rejected.
            var item = await _repository.GetByConditionAsync(C=>C.C_ChineseName==updateModel.C_ChineseName
            && C.C_BoxCode==updateModel.C_BoxCode &&C.C_ID!=code);
            if (item.FirstOrDefault() != null) throw new Exception("中文名已被占用");
            
                
            }


                // With no Linsence, the caller's ApiUserId is recorded as the updater; otherwise a
                // fixed GUID is written in its place.
                content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId : Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
            content.D_LastUpdatedOn = DateTime.Now;
            // Maps the update model onto the entity already loaded, so the existing row is changed
            // in place rather than replaced.
            _mapper.Map(updateModel, content, typeof(TdevBoxDevSpotViewModel), typeof(TDEV_BoxDevSpot));
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }

        }
        /// <summary>
        /// 获取条件分页列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TdevBoxDevSpotViewModel>> GetConditionAsync(TdevBoxDevSpotSearchModel searchModel)
        {
            // Starts from an always-true predicate so each optional filter below can be ANDed on.
            // With no filters set, every row matches.
            var predicate = PredicateBuilder.New<TDEV_BoxDevSpot>(true);
            if (!string.IsNullOrEmpty(searchModel.C_Status))
            {
                // Status "2" means "any status": no status filter is added, so soft-deleted "0"
                // rows are included. Any other value is matched exactly.
                if (searchModel.C_Status != "2") 
                    predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));

            }
            else
            {
                // With no status given, every row except soft-deleted "0" rows is returned.
                predicate = predicate.And(i => !i.C_Status.Equals("0"));
            }

            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            if (!string.IsNullOrEmpty(searchModel.C_BoxCode)) predicate = predicate.And(i => i.C_BoxCode.Equals(searchModel.C_BoxCode));
            if (!string.IsNullOrEmpty(searchModel.C_DevSpotCode)) predicate = predicate.And(i => i.C_DevSpotCode == searchModel.C_DevSpotCode);
            // The Chinese name is a substring match, while id, box code and spot code must match
            // exactly.
            if (!string.IsNullOrEmpty(searchModel.C_ChineseName)) predicate = predicate.And(i => i.C_ChineseName.Contains(searchModel.C_ChineseName));


            // TotalCount is written back onto searchModel, so the caller reads the total from the
            // same object it passed in.
            var list = await _repository.GetPageAsync(predicate, "C_ChineseName,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            searchModel.TotalCount = list.Totals;

            var dtoList = _mapper.Map<List<TDEV_BoxDevSpot>, List<TdevBoxDevSpotViewModel>>(list.Rows);

            return dtoList;
        }

        public async Task<TdevBoxDevSpotViewModel> GetByIdAsync(string id)
        {
            // No status check is made here, so soft-deleted records are still returned by id.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevBoxDevSpotViewModel>(content);
            return contentDto;
        }

        public Task<int> UpdateOneAsync(TdevBoxDevSpotViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
