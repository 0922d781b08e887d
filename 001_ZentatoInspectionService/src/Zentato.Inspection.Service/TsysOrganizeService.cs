/*
 * Maps organization view models to TSYS_Org entities and saves them through the repository,
 * deriving the tree fields (K_ID, the dotted C_Level path and the slash-joined C_LName) from the
 * parent record when there is one. Create, update and soft delete each build or load one entity,
 * stamp it with the API user from the claims accessor and the local time, call SaveAsync, and
 * throw when it returns false. The tree queries pass claim values straight to the repository. The
 * last two interface members only throw NotSupportedException.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TsysOrganizeService : ITsysOrganizeService
    {
        private readonly ITsysOrganizeRepository _repository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId for the audit fields, plus LicenseTypeCode, Linsence and OrganizeId
        /// for the tree queries.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        public TsysOrganizeService(IClaimsAccessor claims, ITsysOrganizeRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }
        /// <summary>
        /// 新增组织
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TsysOrganizeViewModel viewModel)
        {
            // Persists the mapped entity as given: no code, level, full name or status is derived
            // here, and the SaveAsync result is not checked.
            TSYS_Org content = _mapper.Map<TSYS_Org>(viewModel);
            _repository.Create(content);
            bool result = await _repository.SaveAsync();
        }
        /// <summary>
        /// 新增组织
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateAsync(TsysOrganizeCreateViewModel viewModel)
        {

            TSYS_Org content = _mapper.Map<TSYS_Org>(viewModel);

            // A record with a null or Guid.Empty parent is a root. A root has no parent to inherit
            // the license code and type from, so both must come from the view model.
            if (content.C_ParentCode.Equals(Guid.Empty) || !content.C_ParentCode.HasValue)
            {
                if (string.IsNullOrEmpty(viewModel.C_LicenseCode))
                {
                    throw new Exception("许可证编号不可以为空值");
                }
                if(string.IsNullOrEmpty(viewModel.C_Type))
                {
                    throw new Exception("类型不可以为空值");
                }
                // For a root the level path is just its own id. If the current max K_ID is 41, the
                // new K_ID is 42, C_Level is "42" and C_LName equals C_Name.
                content.K_ID = _repository.GetMaxKid() + 1;
                content.C_Level = content.K_ID.ToString();
                content.C_LName = content.C_Name;
                content.C_LicenseCode = viewModel.C_LicenseCode;
                content.C_Type = viewModel.C_Type;
            }
            else
            {
                TsysOrganizeViewModel parentOrg = await GetByCodeAsync(content.C_ParentCode);         
                if (parentOrg == null)
                    throw new Exception("没有父节点数据");
                content.C_LName = parentOrg.C_LName + "/" + content.C_Name;
                // K_ID comes from the table-wide maximum, not a per-parent count. For a parent
                // with level "42", a new kid of 57 gives "42.57", and the name becomes
                // "ParentLName/ChildName". Type and license are copied from the parent and replace
                // any values in the view model.
                int kid = _repository.GetMaxKid() + 1;
                content.K_ID = kid;
                content.C_Level = parentOrg.C_Level + "." + kid.ToString();
                content.C_Type = parentOrg.C_Type;
                content.C_LicenseCode = parentOrg.C_LicenseCode;
                
            }

            // C_Code is the key that the lookup, update and delete methods search by. Status "1"
            // marks the record active; DeleteAsync sets it to "0".
            content.C_Code = Guid.NewGuid();
            content.C_CreateBy = _claims.ApiUserId;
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
        /// 删除组织
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            // This is a soft delete: the row stays in place with status "0" and updated audit
            // stamps.
            var v = await _repository.GetByConditionAsync(a => a.C_Code.Equals(id));

            TSYS_Org content = v.FirstOrDefault();

            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// 查询根据Id查询组织
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TsysOrganizeViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByConditionAsync(a => a.C_Code.Equals(id));
            var contentDto = _mapper.Map<TsysOrganizeViewModel>(content.FirstOrDefault());
            return contentDto;
        }
        /// <summary>
        /// 查询根据父Id查询组织
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private async Task<TsysOrganizeViewModel> GetByCodeAsync( Guid? id)
        {
            // Does the same lookup as GetByIdAsync but takes a nullable code. The callers check
            // for a null result and treat it as a missing parent.
            var content = await _repository.GetByConditionAsync(a => a.C_Code.Equals(id));
            var contentDto = _mapper.Map<TsysOrganizeViewModel>(content.FirstOrDefault());
            return contentDto;
        }

        /// <summary>
        /// 修改组织
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(Guid id, TsysOrganizeUpdateViewModel updateModel)
        {
            var v = await _repository.GetByConditionAsync(a => a.C_Code.Equals(id));

            TSYS_Org content = v.FirstOrDefault();

            if (content == null)
            {
                throw new Exception("没有此组织");
            }
            //父组织不是顶级组织
            if (!content.C_ParentCode.Equals(Guid.Empty) && content.C_ParentCode.HasValue)
            {
                TsysOrganizeViewModel parentOrg = await GetByCodeAsync(content.C_ParentCode);
                if (parentOrg == null)
                    throw new Exception("没有父节点数据");
                content.C_LName = parentOrg.C_LName + "/" + content.C_Name;
            }
            else//顶级组织
            {
                content.C_LName = content.C_Name;
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Runs after the audit stamps are set, so the update model's values are copied over
            // the loaded entity last.
            _mapper.Map(updateModel, content);

            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        public async Task<List<TsysOrganizeTree>> GetOrganizeListTreeAsync()
        {
            // Differs from GetListTreeAsync only by the extra "1" argument, the same value
            // CreateAsync writes to C_Status.
            var tree = await _repository.GetListTreeAsync(_claims.LicenseTypeCode, _claims.Linsence,_claims.OrganizeId, "1");
            return tree;
        }

        public async Task<List<TsysOrganizeTree>> GetListTreeAsync()
        {
            var tree = await _repository.GetListTreeAsync(_claims.LicenseTypeCode, _claims.Linsence, _claims.OrganizeId);
            return tree;
        }
        public async Task<TsysOrg> GetOrgsByAsync()
        {
            // Scoped by the license claim alone.
            var tree = await _repository.GetOrgsByAsync(_claims.Linsence);
            return tree;
        }
        public async Task<List<TsysOrganizeTree>> GetByOrganizeCodeAsync(Guid id)
        {
            // Uses the given code only, with no claim scoping.
            var tree = await _repository.GetByOrganizeCodeAsync(id);
            return tree;
        }

        /// <summary>
        /// Not implemented; any call throws NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TsysOrganizeViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }
    }
}
