/*
 * Manages links between inspection spots and users, each stored as a TISP_SpotUser row holding one
 * spot code and one user code. Writes build or map entities, stamp them with the caller's
 * ApiUserId and DateTime.Now, hand them to the repository, then commit with one SaveAsync and
 * throw when it returns false. The two bulk methods first clear links keyed by spot or by user,
 * then add every spot–user pairing. Reads either pass repository results straight through or map
 * entities to view models with AutoMapper, and the paged search also writes its total count back
 * into the search model.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TispSpotUserService : ITispSpotUserService
    {
        private readonly ITispSpotUserRepository _repository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, which becomes C_CreateBy on every row this service creates.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        public TispSpotUserService(IClaimsAccessor claims, ITispSpotUserRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }
        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TispSpotUserViewModel viewModel)
        {
            // AutoMapper fills the entity from the view model first, so the two audit fields set
            // next come from the current caller regardless of what the mapping put there.
            var content = _mapper.Map<TISP_SpotUser>(viewModel);
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            _repository.Create(content);
            // The row is committed by SaveAsync; a false result is turned into an exception rather
            // than returned to the caller.
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }
        /// <summary>
        /// 创建人员关联巡检点
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateSpotsUsersAsync(TispSpotUserCreateViewModel viewModel)
        {
            // For each spot, DeleteBySpotIdAsync runs before any new rows for that spot are
            // created, and then one row per user is added. Example: spots [S1, S2] and users [U1,
            // U2, U3] give six new rows, three per spot. An empty userIdList only runs the deletes
            // for the listed spots, and a null list makes foreach throw.
            foreach (var spotId in viewModel.spotIdList)
            {
                await _repository.DeleteBySpotIdAsync(spotId);
                foreach (var userId in viewModel.userIdList)
                {
                    var spotUser = new TISP_SpotUser()
                    {
                        C_SpotCode = spotId,
                        C_UserCode = userId,
                        C_Remark = viewModel.C_Remark,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now
                    };
                    _repository.Create(spotUser);
                }
            }
            // A single SaveAsync runs after both loops, so all created rows are committed together
            // rather than one by one.
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }
        /// <summary>
        /// 创建巡检点关联人员
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateSpotsUserAsync(TispSpotUserCreateViewModel viewModel)
        {
            // Mirrors CreateSpotsUsersAsync but is keyed by user: DeleteByUserIdAsync runs for
            // each user, and then that user is paired with every spot in spotIdList. With users
            // [U1, U2] and spots [S1, S2, S3], this creates six rows. An empty spotIdList leaves
            // only the per-user deletes.
            foreach (var userId in viewModel.userIdList)
            {
                await _repository.DeleteByUserIdAsync(userId);
                foreach (var spotId in viewModel.spotIdList)
                {
                    var spotUser = new TISP_SpotUser()
                    {
                        C_SpotCode = spotId,
                        C_UserCode = userId,
                        C_Remark = viewModel.C_Remark,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now
                    };
                    _repository.Create(spotUser);
                }
            }
            
         
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }
        /// <summary>
        /// 根据分页获取巡检点关联人员
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TispSpotUsersViewModel>> GetSpotUsersAsyncByPage(int pageSize, int pageIndex)
        {
            // Paging and grouping by spot are done by the repository, and its result is returned
            // unchanged.
            var pagedList = await _repository.GetGroupBySpotAsyncByPage(pageSize, pageIndex);        
            return pagedList;
        }
        /// <summary>
        /// 根据搜索条件获取获取巡检点关联人员
        /// </summary>
        /// <param name="searchViewModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TispSpotUsersViewModel>> GetSpotUsersAsyncByPage(TispSpotUserSearchModel searchViewModel)
        {
            // The repository returns one page of rows together with the overall total. The total
            // is written into searchViewModel.TotalCount, so the caller reads it from the model it
            // passed in.
            PageData<TispSpotUsersViewModel> pageData = await _repository.GetGroupBySpotAsyncByPage(searchViewModel);
            // A null page counts as no data: TotalCount becomes 0 and an empty sequence is
            // returned instead of null.
            searchViewModel.TotalCount = pageData == null ?  0 : pageData.Totals;
            return pageData == null ? Enumerable.Empty<TispSpotUsersViewModel>() : pageData.Rows;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            // Loading the row first means an unknown id fails with an exception before Delete is
            // ever called.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检点内容");
            }
            _repository.Delete(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TispSpotUserViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // The entities are mapped to view models and then copied into a List, so the caller
            // gets a materialized result.
            var contentDtoList = _mapper.Map<IEnumerable<TispSpotUserViewModel>>(pagedList);
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TispSpotUserViewModel>> GetAsyncByPage(int pageSize, int pageIndex)
        {
            // Unlike GetAllAsync, nothing is mapped here, because the repository already returns
            // view models.
            var pagedList = await _repository.GetAsyncByPage(pageSize, pageIndex);
            return pagedList;
        }

        /// <summary>
        /// 根据Id获取
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TispSpotUserViewModel> GetByIdAsync(Guid id)
        {
            // There is no not-found check here, unlike DeleteAsync and UpdateAsync; whatever the
            // mapper yields for a missing row is returned as is.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TispSpotUserViewModel>(content);
            return contentDto;
        }
        /// <summary>
        /// 根据巡检点Id获取关联人员
        /// </summary>
        /// <param name="spotId"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TispSpotUserViewModel>> GetBySpotIdAsync(Guid spotId)
        {
            var content = await _repository.GetBySpotIdAsync(spotId);          
            return content;
        }
        /// <summary>
        /// 根据人员Id获取绑定门店、路线和巡检点信息列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TispUserStoreRouteSpotViewModel>> GetByUserIdAsync(Guid userId)
        {
            // The repository result is returned without any mapping.
            var content = await _repository.GetByUserIdAsync(userId);
            return content;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(Guid id, TispSpotUserUpdateViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检点人员");
            }
            // Maps the update model onto the loaded entity in place, so members the mapping does
            // not set keep their loaded values. No audit fields are restamped on update.
            _mapper.Map(updateModel, content, typeof(TispSpotUserUpdateViewModel), typeof(TISP_SpotUser));
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Calling this method, IsExistAsync or GetByConditionAsync throws NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TispSpotUserViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TispSpotUserViewModel>> GetByConditionAsync(Expression<Func<TispSpotUserViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
