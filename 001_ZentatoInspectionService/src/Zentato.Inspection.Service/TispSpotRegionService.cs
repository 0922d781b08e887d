using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Zentato.Inspection.Service.Interface;
using AutoMapper;
using Microsoft.Extensions.Configuration;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Model.SearchModel;
namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Maintains the links between inspection spots and regions. Writes are queued on the
    /// repository and persist only when SaveAsync reports success.
    /// </summary>
    public class TispSpotRegionService : ITispSpotRegionService
    {
        private readonly ITispSpotRegionRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TispSpotRegionService(IClaimsAccessor claims, ITispSpotRegionRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        /// <summary>
        /// 创建巡检片区点位关联
        /// </summary>
        public async Task CreateSpotsRegionsAsync(TispSpotRegionCreateViewModel viewModel)
        {
            // Each region's existing links are cleared before its new links are queued. The region
            // ends up with exactly the given spot list, not the old links plus the new ones, and
            // an empty SpotIdList leaves it with no spots.
            foreach (var RegionId in viewModel.RegionIdList)
            {
                await _repository.DeleteByRegionIdAsync(RegionId);
                foreach (var spotId in viewModel.SpotIdList)
                {
                    TISP_SpotRegion spotRegion = new TISP_SpotRegion()
                    {
                        C_SpotCode = spotId,
                        C_RegionCode = RegionId,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now,
                        C_LastUpdatedBy = _claims.ApiUserId,
                        D_LastUpdatedOn = DateTime.Now,
                        C_Status = '1'
                    };
                    // Create only queues the row. Nothing is written until the single SaveAsync
                    // below, which covers every region in the request.
                    _repository.Create(spotRegion);
                }
            }

            // One save commits all queued links. A false result is turned into an exception so
            // callers never see a silent failure.
            var result = await _repository.SaveAsync();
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
                throw new Exception("没有此巡检路径");
            }
            else
            {
                _repository.Delete(content);
                var result = await _repository.SaveAsync();
                if (!result)
                {
                    throw new Exception("删除失败");
                }
            }
        }

        public async Task<IEnumerable<TispSpotsRegionViewModel>> GetSpotRegionsAsyncByPage(TispSpotRegionSearchModel searchViewModel)
        {
            var pageResult = await _repository.GetSpotRegionsAsyncByPage(searchViewModel);
            // The total is written back onto the search model, which is how callers read it. A
            // null page result gives a total of 0 and a null row sequence.
            searchViewModel.TotalCount = (pageResult == null ? 0 : pageResult.Totals);
            return pageResult?.Rows;
        }

        public async Task<IEnumerable<TispSpotsRegionViewModel>> GetSpotsRegionAsyncByPage(TispSpotRegionSearchModel searchViewModel)
        {
            var pageResult = await _repository.GetSpotsRegionAsyncByPage(searchViewModel);
            searchViewModel.TotalCount = (pageResult == null ? 0 : pageResult.Totals);
            return pageResult?.Rows;
        }

        /// <summary>
        /// A single region goes through the batch path, so this also replaces that region's
        /// existing spots rather than adding to them.
        /// </summary>
        public Task CreateOneAsync(TispSpotsRegionViewModel viewModel) =>
            CreateSpotsRegionsAsync(new TispSpotRegionCreateViewModel { RegionIdList = new List<Guid> { viewModel.C_RegionID }, SpotIdList = viewModel.RegionSpotList.Select(s => s.C_SpotID).ToList() });

        /// <summary>
        /// Looks up a region through the paged query, filtering by its id as text, and returns the
        /// first row. It returns null when nothing matches.
        /// </summary>
        public async Task<TispSpotsRegionViewModel> GetByIdAsync(Guid id) =>
            (await GetSpotsRegionAsyncByPage(new TispSpotRegionSearchModel { RegionId = id.ToString() }))?.FirstOrDefault();

        /// <summary>
        /// Only the remark and the last-updated audit fields change. Nothing else on the entity is
        /// touched.
        /// </summary>
        public async Task UpdateAsync(Guid id, TispContentUpdateViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检路径");
            }
            content.C_Remark = updateModel.C_Remark;
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// These members are not supported and always throw NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TispSpotsRegionViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TispSpotsRegionViewModel>> GetByConditionAsync(Expression<Func<TispSpotsRegionViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
