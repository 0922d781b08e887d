/*
 * Manages content groups with soft deletion: status "1" marks an active group and "0" a deleted
 * one. Every write stamps the acting user from the claims accessor and the local time. Create
 * assigns a fresh key and active status. Delete and update load the stored group, change it in
 * place and save it through the repository, which reports success as a bool. A missing group or a
 * false save result is reported by throwing an Exception.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Dto;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TispContentGroupService : ITispContentGroupService
    {
        private readonly ITispContentGroupRepository _repository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, which is written as the creator on create and as the last updater on
        /// delete and update.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        public TispContentGroupService(IClaimsAccessor claims, ITispContentGroupRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }
        /// <summary>
        /// 获取所有巡检点分组（过滤了已删除点位）
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TispContentGroupViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            var contentDtoList = _mapper.Map<IEnumerable<TispContentGroupViewModel>>(pagedList);
            return contentDtoList.ToList();
        }

        /// <summary>
        /// 根据条件获取点位分组
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TispContentGroupViewModel>> GetContentGroupsAsync(TispContentGroupsSearchModel searchModel)
        {
            // The repository already returns view models, so no mapping happens here, unlike the
            // other reads in this service.
            var contentDtoList = await _repository.GetList(searchModel);
            return contentDtoList;
        }

        /// <summary>
        /// 创建巡检组别
        /// </summary>
        /// <param name="viewModel">点位组别ViewModel</param>
        /// <returns></returns>
        public async Task CreateOneAsync(TispContentGroupViewModel viewModel)
        {

            TISP_ContentGroup content = _mapper.Map<TISP_ContentGroup>(viewModel);
            // ID, creator, creation time and status are assigned after mapping, so they overwrite
            // whatever the view model carried for them. A new group therefore always starts with
            // status "1".
            content.G_ID = Guid.NewGuid();
            content.G_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";
            _repository.Create(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 逻辑删除点位组别
        /// </summary>
        /// <param name="id">点位组别ID</param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检内容分组");

            }
            content.G_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Deletion only flips the status to "0" and records who did it and when. The row stays
            // in the table and is written back through Update.
            content.C_Status = "0";
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 根据ID更新点位分组对象
        /// </summary>
        /// <param name="id">点位分组ID</param>
        /// <param name="updateModel">点位分组信息</param>
        /// <returns></returns>
        public async Task UpdateAsync(Guid id, TispContentUpdateGroupViewModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此巡检内容分组");

            }
            // The map writes the update model onto the loaded entity in place, so members it does
            // not map keep their stored values. The status is not touched, so an update leaves a
            // deleted group deleted.
            content.G_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            _mapper.Map(updateModel, content, typeof(TispContentUpdateGroupViewModel), typeof(TISP_ContentGroup));
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public async Task<TispContentGroupViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            // An unknown ID yields a null entity, which AutoMapper maps to null by default.
            return _mapper.Map<TispContentGroupViewModel>(content);
        }

        public Task<int> UpdateOneAsync(TispContentGroupViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
