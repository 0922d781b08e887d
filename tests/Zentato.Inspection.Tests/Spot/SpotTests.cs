/*
 * Exercises the inspection-spot service against the shared host: CRUD with content links, creating
 * a spot for a device in one transaction, resolving spots, products and devices from a QR code,
 * listing spots with no device, and on-site configuration. Each test seeds rows in one signed-in
 * scope and calls the service from another, so the service reads committed data rather than
 * objects the test is tracking. Store codes are fresh Guids, so rows written by other tests in the
 * shared database never match this test's filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Tests.Spot
{
    /// <summary>
    /// xUnit hands the same InspectionHost fixture to every class in this collection and does not
    /// run those classes in parallel with each other.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class SpotTests
    {
        private readonly InspectionHost _host;

        public SpotTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Builds a dev-ops content with its own random C_ID and with alarm level and status both
        /// "1". Nothing is stored until the object is passed to SaveAsync.
        /// </summary>
        private static TMTN_DevOpsContent DevOps(string store, string name) => new TMTN_DevOpsContent
        {
            C_ID = Guid.NewGuid().ToString(), C_StoreCode = store, C_Name = name, C_AlarmLevel = "1", C_Status = "1", D_CreateOn = DateTime.Now,
        };

        /// <summary>
        /// Builds a content row with status "1" in the given store. Unlike DevOps, it does not set
        /// C_ID itself.
        /// </summary>
        private static TISP_Content Content(string store, string name) => new TISP_Content
        {
            C_StoreCode = store, C_Name = name, C_Status = "1", D_CreateOn = DateTime.Now,
        };

        /// <summary>
        /// Saves all the rows with one SaveChangesAsync call in a scope of their own, then disposes
        /// that scope. The rows are therefore committed before the test opens the scope it checks
        /// with. Any type the context maps can be passed.
        /// </summary>
        private async Task SaveAsync(params object[] rows)
        {
            using var s = _host.SignIn();
            var db = s.Get<InspectionDbContext>();
            db.AddRange(rows);
            await db.SaveChangesAsync();
        }

        [Fact]
        public async Task ManageSpots()
        {
            var store = Guid.NewGuid().ToString();
            // The foreign content belongs to another store. Linking it below shows that loading a
            // spot keeps only contents from the spot's own store.
            TISP_Content c1 = Content(store, "门窗"), c2 = Content(store, "照明"), foreign = Content(Guid.NewGuid().ToString(), "外店");
            TMTN_DevOpsContent d1 = DevOps(store, "清灰"), d2 = DevOps(store, "换油");
            await SaveAsync(c1, c2, foreign, d1, d2);
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITispSpotService>();

            await service.CreateOneAsync(new TispSpotViewModel { C_StoreCode = store, C_Number = "A1", C_Name = "大厅", C_Status = "1" });
            // This view model carries no C_Status, yet the spot is found below with status "1", so
            // creation fills the status in.
            await service.CreateOneAsync(new TispSpotCreateViewModel
            {
                C_StoreCode = store, C_Number = "A2", C_Name = "仓库", C_Position = "二楼", C_AreaCode = "north",
                contentIdList = new() { c1.C_ID, foreign.C_ID }, devOpsContentIdList = new() { d1.C_ID },
            });
            // The same number and name in another store is accepted, and the store-filtered search
            // below does not return it.
            await service.CreateOneAsync(new TispSpotViewModel { C_StoreCode = Guid.NewGuid().ToString(), C_Number = "A2", C_Name = "仓库", C_Status = "1" });

            var search = new TispSpotSearchModel { C_StoreCode = store };
            // The search model doubles as output: after the call its TotalCount holds the match
            // count, here 2. The other store's spot is excluded.
            Assert.Equal(new[] { "仓库", "大厅" }, (await service.GetSpotsConditionAsync(search)).Select(x => x.C_Name));
            Assert.Equal(2, search.TotalCount);
            // "仓" is only part of the stored name yet it matches. Together with the other filters
            // it narrows the result to exactly one spot.
            var depot = (await service.GetSpotsConditionAsync(new TispSpotSearchModel { C_StoreCode = store, C_Name = "仓", C_Number = "A2", C_Position = "二楼", C_AreaCode = "north", C_Status = "1" })).Single();
            Assert.Equal(("1", user), (depot.C_Status, depot.C_CreateBy));
            Assert.Contains(await service.GetAllAsync(), x => x.C_Code == depot.C_Code);

            // contents of the spot's own store only
            var loaded = await service.GetByIdAsync(depot.C_Code);
            Assert.Equal(("门窗", "清灰"), (loaded.ContentList.Single().C_Name, loaded.DevOpsContentList.Single().C_Name));

            // The update replaces both link sets: c1 gives way to c2, and the dev-ops links become
            // d2 and d1.
            await service.UpdateAsync(depot.C_Code, new TispSpotUpdateViewModel
            {
                C_StoreCode = store, C_Number = "A2", C_Name = "新仓库", C_Status = "1", contentIdList = new() { c2.C_ID }, devOpsContentIdList = new() { d2.C_ID, d1.C_ID },
            });
            loaded = await service.GetByIdAsync(depot.C_Code);
            Assert.Equal(("新仓库", user), (loaded.C_Name, loaded.C_LastUpdatedBy));
            Assert.Equal("照明", loaded.ContentList.Single().C_Name);
            Assert.Equal(new[] { "换油", "清灰" }, loaded.DevOpsContentList.Select(x => x.C_Name).OrderBy(x => x));
            // a null list keeps the links, an empty one clears them
            await service.UpdateAsync(depot.C_Code, new TispSpotUpdateViewModel { C_StoreCode = store, C_Name = "新仓库", C_Status = "1", devOpsContentIdList = new() });
            loaded = await service.GetByIdAsync(depot.C_Code);
            Assert.Equal((1, 0), (loaded.ContentList.Count(), loaded.DevOpsContentList.Count()));

            // Deletion is soft: the spot still loads afterwards with status "0", and the
            // status-"1" search then finds only the other spot.
            await service.DeleteAsync(depot.C_Code);
            Assert.Equal("0", (await service.GetByIdAsync(depot.C_Code)).C_Status);
            Assert.Equal("大厅", (await service.GetSpotsConditionAsync(new TispSpotSearchModel { C_StoreCode = store, C_Status = "1" })).Single().C_Name);

            // An unknown id gives null on read but throws on delete and on update, each with its
            // own message. ThrowsAsync<Exception> passes only for that exact type, not for a
            // subclass.
            Assert.Null(await service.GetByIdAsync(Guid.NewGuid()));
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
            Assert.Equal("没有此点", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Guid.NewGuid(), new TispSpotUpdateViewModel()))).Message);
        }

        [Fact]
        public async Task CreateMaintenanceSpotForDeviceInOneTransaction()
        {
            var store = Guid.NewGuid().ToString();
            var device = Guid.NewGuid().ToString();
            // These seeded rows share their store and name with items in the request below. They
            // show that such items are reused rather than inserted again.
            TISP_Content existing = Content(store, "外观");
            TMTN_DevOpsContent existingOps = DevOps(store, "润滑");
            await SaveAsync(existing, existingOps);
            using var s = _host.SignIn();
            var service = s.Get<ITispSpotService>();

            // The first content item has no C_ID, so it can only be matched to the seeded row by
            // store and name. The first dev-ops item matches by its C_ID, and the second is new.
            // The spot is also bound to the device code.
            await service.CreateOneByDevAsync(new TispSpotByDevCreateViewModel
            {
                C_StoreCode = store, C_Number = "M1", C_Name = "空压机点", C_DevStoreCode = device,
                contentList = new() { new TispContentViewModel { C_StoreCode = store, C_Name = "外观" }, new TispContentViewModel { C_StoreCode = store, C_Name = "噪音", I_Sort = 2 } },
                devOpsContentList = new()
                {
                    new TmtnDevOpsContentViewModel { C_ID = existingOps.C_ID, C_StoreCode = store, C_Name = "润滑", C_AlarmLevel = "1" },
                    new TmtnDevOpsContentViewModel { C_ID = Guid.NewGuid().ToString(), C_StoreCode = store, C_Name = "紧固", C_AlarmLevel = "1" },
                },
            });

            var spot = (await service.GetSpotsConditionAsync(new TispSpotSearchModel { C_StoreCode = store })).Single();
            var loaded = await service.GetByIdAsync(spot.C_Code);
            Assert.Equal("噪音,外观", string.Join(",", loaded.ContentList.Select(x => x.C_Name).OrderBy(x => x)));
            Assert.Contains(loaded.ContentList, x => x.C_ID == existing.C_ID);
            Assert.Equal("润滑,紧固", string.Join(",", loaded.DevOpsContentList.Select(x => x.C_Name).OrderBy(x => x)));
            var db = s.Get<InspectionDbContext>();
            // Exactly two contents in the store means "外观" reused the seeded row instead of adding
            // a third.
            Assert.Equal(2, await db.TISP_Content.CountAsync(c => c.C_StoreCode == store));
            // The device link stores the spot code as a string, so the Guid is converted for the
            // lookup.
            Assert.Equal(device, (await db.TDEV_DevSpot.SingleAsync(d => d.C_SpotCode == spot.C_Code.ToString())).C_DevStoreCode);

            // a dev-ops content without its code fails: nothing of the spot stays
            var other = Guid.NewGuid().ToString();
            // Fresh scopes for the failing call and for the checks keep one scope's tracked
            // entities from hiding what the database holds.
            using var s2 = _host.SignIn();
            // The dev-ops item has no C_ID, and the create throws "创建失败". The checks that follow
            // expect no spot, no content in that store and no new device link, so the whole create
            // is undone.
            var error = await Assert.ThrowsAsync<Exception>(() => s2.Get<ITispSpotService>().CreateOneByDevAsync(new TispSpotByDevCreateViewModel
            {
                C_StoreCode = other, C_Name = "坏点", C_DevStoreCode = device,
                contentList = new() { new TispContentViewModel { C_StoreCode = other, C_Name = "外观" } },
                devOpsContentList = new() { new TmtnDevOpsContentViewModel { C_StoreCode = other, C_Name = "无码", C_AlarmLevel = "1" } },
            }));
            Assert.Equal("创建失败", error.Message);
            using var s3 = _host.SignIn();
            Assert.Empty(await s3.Get<ITispSpotService>().GetSpotsConditionAsync(new TispSpotSearchModel { C_StoreCode = other }));
            Assert.Equal(0, await s3.Get<InspectionDbContext>().TISP_Content.CountAsync(c => c.C_StoreCode == other));
            Assert.Equal(1, await s3.Get<InspectionDbContext>().TDEV_DevSpot.CountAsync(d => d.C_DevStoreCode == device));
        }

        [Fact]
        public async Task ResolveQRCodes()
        {
            var store = Guid.NewGuid().ToString();
            var qr = "QR" + Guid.NewGuid().ToString("N");
            // The spot's C_Code is used to wire the record and the link rows before anything is
            // saved.
            var spot = new TISP_Spot { C_StoreCode = store, C_Name = "配电室", C_QRCode = qr, C_Status = "1", D_CreateOn = DateTime.Now };
            TISP_Content ok = Content(store, "温度"), alarmed = Content(store, "漏水"), foreign = Content(Guid.NewGuid().ToString(), "外店");
            var ops = DevOps(store, "除尘");
            // The record item with status "0" against the alarmed content marks an unresolved
            // alarm. The QR lookup below therefore leaves that content out.
            var record = new TISP_Record { C_SpotCode = spot.C_Code, C_Status = "1", D_CreateOn = DateTime.Now };
            var device = new TDEV_DevStore { C_ID = Guid.NewGuid().ToString(), C_StoreCode = store, C_DevTempCode = "T1", C_Name = "配电柜", C_NumberCode = "PD-1", C_Status = "1", D_CreateOn = DateTime.Now };
            // One product hangs off the spot by C_SpotCode. The other carries its own QR code,
            // which is the spot's code plus "P".
            await SaveAsync(spot, ok, alarmed, foreign, ops, record, device,
                new TISP_SpotContent { C_SpotCode = spot.C_Code, C_ContentCode = ok.C_ID, D_CreateOn = DateTime.Now },
                new TISP_SpotContent { C_SpotCode = spot.C_Code, C_ContentCode = alarmed.C_ID, D_CreateOn = DateTime.Now },
                new TISP_SpotContent { C_SpotCode = spot.C_Code, C_ContentCode = foreign.C_ID, D_CreateOn = DateTime.Now },
                new TMTN_SpotDevOpsContent { C_ID = Guid.NewGuid().ToString(), C_SpotCode = spot.C_Code.ToString(), C_DevOpsContentCode = ops.C_ID, C_Status = "1", D_CreateOn = DateTime.Now },
                new TISP_RecordItem { C_RecordCode = record.C_ID, C_ContentCode = alarmed.C_ID, C_Status = "0", D_CreateOn = DateTime.Now },
                new TDEV_DevSpot { C_ID = Guid.NewGuid().ToString(), C_SpotCode = spot.C_Code.ToString(), C_DevStoreCode = device.C_ID, D_CreateOn = DateTime.Now },
                new TPRD_Product { C_Code = Guid.NewGuid(), C_StoreCode = store, C_SpotCode = spot.C_Code, C_Remark = "点上的", D_CreateOn = DateTime.Now, I_Status = 1 },
                new TPRD_Product { C_Code = Guid.NewGuid(), C_StoreCode = store, C_QRCode = qr + "P", C_Remark = "码上的", D_CreateOn = DateTime.Now, I_Status = 1 });
            using var s = _host.SignIn();
            var service = s.Get<ITispSpotService>();

            // contents with an unresolved alarm are left out
            var found = await service.GetSpotByQRCodeAsync(qr, store);
            // Only "温度" survives: "漏水" has the open alarm, and the foreign content belongs to
            // another store.
            Assert.Equal((spot.C_Code, "温度", "除尘"), (found.C_Code, found.ContentList.Single().C_Name, found.DevOpsContentList.Single().C_Name));
            Assert.Null(await service.GetSpotByQRCodeAsync(qr, Guid.NewGuid().ToString()));

            Assert.Equal("点上的", (await service.GetSpotProductByQRCodeTAsync(qr, store)).ProductList.Single().C_Remark);
            // A code naming a product rather than a spot still yields a result, with an empty spot
            // code and that product alone in the list.
            var byProduct = await service.GetSpotProductByQRCodeTAsync(qr + "P", store);
            Assert.Equal((Guid.Empty, "码上的"), (byProduct.C_Code, byProduct.ProductList.Single().C_Remark));

            // The device is reached through the spot's TDEV_DevSpot link, and its name and number
            // code are copied onto the result.
            var dev = await service.GetDevStoreByQRCodeAsync(qr, store);
            Assert.Equal((spot.C_Code, device.C_ID, "配电柜", "PD-1"), (dev.C_Code, dev.C_DevStoreCode, dev.C_DevStoreName, dev.C_DevNumberCode));
            Assert.Null(await service.GetDevStoreByQRCodeAsync(qr + "X", store));
        }

        [Fact]
        public async Task ListSpotsWithoutDevice()
        {
            var store = Guid.NewGuid().ToString();
            TISP_Spot bound = new() { C_StoreCode = store, C_Name = "有设备", C_Status = "1", D_CreateOn = DateTime.Now },
                free = new() { C_StoreCode = store, C_Name = "无设备", C_Status = "1", D_CreateOn = DateTime.Now };
            // The link's device code "d" is arbitrary; the link's existence alone removes "有设备"
            // from the list.
            await SaveAsync(bound, free, new TDEV_DevSpot { C_ID = Guid.NewGuid().ToString(), C_SpotCode = bound.C_Code.ToString(), C_DevStoreCode = "d", D_CreateOn = DateTime.Now });
            using var s = _host.SignIn();

            var search = new TispSpotSearchModel { C_StoreCode = store };
            Assert.Equal(free.C_Code, (await s.Get<ITispSpotService>().GetSpotsConditionNoDevSpotRepeatAsync(search)).Single().C_Code);
            // TotalCount 1 shows the count is taken after linked spots are excluded.
            Assert.Equal(1, search.TotalCount);
        }

        [Fact]
        public async Task ConfigureSpotOnSite()
        {
            var store = Guid.NewGuid().ToString();
            var qr = "QR" + Guid.NewGuid().ToString("N");
            TISP_Spot a = new() { C_StoreCode = store, C_Name = "甲", C_GPS = "1,1", C_Status = "1", D_CreateOn = DateTime.Now },
                b = new() { C_StoreCode = store, C_Name = "乙", C_Status = "1", D_CreateOn = DateTime.Now },
                elsewhere = new() { C_StoreCode = Guid.NewGuid().ToString(), C_Name = "丙", C_Status = "1", D_CreateOn = DateTime.Now };
            await SaveAsync(a, b, elsewhere);
            using var s = _host.SignIn();
            var service = s.Get<ITispSpotService>();

            // Without IsUpdateGPS, the GPS value in the request is ignored and "1,1" remains. The
            // QR code, offset and image are still written.
            await service.UpdateConfigureSpotAsync(a.C_Code, new TispSpotConfigureUpdateViewModel { C_QRCode = qr, C_GPS = "2,2", I_Offset = 5, C_ImageUrl = "a.png" });
            var got = await service.GetByIdAsync(a.C_Code);
            Assert.Equal((qr, "1,1", 5, "a.png"), (got.C_QRCode, got.C_GPS, got.I_Offset, got.C_ImageUrl));
            // its own code again, now with GPS
            await service.UpdateConfigureSpotAsync(a.C_Code, new TispSpotConfigureUpdateViewModel { C_QRCode = qr, C_GPS = "2,2", IsUpdateGPS = true });
            got = await service.GetByIdAsync(a.C_Code);
            Assert.Equal(("2,2", "a.png"), (got.C_GPS, got.C_ImageUrl));

            // A second spot in the same store may not take a code already held, but a spot in
            // another store may, so the check is per store.
            var error = await Assert.ThrowsAsync<Exception>(() => service.UpdateConfigureSpotAsync(b.C_Code, new TispSpotConfigureUpdateViewModel { C_QRCode = qr }));
            Assert.Equal("此二维码已经分配给了巡检点", error.Message);
            await service.UpdateConfigureSpotAsync(elsewhere.C_Code, new TispSpotConfigureUpdateViewModel { C_QRCode = qr });
            Assert.Equal(qr, (await service.GetByIdAsync(elsewhere.C_Code)).C_QRCode);
            // a spot's code can be cleared
            await service.UpdateConfigureSpotAsync(b.C_Code, new TispSpotConfigureUpdateViewModel { C_QRCode = "" });
            Assert.Equal("", (await service.GetByIdAsync(b.C_Code)).C_QRCode);
            Assert.Equal("没有此巡检点", (await Assert.ThrowsAsync<Exception>(() => service.UpdateConfigureSpotAsync(Guid.NewGuid(), new TispSpotConfigureUpdateViewModel()))).Message);

            // UpdateSpotImageAsync is called through the concrete TispSpotService, so this cast
            // throws if the container resolves the interface to another type.
            var spots = (TispSpotService)service;
            await spots.UpdateSpotImageAsync(b.C_Code, "b.png");
            Assert.Equal("b.png", (await service.GetByIdAsync(b.C_Code)).C_ImageUrl);
            Assert.Equal("没有此巡检点", (await Assert.ThrowsAsync<Exception>(() => spots.UpdateSpotImageAsync(Guid.NewGuid(), "x.png"))).Message);
        }
    }
}
