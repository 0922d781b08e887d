/*
 * Manages roles: two creation paths from different view models, soft deletion, license-scoped
 * listing, lookup by id, and update. Every write stamps the caller's ApiUserId from the claims
 * accessor together with local time. Each write then stages the change with Create or Update and
 * calls SaveAsync, throwing when that returns false. New roles get a fresh Guid C_Code and status
 * "1". Deletion keeps the row and sets status "0". GetAllAsync decides what the caller sees from
 * LicenseTypeCode: "SYSTEM" sees every role, while anyone else sees only roles whose C_LicenseCode
 * equals their Linsence claim.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.SYS.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.SYS
{
    /// <summary>
    /// 角色
    /// </summary>
    public class TsysRoleService : ITsysRoleService
    {
        private readonly ITsysRoleRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;

        public TsysRoleService(
            IClaimsAccessor claims,
            ITsysRoleRepository repository,
            IMapper mapper
        )
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TsysRoleViewModel viewModel)
        {
            var content = _mapper.Map<TSYS_Role>(viewModel);
            // The generated code replaces whatever C_Code the mapping produced, so callers cannot
            // choose a role's key.
            content.C_Code = Guid.NewGuid();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // Status "1" is the value that DeleteAsync later replaces with "0".
            content.C_Status = "1";

            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateAsync(TsysRoleCreateViewModel viewModel)
        {
            // These are the same stamping steps as CreateOneAsync, starting from the create view
            // model instead. Both methods need to change together if the defaults change.
            var content = _mapper.Map<TSYS_Role>(viewModel);
            content.C_Code = Guid.NewGuid();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";

            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // This is a soft delete. The row stays in the table, and only its status and
            // last-updated audit fields change.
            content.C_Status = "0";
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 获取角色列表
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TsysRoleViewModel>> GetAllAsync()
        {
            IEnumerable<TSYS_Role> pagedList;
            // Example: a caller with LicenseTypeCode "SYSTEM" gets roles from every license. A
            // caller with any other value and Linsence "L1" gets only roles whose C_LicenseCode is
            // "L1".
            if (_claims.LicenseTypeCode == "SYSTEM")
            {
                pagedList = await _repository.GetAllAsync();
            }
            else
            {
                pagedList = await _repository.GetByConditionAsync(a => a.C_LicenseCode.Equals(_claims.Linsence));
            }
            // No status filter is applied here, so roles soft-deleted to "0" are still listed.
            var dtoList = _mapper.Map<IEnumerable<TsysRoleViewModel>>(pagedList);
            return dtoList;
        }


        /// <summary>
        /// 按授权码和状态获取角色列表
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TsysRoleOrgLicenseViewModel>> GetBylicenseCodeAsync(string licenseCode, string status)
        {
            // No claims-based scoping is applied here. The license code and status come entirely
            // from the caller.
            var pagedList = await _repository.GetBylicenseCodeAsync(licenseCode, status);
            return pagedList;
        }

        /// <summary>
        /// 获取角色
        /// </summary>
        /// <returns></returns>
        public async Task<TsysRoleViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TsysRoleViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(Guid id, TsysRoleUpdateViewModel updateModel)
        {
            var outlet = await _repository.GetByIdAsync(id);
            if (outlet == null)
            {
                throw new Exception("没有数据");
            }
            // The audit fields are set before the mapping, so any same-named members in the update
            // model would overwrite them.
            outlet.C_LastUpdatedBy = _claims.ApiUserId;
            outlet.D_LastUpdatedOn = DateTime.Now;

            // Mapping into the loaded entity changes it in place, keeping its key and any fields
            // the update model does not map.
            _mapper.Map(updateModel, outlet);

            _repository.Update(outlet);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public Task<int> UpdateOneAsync(TsysRoleViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
