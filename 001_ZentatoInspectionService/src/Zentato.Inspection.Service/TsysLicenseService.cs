/*
 * Manages licenses, license types and the privileges linked to each license type, converting
 * between entities and view models with AutoMapper and filling audit fields from the caller's
 * claims. Most writes follow one order: load or build the entity, set creator or last-updater and
 * a local timestamp, register it with the repository, then call SaveAsync and throw when it
 * reports false. Deleting a license changes its status to "0" instead of removing it. The
 * LicenseTypeCode claim sets the scope. A caller whose claim is "SYSTEM" sees every license and
 * may assign privileges to the SYSTEM type. Other callers see only the license matching their own
 * license code.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Threading.Tasks;
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using LinqKit;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Service
{
    public class TsysLicenseService : ITsysLicenseService
    {
        private readonly ITsysLicenseRepository _repository;
        /// <summary>
        /// Repository for the rows that link a license type to its privileges; only
        /// CreateLicensePrivByType uses it.
        /// </summary>
        private readonly ITsysLicenseTypePrivRepository _tsysLicenseTypePrivRepository;

        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;


        public TsysLicenseService(IClaimsAccessor claims, ITsysLicenseRepository repository, ITsysLicenseTypePrivRepository tsysLicenseTypePrivRepository, IMapper mapper)
        {
            _repository = repository;
            _tsysLicenseTypePrivRepository = tsysLicenseTypePrivRepository;
            _mapper = mapper;
            _claims = claims;
        }
        /// <summary>
        /// A new license gets a fresh C_ID and a C_Code made of the type code followed by a second
        /// new Guid. For example, type code "A" gives "A" plus the Guid's 36-character hyphenated
        /// form. A null type code leaves just the Guid. The status starts at "1".
        /// </summary>
        public async Task CreateOneAsync(TsysLicenseViewModel viewModel)
        {
            var content = _mapper.Map<TSYS_License>(viewModel);
            content.C_ID = Guid.NewGuid();
            content.C_Code = viewModel.C_TypeCode + Guid.NewGuid();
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
        /// Soft delete: status becomes "0" and the last-updated fields are stamped, but the row
        /// stays stored and can still be read by id.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);

            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";

            _repository.Update(content);
            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("删除失败");
            }

        }
        /// <summary>
        /// Returns every license whatever its status and whatever the caller's claims; results are
        /// turned into lists before and after mapping.
        /// </summary>
        public async Task<IEnumerable<TsysLicenseViewModel>> GetAllAsync()
        {
            var pagedList =await _repository.GetAllAsync();
            var contentDtoList = _mapper.Map<IEnumerable<TsysLicenseViewModel>>(pagedList.ToList());

            return contentDtoList.ToList();
        }

        /// <summary>
        /// Callers whose LicenseTypeCode claim is "SYSTEM" get all licenses. Everyone else gets
        /// only rows whose C_Code equals their Linsence claim.
        /// </summary>
        public async Task<IEnumerable<TsysLicenseViewModel>> GetAllByOrgTypeAsync()
        {
            IEnumerable<TSYS_License> pagedList ;
            if (_claims.LicenseTypeCode == "SYSTEM")
            {
                pagedList = await _repository.GetAllAsync();
            }
            else
            {
                pagedList = await _repository.GetByConditionAsync(a => a.C_Code.Equals(_claims.Linsence));
            }
            var contentDtoList = _mapper.Map<IEnumerable<TsysLicenseViewModel>>(pagedList.ToList());

            return contentDtoList.ToList();
        }

        /// <summary>
        /// Starts from an always-true predicate, so with no filters set every license matches. A
        /// non-empty C_Status adds an exact match and a non-empty C_Name adds a substring match,
        /// joined with AND.
        /// </summary>
        public async Task<IEnumerable<TsysLicenseViewModel>> GetConditionAsync(TsysLicenseSearchModel searchModel)
        {
            var predicate = PredicateBuilder.New<TSYS_License>(true);

            if (!string.IsNullOrEmpty(searchModel.C_Status)) predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));

            // Rows are ordered by I_Sort and paged by the search model's IsPagination, PageIndex
            // and PageSize. The total count is written back into searchModel.TotalCount for the
            // caller to read after the call.
            var list = await _repository.GetPageAsync(predicate, "I_Sort", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize, true);
            searchModel.TotalCount = list.Totals;

            var dtoList = _mapper.Map<List<TSYS_License>, List<TsysLicenseViewModel>>(list.Rows);
            return dtoList;
        }
        /// <summary>
        /// Unlike UpdateAsync, an unknown id does not throw here; whatever the repository returns
        /// is handed directly to AutoMapper.
        /// </summary>
        public async Task<TsysLicenseViewModel> GetByIdAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TsysLicenseViewModel>(content);
            return contentDto;

        }

        /// <summary>
        /// The audit fields are set before the mapping call. If the mapping configuration also
        /// copies C_LastUpdatedBy or D_LastUpdatedOn from updateModel, those copied values replace
        /// the ones set here.
        /// </summary>
        public async Task UpdateAsync(Guid id, TsysLicenseUpdateModel updateModel)
        {
            var content = await _repository.GetByIdAsync(id);

            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;

            _mapper.Map(updateModel, content);

            _repository.Update(content);
            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// License type codes must be unique. An existing type with the same C_Code throws before
        /// any audit field is set or anything is saved. The lookup runs synchronously, while the
        /// insert is awaited.
        /// </summary>
        public async Task CreateLicenseTypeOneAsync(TSYS_LicenseType content)
        {
            var model = _repository.GetLicenseTypeByCode(content.C_Code);
            if (model != null)
            {
                throw new Exception("编号已存在");
            }
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";

            await _repository.CreateLicenseTypeAsync(content);
            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// The type is looked up by code through the id parameter. Only six fields are copied:
        /// name, member, spot and file-size limits, sort order and remark. C_Code, C_Status and the
        /// creation fields keep their stored values.
        /// </summary>
        public async Task UpdateLicenseTypeAsync(string id, TSYS_LicenseType updateModel)
        {
            var content =  _repository.GetLicenseTypeByCode(id);

            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            content.C_Name = updateModel.C_Name;
            content.I_MaxMemberQty = updateModel.I_MaxMemberQty;
            content.I_MaxSpotQty = updateModel.I_MaxSpotQty;
            content.I_MaxFileSize = updateModel.I_MaxFileSize;
            content.I_Sort = updateModel.I_Sort;
            content.C_Remark = updateModel.C_Remark;
           

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;

            _repository.UpdateLicenseType(content);
            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// Runs synchronously and wraps the mapped list in a completed Task to fit the asynchronous
        /// interface.
        /// </summary>
        public Task<IList<TsysLicenseTypeViewModel>> GetALLLicenseType()
        {
           var data = _repository.GetALLLicenseType();
           var data1 = _mapper.Map<IList<TsysLicenseTypeViewModel>>(data);
           return Task.FromResult(data1);
        }

        /// <summary>
        /// A null typeCode falls back to the caller's own LicenseTypeCode claim; an empty string is
        /// passed on unchanged.
        /// </summary>
        public Task<TsysLicenseTypePrivViewModel> GetLicensePrivByType(string typeCode)
        {
            if (typeCode == null)
                return _repository.GetLicensePrivByType(_claims.LicenseTypeCode);
            else
                return _repository.GetLicensePrivByType(typeCode);
        }

        /// <summary>
        /// Hands the repository's task straight back without awaiting or mapping it.
        /// </summary>
        public Task<IEnumerable<LicenseTypePrivViewModel>> GetLicensePrivsByTypeIdAsync(string typeId)
        {
            var pagesList = _repository.GetLicensePrivsByTypeIdAsync(typeId);
           
            return pagesList;
        }

        /// <summary>
        /// Replaces the privilege set of a type instead of merging into it: every existing link row
        /// for typeCode is removed, then one new row is added for each entry in privCodes,
        /// duplicates included. An empty privCodes leaves the type with no privileges. Only callers
        /// whose claim is "SYSTEM" may change the SYSTEM type. This method makes no SaveAsync call
        /// and relies on the range calls alone.
        /// </summary>
        public async Task CreateLicensePrivByType(string typeCode, IEnumerable<string> privCodes)
        {
            if (_claims.LicenseTypeCode != "SYSTEM" && typeCode.Equals("SYSTEM"))
            {
                throw new Exception("禁止设置管理员权限");
            }

            var privs = await _tsysLicenseTypePrivRepository.GetByConditionAsync(i =>  i.C_LicenseTypeCode== typeCode);
            await _tsysLicenseTypePrivRepository.RemoveRangeAsync(privs);

            var licenseTypePrivs = new List<TSYS_LicenseTypePriv>(); 
            foreach (var permissionId in privCodes)
            {
                licenseTypePrivs.Add
                (
                    new TSYS_LicenseTypePriv 
                    { 
                        C_LicenseTypeCode=typeCode,
                        C_PrivilegeCode=permissionId,
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now
                    }
                );
            }
            await _tsysLicenseTypePrivRepository.CreateRangeAsync(licenseTypePrivs);
        }

        public Task<int> UpdateOneAsync(TsysLicenseViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TsysLicenseViewModel>> GetByConditionAsync(Expression<Func<TsysLicenseViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
