/*
 * Covers the product, SKU, product type and product log services. It tests CRUD, refusal of a
 * duplicate QR code, and QR and area lookups that join store, area, SKU and device names. It also
 * tests the latest device readings and alerts and a per-store expiry dashboard. Product is
 * internal static so BoxApiTests can reuse it, and fresh codes keep other tests' rows out of each
 * filter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Service;
using static Zentato.Inspection.Tests.Store.StoreTests;

namespace Zentato.Inspection.Tests.Store
{
    [Collection(InspectionCollection.Name)]
    public class ProductTests
    {
        private readonly InspectionHost _host;

        public ProductTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Each product gets a random code and QR code. Status defaults to 1, and the validity date
        /// and alarm flag stay null unless given.
        /// </summary>
        internal static TPRD_Product Product(string store, string sku, int status = 1, DateTime? valiDate = null, int? isAlarm = null) => new TPRD_Product
        {
            C_Code = Guid.NewGuid(), C_QRCode = Guid.NewGuid().ToString("N"), C_StoreCode = store, C_SKUCode = sku,
            I_Status = status, D_ValiDate = valiDate, I_IsAlarm = isAlarm, D_CreateOn = DateTime.Now,
        };

        [Fact]
        public async Task ManageProducts()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITprdProductService>();
            var (qr, store) = (Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString());

            // Creation sets I_Status to 1 and C_CreateBy to the signed-in user; the view model
            // gives neither.
            await service.CreateOneAsync(new TprdProductViewModel { C_QRCode = qr, C_StoreCode = store, C_Remark = "新" });
            var search = new TprdProductSearchModel { C_StoreCode = store };
            var created = (await service.GetConditionAsync(search)).Single();
            Assert.Equal((1, qr, 1, user), (search.TotalCount, created.C_QRCode, created.I_Status, created.C_CreateBy));
            // A second product with the same QR code is refused with "二维码已被使用".
            var error = await Assert.ThrowsAsync<Exception>(() => service.CreateOneAsync(new TprdProductViewModel { C_QRCode = qr, C_StoreCode = store }));
            Assert.Equal("二维码已被使用", error.Message);

            await service.UpdateAsync(created.C_Code, new TprdProductUpdateModel { I_Status = 2, C_Remark = "改" });
            Assert.Equal((2, "改"), ((await service.GetByIdAsync(created.C_Code)).I_Status, (await service.GetByIdAsync(created.C_Code)).C_Remark));
            Assert.Contains(await service.GetAllAsync(), p => p.C_Code == created.C_Code);

            // Product deletion removes the row, as the null read shows. SKUs and types, by
            // contrast, only move to status "0".
            await service.DeleteAsync(created.C_Code);
            Assert.Null(await service.GetByIdAsync(created.C_Code));
        }

        [Fact]
        public async Task ProductLookups()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITprdProductService>();
            var store = await NewStore(s);
            var tag = Guid.NewGuid().ToString("N");
            var (area, sku, qr) = ("A" + tag, "S" + tag, "Q" + tag);
            await Seed(s, new TPNT_Area { C_Code = area, C_StoreCode = store.C_Code, C_Name = "一区" },
                new TPRD_ProdSKU { C_SKUCode = sku, C_Name = "灭火器", C_Spec = "4kg", C_Status = "1" },
                new TDEV_DevDataConfig { C_Code = "D" + tag, C_Name = "压力" }, new TDEV_DevAlertConfig { C_Code = "E" + tag, C_Name = "欠压" });

            // IsDevice with the device fields creates a device alongside the product. The lookups
            // below find that device by QR code and by area.
            await service.CreateOneAsync(new TprdProductViewModel
            {
                C_QRCode = qr, C_StoreCode = store.C_Code, C_AreaCode = area, C_SKUCode = sku,
                IsDevice = true, DeviceName = "压力表", DeviceMachineCode = "M" + tag, DeviceStatus = "1",
            });
            var product = await service.GetProductByQRCodeAsync(qr, store.C_Code);
            Assert.Equal((store.C_Name, "一区", "灭火器", "压力表", "M" + tag), (product.StoreName, product.AreaName, product.SKUName, product.DeviceName, product.DeviceMachineCode));
            // The QR lookup is scoped to the store, so another store code gives null.
            Assert.Null(await service.GetProductByQRCodeAsync(qr, Guid.NewGuid().ToString()));

            var device = (await service.GetDeviceByAreaCode(new TprdDeviceByAreaSearchModel { C_AreaCode = area })).Single();
            // The device status was sent as the string "1" and comes back as the integer 1.
            Assert.Equal(("压力表", 1), (device.DeviceName, device.I_Status));

            var now = DateTime.Now;
            // This seeds two readings of one config, five minutes apart, and one alert. Only the
            // newer reading, "1.2", is expected in the result.
            await Seed(s, new TDEV_DevData { C_DeviceCode = device.DeviceCode, C_ConfigCode = "D" + tag, C_Value = "1.0", D_CreateOn = now.AddMinutes(-5) },
                new TDEV_DevData { C_DeviceCode = device.DeviceCode, C_ConfigCode = "D" + tag, C_Value = "1.2", D_CreateOn = now },
                new TDEV_DevAlert { C_ID = Guid.NewGuid(), C_DeviceCode = device.DeviceCode, C_ConfigCode = "E" + tag, C_Value = "0.8", D_CreateOn = now });
            var withData = (await service.GetProductWithDataByAsync(new TprdProductWithDataSearchModel { C_StoreCode = store.C_Code })).Single();
            Assert.Equal("灭火器", withData.C_Name);
            // DevDatas mixes reading rows and alert rows; filtering on which config name is set
            // separates them.
            Assert.Equal(("压力", "1.2", "压力表"), withData.DevDatas.Where(d => d.DevDataConfigName != null).Select(d => (d.DevDataConfigName, d.DevDataValue, d.DevName)).Single());
            Assert.Equal(("欠压", "0.8"), withData.DevDatas.Where(d => d.DevAlertConfigName != null).Select(d => (d.DevAlertConfigName, d.DevAlertValue)).Single());
        }

        [Fact]
        public async Task ExpiryDashboardOfStore()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITprdProductService>();
            var (store, sku) = (Guid.NewGuid().ToString(), "S" + Guid.NewGuid().ToString("N"));
            var now = DateTime.Now;
            // The SKU has 10 alarm days. soon expires in 5 days, inside that window; expired ended
            // yesterday with status 2; later is 30 days out. The unnamed fourth product has status
            // 0 and also ended yesterday.
            var soon = Product(store, sku, 1, now.AddDays(5), 0);
            var expired = Product(store, sku, 2, now.AddDays(-1));
            var later = Product(store, sku, 1, now.AddDays(30));
            await Seed(s, new TPRD_ProdSKU { C_SKUCode = sku, C_Name = "药品", I_AlarmDays = 10, C_Status = "1" },
                soon, expired, later, Product(store, sku, 0, now.AddDays(-1), 0));

            // Three of the four products count, with the status-0 one left out. Only soon falls in
            // the 10-day alert window, giving 1.
            Assert.Equal((3, 1), (await service.GetDeviceCountByAsync(store), await service.GetAlertDeviceCountByAsync(store)));
            Assert.Equal(soon.C_Code, (await service.GetAlertProductsByAsync(store)).Single().C_Code);
            // Only expired is listed as past its date; the status-0 product with the same date is
            // not.
            Assert.Equal(expired.C_Code, (await service.GetValiDateProductsByAsync(store)).Single().C_Code);
            Assert.Equal("药品", (await service.GetAlertProductByCodeAsync(soon.C_Code)).SKUName);
            // The by-code lookups return null for a product outside the list in question. So they
            // test the window, not mere existence.
            Assert.Null(await service.GetAlertProductByCodeAsync(later.C_Code));
            Assert.NotNull(await service.GetValiDateProductByCodeAsync(expired.C_Code));
            Assert.Null(await service.GetValiDateProductByCodeAsync(soon.C_Code));
        }

        [Fact]
        public async Task ManageSkus()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITprdProdSKUService>();
            var name = "SKU" + Guid.NewGuid().ToString("N");

            // A new SKU starts with status "1", and C_Name and C_Brand together filter the search.
            await service.CreateOneAsync(new TprdProdSKUViewModel { C_Name = name, C_Brand = "甲" });
            var search = new TprdProdSKUSearchModel { C_Name = name, C_Brand = "甲" };
            var created = (await service.GetConditionAsync(search)).Single();
            Assert.Equal((1, "1"), (search.TotalCount, created.C_Status));

            await service.UpdateAsync(created.C_SKUCode, new TprdProdSKUUpdateModel { C_Name = name, C_Brand = "乙", C_Status = "1" });
            Assert.Equal("乙", (await service.GetByIdAsync(created.C_SKUCode)).C_Brand);
            Assert.Contains(await service.GetAllAsync(), x => x.C_SKUCode == created.C_SKUCode);

            // SKU deletion is soft: the row stays readable with status "0" but drops out of
            // GetAllAsync and out of the name search.
            await service.DeleteAsync(created.C_SKUCode);
            Assert.Equal("0", (await service.GetByIdAsync(created.C_SKUCode)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), x => x.C_SKUCode == created.C_SKUCode);
            Assert.Empty(await service.GetConditionAsync(new TprdProdSKUSearchModel { C_Name = name }));
        }

        [Fact]
        public async Task ManageProductTypes()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITprdTypeService>();
            var name = "类型" + Guid.NewGuid().ToString("N");

            await service.CreateOneAsync(new TprdTypeViewModel { C_Name = name, I_IfFPP = 1 });
            var search = new TprdTypeSearchModel { C_Name = name };
            var created = (await service.GetConditionAsync(search)).Single();
            Assert.Equal((1, 1), (search.TotalCount, created.I_IfFPP));

            await service.UpdateAsync(created.C_Code, new TprdTypeUpdateModel { C_Name = name, I_IfFPP = 0, C_Status = "1" });
            Assert.Equal(0, (await service.GetByIdAsync(created.C_Code)).I_IfFPP);
            Assert.Contains(await service.GetAllAsync(), x => x.C_Code == created.C_Code);

            // Types are soft-deleted too, and the same search run after deletion finds nothing.
            await service.DeleteAsync(created.C_Code);
            Assert.Equal("0", (await service.GetByIdAsync(created.C_Code)).C_Status);
            Assert.Empty(await service.GetConditionAsync(search));
        }

        [Fact]
        public async Task ManageProductLogs()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITprdLogService>();
            var store = Guid.NewGuid().ToString();

            await service.CreateOneAsync(new TprdLogViewModel { C_ProductCode = Guid.NewGuid(), C_StoreCode = store, I_Type = 1, C_AlarmMsg = "过期" });
            var search = new TprdLogSearchModel { C_StoreCode = store };
            var created = (await service.GetConditionAsync(search)).Single();
            Assert.Equal((1, "过期"), (search.TotalCount, created.C_AlarmMsg));

            await service.UpdateAsync(created.C_Code, new TprdLogUpdateModel { C_StoreCode = store, I_Type = 2, C_Remark = "已处理" });
            Assert.Equal("已处理", (await service.GetByIdAsync(created.C_Code)).C_Remark);
            Assert.Contains(await service.GetAllAsync(), x => x.C_Code == created.C_Code);

            // Logs, like products, are removed outright.
            await service.DeleteAsync(created.C_Code);
            Assert.Null(await service.GetByIdAsync(created.C_Code));
            Assert.Empty(await service.GetConditionAsync(search));
        }

        [Fact]
        public async Task MissingRowsAreRefused()
        {
            using var s = _host.SignIn();
            var id = Guid.NewGuid();
            // Checks both that the action throws exactly Exception and that its message matches.
            async Task Refused(string message, Func<Task> action) => Assert.Equal(message, (await Assert.ThrowsAsync<Exception>(action)).Message);

            // Deletes of stores, products, types and logs say "数据库中没有此数据", while updates and area
            // deletes say "没有此数据". Area and SKU ids are strings, so the Guid is passed as text.
            await Refused("数据库中没有此数据", () => s.Get<ITpntStoreService>().DeleteAsync(id));
            await Refused("没有此数据", () => s.Get<ITpntStoreService>().UpdateAsync(id, new TpntStoreUpdateModel()));
            await Refused("没有此数据", () => s.Get<ITpntAreaService>().DeleteAsync(id.ToString()));
            await Refused("没有此数据", () => s.Get<ITpntAreaService>().UpdateAsync(id.ToString(), new TpntAreaUpdateModel()));
            await Refused("数据库中没有此数据", () => s.Get<ITprdProductService>().DeleteAsync(id));
            await Refused("没有此数据", () => s.Get<ITprdProdSKUService>().UpdateAsync(id.ToString(), new TprdProdSKUUpdateModel()));
            await Refused("数据库中没有此数据", () => s.Get<ITprdTypeService>().DeleteAsync(id));
            await Refused("数据库中没有此数据", () => s.Get<ITprdLogService>().DeleteAsync(id));
            // Reading an unknown SKU gives null rather than an exception.
            Assert.Null(await s.Get<ITprdProdSKUService>().GetByIdAsync(id.ToString()));
        }
    }
}
