/*
 * Maintains large-screen configuration records and passes dashboard statistics queries through to
 * the repository. Create, update and delete follow one pattern: map or load a TLGS_LargeScreen
 * entity, stamp audit fields from the claims accessor, queue the change in the repository, then
 * call SaveAsync and throw if it reports false. Deletion is soft: the row stays and C_Status goes
 * from "1" to "0". Reads, including GetByIdAsync, go through the repository's condition query and
 * return view models, not entities.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Repository.LGS.Interface;
using Zentato.Inspection.Service.LGS.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.LGS
{
    public class LGSLargeScreenService : ILGSLargeScreenService
    {
        private readonly ILGSLargeScreenRepository _repository;

        private readonly IMapper _mapper;

        /// <summary>
        /// Supplies the user id and name written into the creator and modifier fields, and
        /// Linsence, which decides whose id UpdateAsync records.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        private readonly InspectionDbContext _sqlDBContext;

        public LGSLargeScreenService(IClaimsAccessor claims, InspectionDbContext sqlDBContext, ILGSLargeScreenRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
        }

        /// <summary>
        ///  获取大屏幕配置列表
        /// </summary>
        public async Task<IEnumerable<LargeScreenViewModel>> GetConditionAsync(LargeScreenSearch searchModel)
        {
            // The search model is passed through unchanged, so any filtering and paging happen in
            // the repository query.
            var list = await _repository.GetConditionAsync(searchModel);
            return list;
        }

        /// <summary>
        ///  创建一行
        /// </summary>
        public async Task CreateOneAsync(LargeScreenViewModel viewModel)
        {
            var content = _mapper.Map<TLGS_LargeScreen>(viewModel);
            // Assigned after mapping, so any C_ID sent in the view model is discarded and every
            // created row gets a fresh GUID.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.C_Creator = _claims.ApiUserName;
            content.D_CreateOn = DateTime.Now;
            // "1" marks a live row; DeleteAsync later sets "0" on the same row instead of removing
            // it.
            content.C_Status = "1";

            _repository.Create(content);

            // Create only queues the insert; nothing is written until SaveAsync, and a false
            // result is turned into an exception so callers never see a silent failure.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }

        }
        
        /// <summary>
        /// 删除
        /// </summary>
        public async Task DeleteAsync(string id)
        {
            // Soft delete: the row is loaded, marked with status "0" and modifier details, then
            // saved through Update.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
                throw new Exception("数据库中没有此数据");
            content.C_LastUpdatedBy = _claims.ApiUserId.ToString();
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Modifier = _claims.ApiUserName;
            content.C_Status = "0";

            _repository.Update(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        ///  获取一行
        /// </summary>
        public async Task<LargeScreenViewModel> GetByIdAsync(string id)
        {
            var searchModel = new LargeScreenSearch();
            // Paging is turned off so the C_ID filter alone decides the result; the first match is
            // returned, or null when nothing matches or the list itself is null.
            searchModel.IsPagination = false;
            searchModel.C_ID = id;
            var list = await _repository.GetConditionAsync(searchModel);
            return list?.FirstOrDefault();
        }

        /// <summary>
        ///  更新一行
        /// </summary>
        public async Task UpdateAsync(LargeScreenViewModel viewModel, string Id)
        {
            var content = await _repository.GetByIdAsync(Id);
            if (content == null)
                throw new Exception("没有此数据");

            // Maps into the loaded entity, so view-model values overwrite its tracked fields in
            // place; the audit assignments after it win over anything the mapping set.
            _mapper.Map(viewModel, content);
            // When Linsence is null the caller's user id is stored; otherwise a fixed identifier
            // is written instead.
            content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId.ToString() : "6e864cbc-5252-11ec-8681-fa163e02b3e4";
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Modifier = _claims.ApiUserName;

            _repository.Update(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        ///  更新图片
        /// </summary>
        public async Task<bool> UpdateImageAsync(string FilePath, string Id)
        {
            var content = await _repository.GetByIdAsync(Id);
            if (content == null)
                throw new Exception("没有此数据");

            // Only the image path, update time and modifier name change here; the returned value
            // is always true, because a false save throws first.
            content.C_ImageURL = FilePath;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Modifier = _claims.ApiUserName;

            _repository.Update(content);

            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
            return result;
        }

        /// <summary>
        /// 统计
        /// </summary>
        public async Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP30DaysStatistics(string DevStoreCode)
        {
            // Each statistics method forwards its store code and day or month count to the
            // repository unchanged and returns that result as is.
            return await _repository.DevOpsRepairISP30DaysStatistics(DevStoreCode);
        }

        /// <summary>
        /// 统计
        /// </summary>
        public async Task<IEnumerable<DevOpsRepairISPDaysStatistics>> DevOpsRepairISP7DaysStatistics(string DevStoreCode)
        {
            return await _repository.DevOpsRepairISP7DaysStatistics(DevStoreCode);
        }

        /// <summary>
        /// 统计
        /// </summary>
        public async Task<IEnumerable<DaysStatusStatistics>> DevOpsDaysStatistics(string DevStoreCode,int days)
        {
            return await _repository.DevOpsDaysStatistics(DevStoreCode,days);
        }

        /// <summary>
        /// 统计
        /// </summary>
        public async Task<IEnumerable<DaysStatusStatistics>> RepairOrderDaysStatistics(string DevStoreCode, int days)
        {
            return await _repository.RepairOrderDaysStatistics(DevStoreCode, days);
        }

        /// <summary>
        /// 统计
        /// </summary>
        public async Task<IEnumerable<DaysStatusStatistics>> ISPDaysStatistics(string DevStoreCode, int days)
        {
            return await _repository.ISPDaysStatistics(DevStoreCode, days);
        }

        /// <summary>
        /// 统计
        /// </summary>
        public async Task<RepairStatistics> GeDevOpsStatisticsMonthPieAsync(string DevStoreCode, int months)
        {
            return await _repository.GeDevOpsStatisticsMonthPieAsync(DevStoreCode, months);
        }
        /// <summary>
        /// 统计
        /// </summary>
        public async Task<RepairStatistics> GeRepairOrderStatisticsMonthPieAsync(string DevStoreCode, int months)
        {
            return await _repository.GeRepairOrderStatisticsMonthPieAsync(DevStoreCode, months);
        }

        /// <summary>
        /// Throws on every call, so callers must use UpdateAsync or IsExistAsync's alternatives,
        /// not these members.
        /// </summary>
        public Task<int> UpdateOneAsync(LargeScreenViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
