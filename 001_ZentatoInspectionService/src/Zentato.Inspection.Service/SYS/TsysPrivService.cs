/*
 * Maintains privilege records (TSYS_Priv), each identified by a code, with create, update, status
 * change, guarded delete, tree query and detail lookup. Creation checks the code against all
 * stored privileges and marks new rows with C_Status "1". UpdateStatusAsync later sets that flag
 * to "0" without removing the row. Deletion is refused while a privilege has children pointing at
 * it through C_ParentCode or while license-type privilege links reference its code, which is why
 * the license-type privilege repository is injected alongside the main one. Every write ends with
 * SaveAsync, and a false result is raised as a plain Exception.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.SYS.Interface;
using Zentato.Inspection.Service.SYS.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.SYS
{
    public class TsysPrivService : ITsysPrivService
    {
        private readonly ITsysPrivRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly ITsysLicenseTypePrivRepository _sysLicenseTypePrivRepository;
        public TsysPrivService(IClaimsAccessor claims, ITsysPrivRepository repository, IMapper mapper, ITsysLicenseTypePrivRepository sysLicenseTypePrivRepository)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sysLicenseTypePrivRepository = sysLicenseTypePrivRepository;
        }


        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TsysPrivViewModel viewModel)
        {
            // All privileges are loaded so the uniqueness check below can run in memory against
            // the full set.
            IEnumerable<TSYS_Priv> pagedList = await _repository.GetAllAsync();

            TSYS_Priv content = _mapper.Map<TSYS_Priv>(viewModel);
            if (string.IsNullOrEmpty(viewModel.C_Code))
            {
                throw new Exception("请输入编号！");
            }
            // LINQ to Objects with ==, so the match is exact and case-sensitive: with a stored
            // code "P01", the input "P01" is rejected while "p01" passes.
            int count = pagedList.Where(t => t.C_Code == viewModel.C_Code).Count();
            if (count >= 1)
            {
                throw new Exception("编号已存在！");
            }
            // New privileges start with status "1" here; any status sent in the view model is
            // overwritten.
            content.C_Status = "1";
            _repository.Create(content);

            bool result = await _repository.SaveAsync();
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
        public async Task DeleteAsync(string id)
        {
            TSYS_Priv content = _repository.GetPrivEntity(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // The three guards run in order: missing row, then children whose C_ParentCode equals
            // the id passed in, then license-type links matching the row's C_Code. A privilege
            // with one child row therefore cannot be deleted until that child is gone.
            IEnumerable<TSYS_Priv> delList = await _repository.GetByConditionAsync(t => t.C_ParentCode == id);
            if (delList != null && delList.Any())
            {
                throw new Exception("该数据下存在子级，删除失败！");
            }
            IEnumerable<TSYS_LicenseTypePriv> icenseTypePriv = await _sysLicenseTypePrivRepository.GetByConditionAsync(t => t.C_PrivilegeCode == content.C_Code);
            if (icenseTypePriv!=null&&icenseTypePriv.Count()>0)
            {
                throw new Exception("该关联其它表，删除失败！");
            }
            _repository.Delete(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
        /// <summary>
        /// 权限状态修改
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task UpdateStatusAsync(string id)
        {
            TSYS_Priv content = _repository.GetPrivEntity(id);

            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // The row is kept; only C_Status changes, to "0", the counterpart of the "1" set by
            // CreateOneAsync.
            content.C_Status = "0";
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task UpdateOneAsync(string id,TsysPrivViewModel updateModel)
        {
            TSYS_Priv content = _repository.GetPrivEntity(id);
            if (content== null)
            {
                throw new Exception("没有此数据");
            }

            // Copies the view model's mapped fields onto the loaded entity in place, so members
            // outside the mapping keep their stored values before Update marks the entity.
            _mapper.Map(updateModel, content);
            _repository.Update(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        ///权限查询
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<List<TsysPrivTreeModel>> GetPrivTree(TsysPrivSearch model)
        {
            List<TsysPrivTreeModel> privs =await _repository.GetPrivTree(model);
            // The name filter runs after the repository call, over the returned list only.
            // Contains is case-sensitive, so "Report" keeps "Daily Report" but drops "daily
            // report". A blank name, or a null or empty list, returns the list as received.
            if (!string.IsNullOrWhiteSpace(model.C_Name))
            {
                if (privs != null && privs.Count > 0)
                {
                    privs = privs.Where(t => t.C_Name.Contains(model.C_Name)).ToList();
                }
            }
            return privs;
        }

        /// <summary>
        /// 权限详情查询
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TsysPrivViewModel> GetByIdAsync(string id)
        {
            // GetPrivEntity is a synchronous call; its result, which may be null, is handed
            // straight to the mapper.
            TSYS_Priv content = _repository.GetPrivEntity(id);
            TsysPrivViewModel contentDto = _mapper.Map<TsysPrivViewModel>(content);
            return contentDto;
        }

        public Task<bool> IsExistAsync(string id)
        {
            // Not supported; callers receive NotSupportedException.
            throw new NotSupportedException();
        }
    }

}
