/*
 * Manages the link rows between a license code and large-screen template codes. It supports a
 * single insert, a replace-all batch insert, single-pair and per-license deletes, and list
 * lookups. Each write stamps the creator id and name from the injected claims accessor and the
 * local time, then ends with the repository's SaveAsync, and a false result is raised as a plain
 * Exception. Lookups return the view models built by the repository's GetList, and GetByIdAsync
 * reuses that list by treating its id as a license code.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.SYS.Interface;
using Zentato.Inspection.Service.SYS.Interface;

namespace Zentato.Inspection.Service.SYS
{
    class LicenseLargeScreenTemplateService : ILicenseLargeScreenTemplateService
    {
        private readonly ILicenseLargeScreenTemplateRepository _repository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Source of the current user's id and name, written into C_CreateBy (as a string) and
        /// C_Creator on every row this service creates.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        public LicenseLargeScreenTemplateService(IClaimsAccessor claims, ILicenseLargeScreenTemplateRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
        }

        /// <summary>
        /// 添加许可证大屏模板列表
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateOneAsync(LicenseLargeScreenTemplateModel viewModel)
        {
            // Mapping comes first so the view model supplies the link fields, and the audit fields
            // set next replace any audit values the view model carried.
            TSYS_LicenseLargeScreenTemplate content = _mapper.Map<TSYS_LicenseLargeScreenTemplate>(viewModel);
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.C_Creator = _claims.ApiUserName;
            content.D_CreateOn = DateTime.Now;
            _repository.Create(content);

            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 批量添加
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateAsync(AddLicenseLargeScreenTemplateModel viewModel)
        {
            // The license's existing rows go through the repository's by-license-code delete
            // before any new row is queued, so the submitted list takes the place of the stored
            // one instead of adding to it.
            bool del = await _repository.DeleteByLicenseCodeAsync(viewModel.C_LicenseCode);
            foreach (var item in viewModel.LargeScreenTemplateList)
            {
                TSYS_LicenseLargeScreenTemplate entity = new TSYS_LicenseLargeScreenTemplate
                {
                    C_LicenseCode = viewModel.C_LicenseCode,
                    C_LargeScreenTemplateCode = item,
                    C_CreateBy = _claims.ApiUserId.ToString(),
                    C_Creator = _claims.ApiUserName,
                    D_CreateOn =DateTime.Now
                };
                 await _repository.CreateLicenseLargeScreenTemplateAsync(entity);
            }
            // One SaveAsync after the loop persists all queued rows together; if it reports false,
            // the delete call above has already run.
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 删除许可证大屏模板列表
        /// </summary>
        /// <param name="licenseCode"></param>
        /// <param name="largeScreenTemplateCode"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task DeleteLicenseLargeScreenTemplateAsync(string licenseCode, string largeScreenTemplateCode)
        {
            // Looks the pair up first so a missing pair is reported as "没有此数据" instead of as a
            // failed delete.
            IEnumerable<TSYS_LicenseLargeScreenTemplate> items = await _repository.GetByConditionAsync(x => x.C_LicenseCode == licenseCode&& x.C_LargeScreenTemplateCode == largeScreenTemplateCode);
            TSYS_LicenseLargeScreenTemplate content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            bool result = await _repository.DeleteLicenseLargeScreenTemplateAsync(licenseCode,largeScreenTemplateCode );
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 查询许可证大屏模板列表
        /// </summary>
        /// <param name="licenseCode"></param>
        /// <returns></returns>
        public async Task<IEnumerable<LicenseLargeScreenTemplateModel>> GetLicenseLargeScreenTemplateListAsync(string licenseCode)
        {
            IEnumerable<LicenseLargeScreenTemplateModel> result = await _repository.GetList(licenseCode);
            return result;
        }

        /// <summary>
        /// Not supported; callers receive NotSupportedException, and IsExistAsync below behaves the
        /// same.
        /// </summary>
        public Task<int> UpdateOneAsync(LicenseLargeScreenTemplateModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        public async Task<LicenseLargeScreenTemplateModel> GetByIdAsync(string id)
        {
            // The id is used as a license code: returns the first model of that license's list, or
            // null when the list is empty.
            return (await GetLicenseLargeScreenTemplateListAsync(id)).FirstOrDefault();
        }

        public async Task DeleteAsync(string id)
        {
            // Removes the rows for the license code passed as id; a false result from the
            // repository becomes "删除失败".
            bool result = await _repository.DeleteByLicenseCodeAsync(id);
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }
    }
}
