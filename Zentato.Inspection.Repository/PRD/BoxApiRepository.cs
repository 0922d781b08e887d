/*
 * Serves a device-box API: it finds WeChat users and their right to use a device, stores device
 * readings and alerts, reads alert configs and devices, and returns products as ProductModel,
 * looked up by QR code or by device. Lookups use AsNoTracking or project straight to models.
 * AddDevData, AddDevAlert and UpOffRackProduct each save at once and report success as more than
 * zero rows written. UpOffRackProduct is the only method that loads tracked products, edits them
 * and queues log rows before a single save. GetProductInfo and GetDevProductInfo share
 * ToProductModels for the SKU and store lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.PRD;
using Zentato.Inspection.Model.ViewModel.PRD;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.PRD.Interface
{
    public interface IBoxApiRepository
    {
        Task<PrivModel> GetUserPriv(string openId, string deviceCode);
        Task<bool> AddDevData(TDEV_DevData devData);
        Task<bool> AddDevAlert(TDEV_DevAlert devAlert);
        Task<IEnumerable<TSYS_User>> GetAllUser();
        Task<TDEV_DevAlertConfig> GetDevAlertConfig(string configCode);
        Task<TDEV_Device> GetDeviceInfo(string machineCode);
        Task<List<TDEV_Device>> GetAllDeviceInfo();
        Task<List<ProductModel>> GetProductInfo(List<epcModel> models);
        Task<List<ProductModel>> GetDevProductInfo(string deviceCode);
        Task<bool> UpOffRackProduct(ProductInfoModel model);
        Task<UserModel> GetUserInfo(string openId);
    }

    public class BoxApiRepository : IBoxApiRepository
    {
        /// <summary>
        /// This one context is shared by every method. SaveChangesAsync commits every pending
        /// change in it, not only the entity a method just added.
        /// </summary>
        private readonly InspectionDbContext _dbContext;

        public BoxApiRepository(InspectionDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// 微信用户对设备的权限：用户所属组织分配了设备（设备对应商品）所在的门店且用户启用时 status 为 "1"，type 为用户岗位
        /// </summary>
        public async Task<PrivModel> GetUserPriv(string openId, string deviceCode)
        {
            // Returns null when no user has this WeChat id. If several users share it,
            // FirstOrDefault with no ordering returns any one of them.
            var user = await _dbContext.GetDbSet<TSYS_User>().AsNoTracking().FirstOrDefaultAsync(u => u.C_WechatID == openId);
            if (user == null)
            {
                return null;
            }
            // Joins device to product to store-org. The device counts as allotted when any org row
            // for the product's store matches the user's org. A device with no product, or a
            // product whose store has no org rows, gives false because every join here is inner.
            var allotted = await (from d in _dbContext.GetDbSet<TDEV_Device>()
                                  join p in _dbContext.GetDbSet<TPRD_Product>() on d.C_ProductCode equals p.C_Code
                                  join so in _dbContext.GetDbSet<TPNT_StoreOrg>() on p.C_StoreCode equals so.C_StoreCode
                                  where d.C_Code == deviceCode && so.C_OrgCode == user.C_OrgCode
                                  select so).AnyAsync();
            // Example: allotted and C_Status "1" gives status "1", while allotted with C_Status
            // "0" gives "0". type is the user's post either way.
            return new PrivModel { openId = openId, type = user.C_Post, status = allotted && user.C_Status == "1" ? "1" : "0" };
        }

        public async Task<bool> AddDevData(TDEV_DevData devData)
        {
            _dbContext.Add(devData);
            // True when at least one row was written.
            return await _dbContext.SaveChangesAsync() > 0;
        }

        public async Task<bool> AddDevAlert(TDEV_DevAlert devAlert)
        {
            _dbContext.Add(devAlert);
            return await _dbContext.SaveChangesAsync() > 0;
        }

        public async Task<IEnumerable<TSYS_User>> GetAllUser()
        {
            return await _dbContext.GetDbSet<TSYS_User>().AsNoTracking().ToListAsync();
        }

        public async Task<TDEV_DevAlertConfig> GetDevAlertConfig(string configCode)
        {
            return await _dbContext.GetDbSet<TDEV_DevAlertConfig>().AsNoTracking().FirstOrDefaultAsync(c => c.C_Code == configCode);
        }

        public async Task<TDEV_Device> GetDeviceInfo(string machineCode)
        {
            return await _dbContext.GetDbSet<TDEV_Device>().AsNoTracking().FirstOrDefaultAsync(d => d.C_MachineCode == machineCode);
        }

        public async Task<List<TDEV_Device>> GetAllDeviceInfo()
        {
            // Sorted by device name.
            return await _dbContext.GetDbSet<TDEV_Device>().AsNoTracking().OrderBy(d => d.C_Name).ToListAsync();
        }

        /// <summary>
        /// 按 EPC（商品二维码）取商品
        /// </summary>
        public async Task<List<ProductModel>> GetProductInfo(List<epcModel> models)
        {
            // The QR codes become an IN list. Duplicate codes do no harm, and an empty list
            // matches no products.
            var qrCodes = models.Select(m => m.C_QRCode).ToList();
            // QR codes with no matching product are left out, so the result can be shorter than
            // the input.
            return await ToProductModels(_dbContext.GetDbSet<TPRD_Product>().Where(p => qrCodes.Contains(p.C_QRCode))).ToListAsync();
        }

        /// <summary>
        /// 设备（货柜）上的商品
        /// </summary>
        public async Task<List<ProductModel>> GetDevProductInfo(string deviceCode)
        {
            // Matches on the product's C_DeviceCode, which UpOffRackProduct sets. The result is
            // the products last moved onto this device, not the product the device row itself
            // points to.
            return await ToProductModels(_dbContext.GetDbSet<TPRD_Product>().Where(p => p.C_DeviceCode == deviceCode)).ToListAsync();
        }

        /// <summary>
        /// 商品上架/下架：记下设备与状态，并写商品日志（I_Type 为状态）
        /// </summary>
        public async Task<bool> UpOffRackProduct(ProductInfoModel model)
        {
            var qrCodes = model.goods.Select(g => g.C_QRCode).ToList();
            // Loaded with tracking so the field changes below are written by the final save.
            var products = await _dbContext.GetDbSet<TPRD_Product>().Where(p => qrCodes.Contains(p.C_QRCode)).ToListAsync();
            // If a QR code appears twice in goods, the product is updated twice, the last status
            // wins, and two log rows are added. If several products share one QR code, each is
            // updated and logged.
            foreach (var goods in model.goods)
            {
                foreach (var product in products.Where(p => p.C_QRCode == goods.C_QRCode))
                {
                    product.I_Status = goods.I_Status;
                    product.C_DeviceCode = model.C_DeviceCode;
                    product.C_LastUpdatedBy = model.C_CreateBy;
                    // Uses local server time, as the log row does.
                    product.D_LastUpdatedOn = DateTime.Now;
                    // One log row for each matched product in each goods entry. I_Type records the
                    // new status, and C_SpotCode is null when the product has no spot.
                    _dbContext.Add(new TPRD_Log
                    {
                        C_Code = Guid.NewGuid(),
                        C_ProductCode = product.C_Code,
                        I_Type = goods.I_Status,
                        C_StoreCode = product.C_StoreCode,
                        C_DeviceCode = model.C_DeviceCode,
                        C_SpotCode = product.C_SpotCode?.ToString(),
                        C_CreateBy = model.C_CreateBy,
                        D_CreateOn = DateTime.Now,
                    });
                }
            }
            // Returns false when no QR code matched and the context had nothing else pending.
            return await _dbContext.SaveChangesAsync() > 0;
        }

        public async Task<UserModel> GetUserInfo(string openId)
        {
            // Projects one user by WeChat id and returns null when none exists. No entity is
            // tracked.
            return await _dbContext.GetDbSet<TSYS_User>().AsNoTracking().Where(u => u.C_WechatID == openId).Select(u => new UserModel
            {
                C_UserID = u.C_UserID,
                C_LicenseCode = u.C_LicenseCode,
                C_Post = u.C_Post,
                C_UserName = u.C_UserName,
                C_WechatID = u.C_WechatID,
                C_ProgramID = u.C_ProgramID,
                C_Password = u.C_Password,
                C_Name = u.C_Name,
                I_Render = u.I_Render,
                C_IDNum = u.C_IDNum,
                C_OrgCode = u.C_OrgCode,
                C_ImagePath = u.C_ImagePath,
                D_Birthday = u.D_Birthday,
                C_Address = u.C_Address,
                I_Sort = u.I_Sort,
                C_Mobile = u.C_Mobile,
                C_Phone = u.C_Phone,
                C_Email = u.C_Email,
                C_Remark = u.C_Remark,
                C_Status = u.C_Status,
            }).FirstOrDefaultAsync();
        }

        /// <summary>
        /// 商品及其 SKU 与门店名称
        /// </summary>
        private IQueryable<ProductModel> ToProductModels(IQueryable<TPRD_Product> products)
        {
            // Returns an unexecuted query that callers finish with ToListAsync. Left joins keep
            // products with no SKU or store row, and their SKU and store fields are null. Rows are
            // ordered by I_Sort, then QR code. I_MinStock is cast to int? so a missing SKU row
            // gives null instead of a non-nullable value.
            return from p in products.AsNoTracking()
                   join s in _dbContext.GetDbSet<TPRD_ProdSKU>() on p.C_SKUCode equals s.C_SKUCode into sg
                   from s in sg.DefaultIfEmpty()
                   join st in _dbContext.GetDbSet<TPNT_Store>() on p.C_StoreCode equals st.C_Code into stg
                   from st in stg.DefaultIfEmpty()
                   orderby p.I_Sort, p.C_QRCode
                   select new ProductModel
                   {
                       C_QRCode = p.C_QRCode,
                       C_SKUCode = p.C_SKUCode,
                       C_StoreCode = p.C_StoreCode,
                       C_DeviceCode = p.C_DeviceCode,
                       D_ProdDate = p.D_ProdDate,
                       D_ValiDate = p.D_ValiDate,
                       C_ImageUrl = p.C_ImageUrl,
                       D_LastISP = p.D_LastISP,
                       I_IsAlarm = p.I_IsAlarm,
                       C_AlarmMsg = p.C_AlarmMsg,
                       I_Sort = p.I_Sort,
                       C_Remark = p.C_Remark,
                       I_Status = p.I_Status,
                       C_CreateBy = p.C_CreateBy,
                       D_CreateOn = p.D_CreateOn,
                       D_LastUpdatedOn = p.D_LastUpdatedOn,
                       C_Name = s.C_Name,
                       C_Spec = s.C_Spec,
                       C_Brand = s.C_Brand,
                       C_Vender = s.C_Vender,
                       C_ProdArea = s.C_ProdArea,
                       C_Unit = s.C_Unit,
                       C_ImagePath = s.C_ImagePath,
                       C_IconPath = s.C_IconPath,
                       I_MinStock = (int?)s.I_MinStock,
                       I_ValiDays = s.I_ValiDays,
                       I_AlarmDays = s.I_AlarmDays,
                       C_Status = s.C_Status,
                       TypeCode = s.C_TypeCode,
                       C_StoreName = st.C_Name,
                   };
        }
    }
}
