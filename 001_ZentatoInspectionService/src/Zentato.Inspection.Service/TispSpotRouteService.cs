/*
 * Manages the links between inspection routes and spots through the injected repository, and
 * stamps audit fields with the claims accessor's ApiUserId. Creating links replaces each route's
 * existing links: the route's links are deleted by route id, then one row is staged per spot. All
 * staged rows are committed by a single SaveAsync at the end. The paged queries pass the search
 * model to the repository and write the total count back onto it. Missing records and failed saves
 * surface as plain exceptions, and three interface members throw NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LinqKit;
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
    public class TispSpotRouteService : ITispSpotRouteService
    {
        private readonly ITispSpotRouteRepository _repository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, which fills the create and last-updated fields on every row this
        /// service writes or changes.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        public TispSpotRouteService(IClaimsAccessor claims, ITispSpotRouteRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        /// <summary>
        /// 创建巡检路径点位关联
        /// </summary>
        public async Task CreateSpotsRoutesAsync(TispSpotRouteCreateViewModel viewModel)
        {
            // Each route's links are replaced, not merged. For example, routes {R1, R2} with spots
            // {S1, S2, S3} stage six rows, two routes times three spots. With an empty spotIdList,
            // a route's old links are deleted and no new ones are staged.
            foreach (var routeId in viewModel.routeIdList)
            {
                await _repository.DeleteByRouteIdAsync(routeId);
                foreach (var spotId in viewModel.spotIdList)
                {
                    TISP_SpotRoute spotRoute = new TISP_SpotRoute()
                    {
                        C_SpotCode = spotId,
                        C_RouteCode = routeId,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now,
                        C_LastUpdatedBy = _claims.ApiUserId,
                        D_LastUpdatedOn = DateTime.Now,
                        C_Status = '1'
                    };                  
                    _repository.Create(spotRoute);
                }
            }

            // The rows from Create are only persisted here. A false result throws after every
            // route's delete call has already run.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task DeleteAsync(Guid id)
        {
            // A missing record throws before anything is staged, so nothing is deleted.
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

        public async Task<IEnumerable<TispSpotsRouteViewModel>> GetSpotRoutesAsyncByPage(TispSpotRouteSearchModel searchViewModel)
        {
            var pageResult = await _repository.GetSpotRoutesAsyncByPage(searchViewModel);
            // A null page result gives TotalCount 0 and returns null rather than an empty
            // sequence. Callers read the total from the search model they passed in.
            searchViewModel.TotalCount = (pageResult == null ? 0 : pageResult.Totals);
            return pageResult?.Rows;
        }

        public async Task<IEnumerable<TispSpotsRouteViewModel>> GetSpotsRouteAsyncByPage(TispSpotRouteSearchModel searchViewModel)
        {
            var pageResult = await _repository.GetSpotsRouteAsyncByPage(searchViewModel);
            searchViewModel.TotalCount = (pageResult == null ? 0 : pageResult.Totals);
            return pageResult?.Rows;
        }

        /// <summary>
        /// Wraps one route and the spot ids from its RouteSpotList into the bulk create, so that
        /// route's existing links are replaced. A null RouteSpotList would throw at Select.
        /// </summary>
        public Task CreateOneAsync(TispSpotsRouteViewModel viewModel) =>
            CreateSpotsRoutesAsync(new TispSpotRouteCreateViewModel { routeIdList = new List<Guid> { viewModel.C_RouteID }, spotIdList = viewModel.RouteSpotList.Select(s => s.C_SpotID).ToList() });

        /// <summary>
        /// Runs the route-grouped page query filtered on the route id string and returns the first
        /// row, or null when nothing matches.
        /// </summary>
        public async Task<TispSpotsRouteViewModel> GetByIdAsync(Guid id) =>
            (await GetSpotsRouteAsyncByPage(new TispSpotRouteSearchModel { RouteId = id.ToString() }))?.FirstOrDefault();

        public async Task UpdateAsync(Guid id, TispContentUpdateViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检路径");
            }
            // Only the remark and the last-updated audit fields change. Nothing else on
            // updateModel is read.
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
        /// Not supported by this service, and neither are the two members that follow.
        /// </summary>
        public Task<int> UpdateOneAsync(TispSpotsRouteViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TispSpotsRouteViewModel>> GetByConditionAsync(Expression<Func<TispSpotsRouteViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
