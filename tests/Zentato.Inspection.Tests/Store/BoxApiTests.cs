/*
 * Checks the box-facing API service. It covers storing device readings and alerts, pushing an
 * alert template message to a user's WeChat id, and looking devices up by machine code. It also
 * covers racking products on a box and resolving a WeChat user's privilege on a device through
 * their organisation's store. Seed, NewStore and Product come from the other store test classes
 * through static usings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.PRD;
using Zentato.Inspection.Service.PRD.Interface;
using static Zentato.Inspection.Tests.Store.ProductTests;
using static Zentato.Inspection.Tests.Store.StoreTests;

namespace Zentato.Inspection.Tests.Store
{
    [Collection(InspectionCollection.Name)]
    public class BoxApiTests
    {
        private readonly InspectionHost _host;

        public BoxApiTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// The user name and the WeChat id are both set to the given id. The post "店员" comes back
        /// as the privilege type.
        /// </summary>
        private static TSYS_User User(string wechatId, Guid? org = null) => new TSYS_User
        {
            C_UserID = Guid.NewGuid(), C_UserName = wechatId, C_WechatID = wechatId, C_OrgCode = org, C_Post = "店员", C_Status = "1", D_CreateOn = DateTime.Now,
        };

        /// <summary>
        /// A random code and machine code keep devices distinct. The product link is what ties a
        /// device to a store in the privilege test.
        /// </summary>
        private static TDEV_Device Device(Guid product) => new TDEV_Device
        {
            C_Code = Guid.NewGuid().ToString(), C_Name = "智能柜", C_MachineCode = "M" + Guid.NewGuid().ToString("N"), C_ProductCode = product, D_CreateOn = DateTime.Now,
        };

        [Fact]
        public async Task IngestDataAndPushAlertsToWeChatUsers()
        {
            using var s = _host.SignIn();
            var service = s.Get<IBoxApiService>();
            var (device, openId, config) = (Guid.NewGuid().ToString(), "o" + Guid.NewGuid().ToString("N"), "C" + Guid.NewGuid().ToString("N"));
            await Seed(s, User(openId), new TDEV_DevAlertConfig { C_Code = config, C_Name = "温度过高" });

            Assert.True(await service.AddDevData(device, "T", "21.5"));
            Assert.Equal("21.5", s.Get<InspectionDbContext>().TDEV_DevData.Single(d => d.C_DeviceCode == device).C_Value);

            // After storing the alert, the service is expected to have sent exactly one message to
            // the openId. The test reads it back from the configured WeChat base address and
            // expects the device code in keyword4 and the alert config's name in keyword5.
            Assert.True(await service.AddDevAlert(device, config, "80"));
            Assert.Equal("80", s.Get<InspectionDbContext>().TDEV_DevAlert.Single(d => d.C_DeviceCode == device).C_Value);
            using var http = new HttpClient { BaseAddress = new Uri(s.Get<IConfiguration>()["WeChat:BaseAddress"]) };
            var sent = JArray.Parse(await http.GetStringAsync("messages?touser=" + openId)).Single();
            Assert.Equal("WECHAT_TEMPLATE_ID", (string)sent["template_id"]);
            Assert.Equal(new[] { device, "温度过高" }, new[] { (string)sent["data"]["keyword4"]["value"], (string)sent["data"]["keyword5"]["value"] });
        }

        [Fact]
        public async Task DeviceInfo()
        {
            using var s = _host.SignIn();
            var service = s.Get<IBoxApiService>();
            var device = Device(Guid.NewGuid());
            await Seed(s, device);

            Assert.Equal(device.C_Code, (await service.GetDeviceInfo(device.C_MachineCode)).C_Code);
            // An unknown machine code gives null rather than an exception.
            Assert.Null(await service.GetDeviceInfo("M" + Guid.NewGuid()));
            Assert.Contains(await service.GetAllDeviceInfo(), d => d.C_Code == device.C_Code);
        }

        [Fact]
        public async Task ProductsOnBoxAndRacking()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn();
            var service = s.Get<IBoxApiService>();
            var store = await NewStore(s);
            var (sku, box) = ("S" + Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString());
            var (up, off) = (Product(store.C_Code, sku), Product(store.C_Code, sku));
            await Seed(s, new TPRD_ProdSKU { C_SKUCode = sku, C_Name = "口罩", C_Unit = "盒", I_MinStock = 3, C_Status = "1" }, up, off);

            // The statuses 1 and 2 sent per QR code are stored against the box. Each change writes
            // a log row carrying the box and the calling user, giving two rows here.
            Assert.True(await service.UpOffRackProduct(new ProductInfoModel
            {
                C_DeviceCode = box, C_CreateBy = user,
                goods = new List<Goods> { new Goods { C_QRCode = up.C_QRCode, I_Status = 1 }, new Goods { C_QRCode = off.C_QRCode, I_Status = 2 } },
            }));
            var onBox = await service.GetDevProductInfo(box);
            Assert.Equal(new[] { (up.C_QRCode, 1), (off.C_QRCode, 2) }.OrderBy(x => x.Item1), onBox.Select(p => (p.C_QRCode, p.I_Status)).OrderBy(x => x.Item1));
            // Each product on the box carries its SKU's name and unit and its store's name.
            Assert.All(onBox, p => Assert.Equal(("口罩", "盒", store.C_Name), (p.C_Name, p.C_Unit, p.C_StoreName)));
            Assert.Equal(2, s.Get<InspectionDbContext>().TPRD_Log.Count(l => l.C_DeviceCode == box && l.C_CreateBy == user));

            var found = (await service.GetProductInfo(new List<epcModel> { new epcModel { C_QRCode = up.C_QRCode } })).Single();
            // Looking a product up by QR code gives the box it was racked on and its SKU's minimum
            // stock, 3.
            Assert.Equal((box, 3), (found.C_DeviceCode, found.I_MinStock));
        }

        [Fact]
        public async Task UserPrivilegeAndInfoByWeChatId()
        {
            using var s = _host.SignIn();
            var service = s.Get<IBoxApiService>();
            var (org, openId) = (Guid.NewGuid(), "o" + Guid.NewGuid().ToString("N"));
            var (mine, foreign) = (await NewStore(s), await NewStore(s));
            var (p1, p2) = (Product(mine.C_Code, null), Product(foreign.C_Code, null));
            var (d1, d2) = (Device(p1.C_Code), Device(p2.C_Code));
            var user = User(openId, org);
            // The org is tied only to the first store. The device whose product is in that store
            // gives status "1", the other gives "0", and an unknown openId gives null.
            await Seed(s, user, p1, p2, d1, d2, new TPNT_StoreOrg { C_OrgCode = org, C_StoreCode = mine.C_Code, C_Type = "2", D_CreateOn = DateTime.Now });

            var priv = await service.GetUserPriv(openId, d1.C_Code);
            Assert.Equal((openId, "店员", "1"), (priv.openId, priv.type, priv.status));
            Assert.Equal("0", (await service.GetUserPriv(openId, d2.C_Code)).status);
            Assert.Null(await service.GetUserPriv("o" + Guid.NewGuid(), d1.C_Code));

            Assert.Equal((user.C_UserID, org), ((await service.GetUserInfo(openId)).C_UserID, (await service.GetUserInfo(openId)).C_OrgCode));
        }
    }
}
