/*
 * Product repository over the base class's Table. It builds view models that bring in each
 * product's spot, area, store, SKU and device, and it filters products by expiry. AlertProducts
 * and ValiDateProducts hold the status and date rules as unexecuted queries. The public methods
 * narrow those queries by store or code and pass them through ToViewModels before running them.
 * GetProductWithDataByAsync runs four queries (products, their devices, latest data, latest
 * alerts) and joins the results in memory. GetDeviceByAreaCode runs synchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITprdProductRepository : IRepositoryBase<TPRD_Product>
    {
        Task<TprdProductViewModel> GetProductByQRCodeAsync(string qRCode, string storeCode);
        Task<IEnumerable<AllProductWithDevViewModel>> GetProductWithDataByAsync(TprdProductWithDataSearchModel searchModel);
        IEnumerable<TprdDeviceByAreaViewModel> GetDeviceByAreaCode(TprdDeviceByAreaSearchModel searchModel);
        Task<IEnumerable<TprdProductViewModel>> GetAlertProductsByAsync(string storeCode);
        Task<IEnumerable<TprdProductViewModel>> GetValiDateProductsByAsync(string storeCode);
        Task<TprdProductViewModel> GetAlertProductByCodeAsync(Guid code);
        Task<TprdProductViewModel> GetValiDateProductByCodeAsync(Guid code);
    }

    public class TprdProductRepository : RepositoryBase<TPRD_Product>, ITprdProductRepository
    {
        public TprdProductRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<TprdProductViewModel> GetProductByQRCodeAsync(string qRCode, string storeCode)
        {
            // Returns null when no product matches. ToViewModels left-joins devices, so a product
            // with several devices gives several rows and only one of them comes back.
            return await ToViewModels(Table.Where(p => p.C_QRCode == qRCode && p.C_StoreCode == storeCode)).FirstOrDefaultAsync();
        }

        /// <summary>
        /// 门店（区域）的商品，带其设备每项数据与每项报警的最新值
        /// </summary>
        public async Task<IEnumerable<AllProductWithDevViewModel>> GetProductWithDataByAsync(TprdProductWithDataSearchModel searchModel)
        {
            // An empty store or area code removes that filter. Example: store "S1" with an empty
            // area returns all products of S1. SKU fields are null for products with no SKU row.
            var products = await (from p in Table.AsNoTracking()
                                  join s in DbContext.GetDbSet<TPRD_ProdSKU>() on p.C_SKUCode equals s.C_SKUCode into sg
                                  from s in sg.DefaultIfEmpty()
                                  where (string.IsNullOrEmpty(searchModel.C_StoreCode) || p.C_StoreCode == searchModel.C_StoreCode)
                                        && (string.IsNullOrEmpty(searchModel.C_AreaCode) || p.C_AreaCode == searchModel.C_AreaCode)
                                  orderby p.I_Sort, p.D_CreateOn
                                  select new AllProductWithDevViewModel
                                  {
                                      C_Code = p.C_Code,
                                      C_QRCode = p.C_QRCode,
                                      C_SKUCode = p.C_SKUCode,
                                      C_StoreCode = p.C_StoreCode,
                                      C_DeviceCode = p.C_DeviceCode,
                                      C_SpotCode = p.C_SpotCode,
                                      C_AreaCode = p.C_AreaCode,
                                      F_Map_X = p.F_Map_X,
                                      F_Map_Y = p.F_Map_Y,
                                      D_ProdDate = p.D_ProdDate,
                                      D_ValiDate = p.D_ValiDate,
                                      C_ImageUrl = p.C_ImageUrl,
                                      D_LastISP = p.D_LastISP,
                                      I_IsAlarm = p.I_IsAlarm,
                                      C_AlarmMsg = p.C_AlarmMsg,
                                      I_Sort = p.I_Sort,
                                      C_Remark = p.C_Remark,
                                      C_CreateBy = p.C_CreateBy,
                                      D_CreateOn = p.D_CreateOn,
                                      C_LastUpdatedBy = p.C_LastUpdatedBy,
                                      D_LastUpdatedOn = p.D_LastUpdatedOn,
                                      I_Status = p.I_Status,
                                      C_Name = s.C_Name,
                                      C_Spec = s.C_Spec,
                                      C_Brand = s.C_Brand,
                                      C_Vender = s.C_Vender,
                                      C_ProdArea = s.C_ProdArea,
                                  }).ToListAsync();

            var productCodes = products.Select(p => p.C_Code).ToList();
            // Devices point to products through C_ProductCode, so this collects every device
            // attached to any listed product.
            var devices = await DbContext.GetDbSet<TDEV_Device>().AsNoTracking().Where(d => productCodes.Contains(d.C_ProductCode)).ToListAsync();
            var deviceCodes = devices.Select(d => d.C_Code).ToList();
            // Used twice: as the source rows and again inside the correlated NOT EXISTS check.
            var dataRows = DbContext.GetDbSet<TDEV_DevData>();
            // Keeps a row only when no newer row exists for the same device and config, so the
            // result is the latest reading per pair. Example: rows at 10:00 and 10:05 for device D
            // and config T keep only 10:05. Two rows tied on the latest time both stay. Name is
            // null when the config row is missing.
            var data = await (from x in dataRows
                              where deviceCodes.Contains(x.C_DeviceCode)
                                    && !dataRows.Any(y => y.C_DeviceCode == x.C_DeviceCode && y.C_ConfigCode == x.C_ConfigCode && y.D_CreateOn > x.D_CreateOn)
                              join c in DbContext.GetDbSet<TDEV_DevDataConfig>() on x.C_ConfigCode equals c.C_Code into cg
                              from c in cg.DefaultIfEmpty()
                              select new { x.C_DeviceCode, Name = c.C_Name, x.C_Value, x.D_CreateOn }).ToListAsync();
            // Applies the same latest-per-device-and-config rule to alerts.
            var alertRows = DbContext.GetDbSet<TDEV_DevAlert>();
            var alerts = await (from x in alertRows
                                where deviceCodes.Contains(x.C_DeviceCode)
                                      && !alertRows.Any(y => y.C_DeviceCode == x.C_DeviceCode && y.C_ConfigCode == x.C_ConfigCode && y.D_CreateOn > x.D_CreateOn)
                                join c in DbContext.GetDbSet<TDEV_DevAlertConfig>() on x.C_ConfigCode equals c.C_Code into cg
                                from c in cg.DefaultIfEmpty()
                                select new { x.C_DeviceCode, Name = c.C_Name, x.C_Value, x.D_CreateOn }).ToListAsync();

            // For each product, each device's latest data entries come first, then its latest
            // alerts, flattened into DevDatas. Data entries leave the alert fields unset, and the
            // reverse holds for alerts. A product with no devices gets an empty list. Matching is
            // done by linear scans of the loaded lists.
            foreach (var product in products)
            {
                product.DevDatas = devices.Where(d => d.C_ProductCode == product.C_Code).SelectMany(d =>
                    data.Where(x => x.C_DeviceCode == d.C_Code).Select(x => new DevData
                    {
                        DevDataConfigName = x.Name,
                        DevDataValue = x.C_Value,
                        DevDataTime = x.D_CreateOn,
                        DevName = d.C_Name,
                        DevMachineCode = d.C_MachineCode,
                    }).Concat(alerts.Where(x => x.C_DeviceCode == d.C_Code).Select(x => new DevData
                    {
                        DevAlertConfigName = x.Name,
                        DevAlertValue = x.C_Value,
                        DevAlertTime = x.D_CreateOn,
                        DevName = d.C_Name,
                        DevMachineCode = d.C_MachineCode,
                    }))).ToList();
            }
            return products;
        }

        /// <summary>
        /// 门店（区域）商品的设备
        /// </summary>
        public IEnumerable<TprdDeviceByAreaViewModel> GetDeviceByAreaCode(TprdDeviceByAreaSearchModel searchModel)
        {
            // The inner join drops products that have no device. One row is returned per device,
            // sorted by device name, and ToList runs the query synchronously.
            return (from p in Table.AsNoTracking()
                    join d in DbContext.GetDbSet<TDEV_Device>() on p.C_Code equals d.C_ProductCode
                    where (string.IsNullOrEmpty(searchModel.C_StoreCode) || p.C_StoreCode == searchModel.C_StoreCode)
                          && (string.IsNullOrEmpty(searchModel.C_AreaCode) || p.C_AreaCode == searchModel.C_AreaCode)
                    orderby d.C_Name
                    select new TprdDeviceByAreaViewModel
                    {
                        I_Status = p.I_Status,
                        DeviceCode = d.C_Code,
                        DeviceName = d.C_Name,
                        DeviceMachineCode = d.C_MachineCode,
                        DeviceStatus = d.C_Status,
                    }).ToList();
        }

        /// <summary>
        /// 门店在用商品中将到期（到期前 SKU 报警天数内）的
        /// </summary>
        public async Task<IEnumerable<TprdProductViewModel>> GetAlertProductsByAsync(string storeCode)
        {
            // Soonest validity date first.
            return await ToViewModels(AlertProducts().Where(p => p.C_StoreCode == storeCode)).OrderBy(p => p.D_ValiDate).ToListAsync();
        }

        /// <summary>
        /// 门店在用商品中已到有效期的
        /// </summary>
        public async Task<IEnumerable<TprdProductViewModel>> GetValiDateProductsByAsync(string storeCode)
        {
            return await ToViewModels(ValiDateProducts().Where(p => p.C_StoreCode == storeCode)).OrderBy(p => p.D_ValiDate).ToListAsync();
        }

        public async Task<TprdProductViewModel> GetAlertProductByCodeAsync(Guid code)
        {
            // Null when the product does not exist or is outside the alert window.
            return await ToViewModels(AlertProducts().Where(p => p.C_Code == code)).FirstOrDefaultAsync();
        }

        public async Task<TprdProductViewModel> GetValiDateProductByCodeAsync(Guid code)
        {
            // Null when the product does not exist or has not yet reached its validity date.
            return await ToViewModels(ValiDateProducts().Where(p => p.C_Code == code)).FirstOrDefaultAsync();
        }

        /// <summary>
        /// The inner SKU join means products with no SKU row never appear. The window is after now
        /// and no later than now plus I_AlarmDays, and a null I_AlarmDays makes the window empty.
        /// Example: with I_AlarmDays 7, a validity date 3 days ahead is included, 8 days ahead is
        /// not, and one already past belongs to ValiDateProducts.
        /// </summary>
        private IQueryable<TPRD_Product> AlertProducts()
        {
            // Captured once so every comparison in the query uses the same instant.
            var now = DateTime.Now;
            return from p in Table
                   join s in DbContext.GetDbSet<TPRD_ProdSKU>() on p.C_SKUCode equals s.C_SKUCode
                   where (p.I_Status == 1 || p.I_Status == 2) && p.D_ValiDate > now && p.D_ValiDate <= now.AddDays(s.I_AlarmDays ?? 0)
                   select p;
        }

        private IQueryable<TPRD_Product> ValiDateProducts()
        {
            var now = DateTime.Now;
            // The date condition, no later than now, cannot overlap the alert window, which
            // requires a date after now. A product is therefore in at most one of the two sets.
            return Table.Where(p => (p.I_Status == 1 || p.I_Status == 2) && p.D_ValiDate <= now);
        }

        /// <summary>
        /// 商品及其点位、区域、门店、SKU 名称和设备
        /// </summary>
        private IQueryable<TprdProductViewModel> ToViewModels(IQueryable<TPRD_Product> products)
        {
            // Every join is a left join, so the product row always survives. The device join
            // repeats the product once per attached device. C_SpotCode is a Guid?, so the spot key
            // is cast to Guid? to let the keys compare. IsDevice is true only when a device row
            // matched.
            return from p in products.AsNoTracking()
                   join sp in DbContext.GetDbSet<TISP_Spot>() on p.C_SpotCode equals (Guid?)sp.C_Code into spg
                   from sp in spg.DefaultIfEmpty()
                   join a in DbContext.GetDbSet<TPNT_Area>() on p.C_AreaCode equals a.C_Code into ag
                   from a in ag.DefaultIfEmpty()
                   join st in DbContext.GetDbSet<TPNT_Store>() on p.C_StoreCode equals st.C_Code into stg
                   from st in stg.DefaultIfEmpty()
                   join s in DbContext.GetDbSet<TPRD_ProdSKU>() on p.C_SKUCode equals s.C_SKUCode into sg
                   from s in sg.DefaultIfEmpty()
                   join d in DbContext.GetDbSet<TDEV_Device>() on p.C_Code equals d.C_ProductCode into dg
                   from d in dg.DefaultIfEmpty()
                   select new TprdProductViewModel
                   {
                       C_Code = p.C_Code,
                       C_QRCode = p.C_QRCode,
                       C_SKUCode = p.C_SKUCode,
                       C_StoreCode = p.C_StoreCode,
                       C_DeviceCode = p.C_DeviceCode,
                       C_SpotCode = p.C_SpotCode,
                       C_AreaCode = p.C_AreaCode,
                       F_Map_X = p.F_Map_X,
                       F_Map_Y = p.F_Map_Y,
                       D_ProdDate = p.D_ProdDate,
                       D_ValiDate = p.D_ValiDate,
                       C_ImageUrl = p.C_ImageUrl,
                       D_LastISP = p.D_LastISP,
                       I_IsAlarm = p.I_IsAlarm,
                       C_AlarmMsg = p.C_AlarmMsg,
                       I_Sort = p.I_Sort,
                       C_Remark = p.C_Remark,
                       C_CreateBy = p.C_CreateBy,
                       D_CreateOn = p.D_CreateOn,
                       C_LastUpdatedBy = p.C_LastUpdatedBy,
                       D_LastUpdatedOn = p.D_LastUpdatedOn,
                       I_Status = p.I_Status,
                       SpotName = sp.C_Name,
                       AreaName = a.C_Name,
                       StoreName = st.C_Name,
                       DeviceName = d.C_Name,
                       SKUName = s.C_Name,
                       DeviceMachineCode = d.C_MachineCode,
                       DeviceRemark = d.C_Remark,
                       DeviceStatus = d.C_Status,
                       IsDevice = d.C_Code != null,
                   };
        }
    }
}
