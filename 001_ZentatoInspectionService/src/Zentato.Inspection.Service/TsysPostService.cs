/*
 * Manages post records. Each method loads or builds a TSYS_Post through the repository and stamps
 * audit fields with the caller id from the claims accessor and the current local time. It then
 * commits with SaveAsync and throws a plain Exception when SaveAsync returns false. Deletion is
 * logical: the row stays, and its C_Status goes from "1", set at creation, to "0". AutoMapper
 * converts between view models and entities in both directions, and the two members that throw
 * NotSupportedException are not served by this class.
 */
using AutoMapper;
using Zentato.Inspection.Service;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TsysPostService : ITsysPostService
    {
        private readonly ITsysPostRepository _repository;
        private readonly ITsysRoleRepository _tsysRoleRepository;
        private readonly ITsysUserRoleRepository _tsysUserRoleRepository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TsysPostService(IClaimsAccessor claims,ITsysPostRepository repository,
            ITsysRoleRepository tsysRoleRepository,
            ITsysUserRoleRepository tsysUserRoleRepository,IMapper mapper)
        {
            _repository=repository;
            _tsysRoleRepository=tsysRoleRepository;
            _tsysUserRoleRepository=tsysUserRoleRepository;
            _mapper=mapper;
            _claims=claims;
        }
        public async Task CreateOneAsync(TsysPostViewModel viewModel)
        {
            // Id and audit fields are set after mapping, so whatever the view model carried for
            // them is replaced by a fresh Guid, the claims user and the current time.
            var content = _mapper.Map<TSYS_Post>(viewModel);
            content.G_ID = Guid.NewGuid();
            content.G_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status="1";
            _repository.Create(content);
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
                throw new Exception("没有此数据");
            }
            // Soft delete: calling Update rather than Delete keeps the row, so later reads through
            // the repository may still return it with status "0".
            content.C_Status="0";
            content.G_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<IEnumerable<TsysPostViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            var dtoList = _mapper.Map<IEnumerable<TsysPostViewModel>>(pagedList);
            return dtoList;
        }

        public async Task<TsysPostViewModel> GetByIdAsync(Guid id)
        {
            // Unlike DeleteAsync and UpdateAsync, there is no null check here, so a missing id is
            // handed straight to the mapper.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TsysPostViewModel>(content);
            return contentDto;
        }

        public async Task UpdateAsync(Guid id,TsysPostUpdateViewModel updateModel)
        {
            var outlet = await _repository.GetByIdAsync(id);
            if(outlet==null)
            {
                throw new Exception("没有数据");
            }
            outlet.G_LastUpdatedBy=_claims.ApiUserId;
            outlet.D_LastUpdatedOn=DateTime.Now;
            // The mapping runs after the audit stamps, so any member the map configuration copies
            // from updateModel overrides them. The loaded entity is changed in place, not
            // replaced.
            _mapper.Map(updateModel,outlet);
            _repository.Update(outlet);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public Task<int> UpdateOneAsync(TsysPostViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
