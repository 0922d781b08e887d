/*
 * Declares a standalone service with no base interface. It covers user privilege and profile
 * lookups, device data and alert writes, device and product queries, and product rack changes.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.PRD;
using Zentato.Inspection.Model.ViewModel.PRD;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service.PRD.Interface
{
    public interface IBoxApiService
    {
        /// <summary>
        /// Privileges are resolved per pair of openId and device code, not per user alone.
        /// </summary>
        Task<PrivModel> GetUserPriv(string openId, string deviceCode);
        /// <summary>
        /// Data and alerts share one signature of device code, config code and value. The bool
        /// result reports the outcome to the caller.
        /// </summary>
        Task<bool> AddDevData(string C_DeviceCode, string C_ConfigCode, string C_Value);
        Task<bool> AddDevAlert(string C_DeviceCode, string C_ConfigCode, string C_Value);
        Task<TDEV_Device> GetDeviceInfo(string C_MachineCode);
        /// <summary>
        /// Looks up products for a batch of epcModel items in one call.
        /// </summary>
        Task<List<ProductModel>> GetProductInfo(List<epcModel> models);
        Task<List<ProductModel>> GetDevProductInfo(string c_DeviceCode);
        Task<bool> UpOffRackProduct(ProductInfoModel model);
        Task<UserModel> GetUserInfo(string openid);
        Task<List<TDEV_Device>> GetAllDeviceInfo();
    }
}
