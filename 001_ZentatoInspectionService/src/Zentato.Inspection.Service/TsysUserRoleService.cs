/*
 * Manages user-to-role links and role-to-privilege links through one repository. Each create
 * method replaces rather than adds: it clears the existing rows for the user or role, queues one
 * new row per requested code, and commits with a single SaveAsync, throwing an Exception when that
 * returns false. Reads of role privileges and user roles return the repository's view models
 * directly, without AutoMapper. Single-record reads and single creation still map through
 * AutoMapper.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TsysUserRoleService : ITsysUserRoleService
    {
        private readonly ITsysUserRoleRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TsysUserRoleService(IClaimsAccessor claims,ITsysUserRoleRepository repository,
            IMapper mapper)
        {
            _claims=claims;
            _repository=repository;
            _mapper=mapper;
        }
        public async Task CreateOneAsync(TsysUserRoleViewModel viewModel)
        {
            // The user's current roles are removed before the single new role row is queued. No
            // G_ID is assigned here, unlike the creates in the post services.
            await _repository.DeleteByUserIdAsync(viewModel.C_UserCode);
            var content = _mapper.Map<TSYS_UserRole>(viewModel);
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task CreateRolesAsync(TsysUserRoleCreateModel viewModel)
        {
            //1.先删除该用户关联角色
            await _repository.DeleteByUserIdAsync(viewModel.C_UserCode);
            //2.循环输入用户角色
            foreach (var roleId in viewModel.RoleCodeList)
            {
                // Builds one row per entry in RoleCodeList. A list with codes A and B yields two
                // rows for the same user, and a repeated code yields a repeated row.
                var userRole=new TSYS_UserRole{
                    C_UserCode=viewModel.C_UserCode,
                    C_RoleCode=roleId,
                    C_CreateBy = _claims.ApiUserId,
                    D_CreateOn = DateTime.Now
                };
                _repository.Create(userRole);
            }
            // This one save commits all the rows queued in the loop together.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task CreateRolePrivsAsync(TsysRolePrivCreateModel viewModel)
        {
            //1.先删除该角色下功能权限
            var bResult= await _repository.DeleteByRoleIdAsync(viewModel.C_RoleCode);
            // New privileges are inserted only when the delete reports success. If it returns
            // false, the loop is skipped but SaveAsync still runs, so none of the requested codes
            // are added.
            if(bResult)
            {
                //2.循环输入角色功能权限
                foreach (var priv in viewModel.PrivCodeList)
                {
                    var rolePriv=new TSYS_RolePriv{
                        C_RoleCode=viewModel.C_RoleCode,
                        C_PrivilegeCode=priv,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now
                    };
                    // Unlike the user roles, each privilege row is added through an awaited
                    // repository call rather than through Create.
                    await _repository.CreateRolePrivAsync(rolePriv);
                }
            }
            
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task<IEnumerable<TsysRolePrivViewModel>> GetRolePrivsByRoleIdAsync(string roleId)
        {
            var content = await _repository.GetRolePrivsByRoleIdAsync(roleId);
            return content;
        }

        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有数据");
            }
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<TsysUserRoleViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TsysUserRoleViewModel>(content);
            return contentDto;
        }

        public async Task<IEnumerable<TsysUserRoleViewModel>> GetUserRolesByUserIdAsync(Guid id)
        {
            var list = await _repository.GetUserRolesByUserIdAsync(id);
            return list;
        }

        public Task<int> UpdateOneAsync(TsysUserRoleViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
