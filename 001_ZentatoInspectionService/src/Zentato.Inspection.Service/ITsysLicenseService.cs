/*
 * Declares the service for licenses and license types. License records (TsysLicenseViewModel,
 * keyed by Guid) get fetch all, a parameterless org-type fetch, expression filter, search and
 * update; license types are read as view models but created and updated with the TSYS_LicenseType
 * entity, and each type has privilege codes that can be read or assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.Entities;


namespace Zentato.Inspection.Service
{
    public interface ITsysLicenseService : IBaseService<TsysLicenseViewModel>,
    IBaseServiceById<TsysLicenseViewModel, Guid>
    {
        /// <summary>
        /// 获取TsysLicense所有数据
        /// </summary>
        Task<IEnumerable<TsysLicenseViewModel>> GetAllAsync();

        /// <summary>
        /// 根据工单类型过滤
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<TsysLicenseViewModel>> GetAllByOrgTypeAsync();

        /// <summary>
        /// 通过条件获取TsysLicense
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TsysLicenseViewModel>> GetByConditionAsync(Expression<Func<TsysLicenseViewModel, bool>> expression);


        /// <summary>
        /// 根据id修改TsysLicense
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(Guid id, TsysLicenseUpdateModel updateModel);


        /// <summary>
        /// 通过条件获取TsysLicense
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TsysLicenseViewModel>> GetConditionAsync(TsysLicenseSearchModel searchModel);

        #region 权限新API

        Task<IList<TsysLicenseTypeViewModel>> GetALLLicenseType();

        Task CreateLicenseTypeOneAsync(TSYS_LicenseType content);

        Task UpdateLicenseTypeAsync(string id, TSYS_LicenseType updateModel);

        /// <summary>
        /// Looks up by a type code, while GetLicensePrivsByTypeIdAsync below takes a type id; the
        /// two methods are keyed by different string parameters.
        /// </summary>
        Task<TsysLicenseTypePrivViewModel> GetLicensePrivByType(string typeCode);

        Task<IEnumerable<LicenseTypePrivViewModel>> GetLicensePrivsByTypeIdAsync(string typeId);

        /// <summary>
        /// Assigns a whole collection of privilege codes to one type code in a single call.
        /// </summary>
        Task CreateLicensePrivByType(string typeCode,IEnumerable<string> privCodes);
        #endregion 权限新API

    }
}
