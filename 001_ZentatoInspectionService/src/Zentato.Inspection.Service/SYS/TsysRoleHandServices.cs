/*
 * Keeps the set of hand codes assigned to a role as TSYS_RoleHand rows keyed by Guid role and hand
 * codes. CreateAsync replaces a role's whole set, and the single-row methods add or remove one
 * pair. The read methods return either the repository's list models or the first mapped row for a
 * role. Creation stamps the creator id from the claims accessor and the local time, and repository
 * save or delete results of false are raised as plain Exceptions.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Repository.SYS.Interface;
using Zentato.Inspection.Service.SYS.Interface;

namespace Zentato.Inspection.Service.SYS
{
    class TsysRoleHandServices : ITsysRoleHandServices
    {
        private readonly IsysRoleHandRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        public TsysRoleHandServices(IClaimsAccessor claims, IsysRoleHandRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }


        /// <summary>
        /// 添加角色完成操作
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateOneAsync(TSYSRoleHandViewModel viewModel)
        {
            TSYS_RoleHand content = _mapper.Map<TSYS_RoleHand>(viewModel);
            // Audit fields are set after mapping so they replace any values from the view model;
            // no creator name is recorded for these rows.
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            _repository.Create(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 添加角色列表
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateAsync(AddRoleHandModel viewModel)
        {
            // The role's existing rows are removed first. With a null or empty HandList the method
            // stops after that, with no inserts and no SaveAsync call.
            bool del = await _repository.DeleteByRoleIdAsync(viewModel.C_RoleCode);
            if (viewModel.HandList != null && viewModel.HandList.Count > 0)
            {
                foreach (var item in viewModel.HandList)
                {
                    TSYS_RoleHand entity = new TSYS_RoleHand
                    {
                        C_RoleCode = viewModel.C_RoleCode,
                        C_HandCode = item,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now
                    };
                    await _repository.CreateRoleHandAsync(entity);
                }
                // One SaveAsync covers every row queued in the loop.
                bool result = await _repository.SaveAsync();
                if (!result)
                {
                    throw new Exception("创建失败");
                }
            }
        }

        /// <summary>
        /// 删除角色完成操作
        /// </summary>
        /// <param name="handCode"></param>
        /// <param name="roleCode"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task DeleteRoleHandAsync(Guid handCode, Guid roleCode)
        {
            // Checks that the pair exists so a missing pair yields "没有此数据" instead of a failed
            // delete.
            IEnumerable<TSYS_RoleHand> items = await _repository.GetByConditionAsync(x => x.C_RoleCode == roleCode&& x.C_HandCode == handCode);
            TSYS_RoleHand content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // The repository takes the role code first and the hand code second, the reverse of
            // this method's parameter order.
            bool result = await _repository.DeleteRoleHandAsync(roleCode,handCode);
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 查询角色完成操作列表
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TSYSRoleHandModel>> GetRoleHandListAsync(Guid roleId)
        {
           IEnumerable<TSYSRoleHandModel> result =await _repository.GetList(roleId);
            return result;
        }

        /// <summary>
        /// Not supported; both this and IsExistAsync below throw NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TSYSRoleHandViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 查询角色的第一条完成操作
        /// </summary>
        public async Task<TSYSRoleHandViewModel> GetByIdAsync(Guid id)
        {
            // The id is treated as a role code. With several rows only the first returned is
            // mapped, and with none the mapper receives null.
            IEnumerable<TSYS_RoleHand> items = await _repository.GetByConditionAsync(x => x.C_RoleCode == id);
            return _mapper.Map<TSYSRoleHandViewModel>(items.FirstOrDefault());
        }

        /// <summary>
        /// 删除角色的全部完成操作
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            // Deletes by role code through the same repository call CreateAsync uses, raising
            // "删除失败" when it reports false.
            bool result = await _repository.DeleteByRoleIdAsync(id);
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
    }
}
