using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Zentato.Inspection.Model;
using System.Threading.Tasks;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Keyed by Guid, but the QR lookup goes by QR string plus store code. Alert and pre-check
    /// (ValiDate) queries come in pairs: one product by Guid, or all products of a store, with the
    /// alert count returned separately as an Int32.
    /// </summary>
    public interface ITprdProductService : IBaseService<TprdProductViewModel>,
    IBaseServiceById<TprdProductViewModel, Guid>
    {

        /// <summary>
        /// 预警设备查询（网店名称、区域名称、设备名称、设备编码、设备类型等），-已过过期时间
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        Task<TprdProductViewModel> GetAlertProductByCodeAsync(Guid code);

        /// <summary>
        /// 预检设备查询（网店名称、区域名称、设备名称、设备编码、设备类型等），-已过过期（预检时间）
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        Task<TprdProductViewModel> GetValiDateProductByCodeAsync(Guid code);

        /// <summary>
        /// 根据区域查询设备类型及数量-用于柱形图
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdDeviceByAreaViewModel>> GetDeviceByAreaCode(TprdDeviceByAreaSearchModel searchModel);

        /// <summary>
        /// 获取TprdProduct所有数据
        /// </summary>
        Task<IEnumerable<AllProductWithDevViewModel>> GetProductWithDataByAsync(TprdProductWithDataSearchModel searchModel);

        /// <summary>
        /// 根据设备编码
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        Task<TprdProductViewModel> GetProductByQRCodeAsync(string QRCode, string storeCode);


        /// <summary>
        /// 获取TprdProduct所有数据
        /// </summary>
        Task<IEnumerable<TprdProductViewModel>> GetAllAsync();

        /// <summary>
        /// 通过条件获取TprdProduct
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdProductViewModel>> GetByConditionAsync(Expression<Func<TprdProductViewModel, bool>> expression);

        /// <summary>
        /// 根据id修改TprdProduct
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        Task UpdateAsync(Guid id, TprdProductUpdateModel updateModel);

        /// <summary>
        /// 通过条件获取TprdProduct
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdProductViewModel>> GetConditionAsync(TprdProductSearchModel searchModel);

        /// <summary>
        /// 根据网店获取设备
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<Int32> GetDeviceCountByAsync(string storeCode);
        /// <summary>
        /// 根据网店获取预警设备
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<Int32> GetAlertDeviceCountByAsync(string storeCode);

        /// <summary>
        /// 根据网店获取预警设备
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdProductViewModel>> GetAlertProductsByAsync(string storeCode);
        /// <summary>
        /// 根据网店获取预检设备
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<TprdProductViewModel>> GetValiDateProductsByAsync(string storeCode);

    }
}
