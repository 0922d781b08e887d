/*
 * Serves a device or box front end, mostly by handing calls straight to the repository: user
 * privileges, device lookups, product lookups by EPC or by device, taking goods off a rack, and
 * user info. Two methods build entities themselves and stamp them with local server time.
 * AddDevAlert goes further. After a successful insert, it collects users who have a WeChat id,
 * reads the alert configuration for the same config code, and pushes a five-field template
 * message. The injected IHttpClientFactory is used only to build the WeChatHelper for that push.
 */
using AutoMapper;
using Zentato.Inspection.Repository.PRD.Interface;
using Zentato.Inspection.Service.PRD.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zentato.Inspection.Model.ViewModel.PRD;
using Zentato.Inspection.Model.SearchModel.PRD;
using Zentato.Inspection.Model.Entities;
using System.Linq;
using Zentato.Inspection.Common.Helper;
using System.Net.Http;

namespace Zentato.Inspection.Service.PRD
{
    public class BoxApiService : IBoxApiService
    {
        private readonly IBoxApiRepository _repository;
        private readonly IMapper _mapper;
        private readonly IHttpClientFactory _httpClientFactory;
        public BoxApiService(
            IBoxApiRepository repository,
            IMapper mapper,
            IHttpClientFactory httpClientFactory
        )
        {
            _repository = repository;
            _mapper = mapper;
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// 获取用户信息（依设备号）
        /// </summary>
        /// <param name="openId"></param>
        /// <param name="deviceCode"></param>
        /// <returns></returns>
        public async Task<PrivModel> GetUserPriv(string openId, string deviceCode)
        {
            var content = await _repository.GetUserPriv(openId, deviceCode);
            return content;
        }

        /// <summary>
        /// 添加数据配置
        /// </summary>
        /// <param name="C_DeviceCode"></param>
        /// <param name="C_ConfigCode"></param>
        /// <param name="C_Value"></param>
        /// <returns></returns>
        public async Task<bool> AddDevData(string C_DeviceCode, string C_ConfigCode, string C_Value)
        {
            // The entity is filled field by field rather than through the mapper. D_CreateOn uses
            // local time, DateTime.Now, not UTC.
            TDEV_DevData devData = new TDEV_DevData();
            devData.C_DeviceCode = C_DeviceCode;
            devData.C_ConfigCode = C_ConfigCode;
            devData.C_Value = C_Value;
            devData.D_CreateOn = DateTime.Now;
            // The repository's bool is returned unchanged, and a false result does not throw,
            // unlike the create methods in the other services.
            var content = await _repository.AddDevData(devData);
            return content;
        }

        /// <summary>
        /// 添加报警数据
        /// </summary>
        /// <param name="C_DeviceCode"></param>
        /// <param name="C_ConfigCode"></param>
        /// <param name="C_Value"></param>
        /// <returns></returns>
        public async Task<bool> AddDevAlert(string C_DeviceCode, string C_ConfigCode,string C_Value)
        {

            TDEV_DevAlert devAlert = new TDEV_DevAlert();
            // The alert id is a Guid value rather than a string.
            devAlert.C_ID = Guid.NewGuid();
            devAlert.C_DeviceCode = C_DeviceCode;
            devAlert.C_ConfigCode = C_ConfigCode;
            devAlert.C_Value = C_Value;
            devAlert.D_CreateOn = DateTime.Now;
            var content = await _repository.AddDevAlert(devAlert);
            // Users are notified only when the alert row was added. If the insert fails, the
            // method returns false without reading users or config.
            if (content)
            {
                var users = await _repository.GetAllUser();

                // Users whose C_WechatID is null are dropped, so the recipient list can be empty,
                // for example when no user has linked WeChat.
                var openIds = users.Where(u => u.C_WechatID != null).Select(i => i.C_WechatID).ToList();

                // The configuration is looked up by the same C_ConfigCode as the alert, and its
                // C_Name fills the last template field.
                var devAlertConfig = await _repository.GetDevAlertConfig(C_ConfigCode);

                // The five fields, in order, are: a fixed numeric string, the current time
                // formatted to the minute, the literal "注意", the device code and the config name.
                // Null device codes and names are sent as empty strings.
                var contentInfo = new TemplateModel<Content<string>, Content<string>, Content<string>, Content<string>, Content<string>>(
                    new Content<string>("10000000000"),
                    new Content<string>(DateTime.Now.ToString("yyyy-MM-dd HH:mm")),
                    new Content<string>("注意"),
                    new Content<string>(C_DeviceCode ?? ""),
                    new Content<string>(devAlertConfig.C_Name ?? ""));

                // A new helper is built on each call from the shared factory.
                WeChatHelper helper = new WeChatHelper(_httpClientFactory);
                helper.PushMessageToUser(openIds, contentInfo, null);
            }
            // The result reflects only the alert insert, not whether the message push succeeded.
            return content;
        }


        /// <summary>
        /// 根据机器号获取设备信息
        /// </summary>
        /// <param name="C_MachineCode"></param>
        /// <returns></returns>
        public async Task<TDEV_Device> GetDeviceInfo(string C_MachineCode)
        {
            var content = await _repository.GetDeviceInfo(C_MachineCode);
            return content;
        }

        /// <summary>
        /// 获取设备/机器信息
        /// </summary>
        /// <returns></returns>
        public async Task<List<TDEV_Device>> GetAllDeviceInfo()
        {
            var content = await _repository.GetAllDeviceInfo();
            return content;
        }

        /// <summary>
        /// 通过EPC获取商品信息
        /// </summary>
        /// <param name="models"></param>
        /// <returns></returns>
        public async Task<List<ProductModel>> GetProductInfo(List<epcModel> models)
        {
            var content = await _repository.GetProductInfo(models);
            return content;
        }

        /// <summary>
        /// 获取设备商品信息
        /// </summary>
        /// <param name="c_DeviceCode"></param>
        /// <returns></returns>
        public async Task<List<ProductModel>> GetDevProductInfo(string c_DeviceCode)
        {
            var content = await _repository.GetDevProductInfo(c_DeviceCode);
            return content;
        }

        /// <summary>
        /// 用户取货
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async Task<bool> UpOffRackProduct(ProductInfoModel model)
        {
            var content = await _repository.UpOffRackProduct(model);
            return content;
        }


        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="openid"></param>
        /// <returns></returns>
        public async Task<UserModel> GetUserInfo(string openid)
        {
            var content = await _repository.GetUserInfo(openid);
            return content;
        }
    }
}
