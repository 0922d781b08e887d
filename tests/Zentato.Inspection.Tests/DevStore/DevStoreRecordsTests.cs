/*
 * Tests the device-store side services through the shared InspectionHost fixture. Each test signs
 * in and seeds the rows a service reads, such as stores, spots, templates, organisations and
 * users, straight into InspectionDbContext. It then drives the service through create, search,
 * update and delete. Recurring checks: search models get TotalCount written back, creators and
 * last updaters come from the signed-in user, and unknown ids raise exceptions. Documents and
 * handhelds keep deleted rows with status "0", while deleted logs and device-spot links can no
 * longer be read by id. Tests that read back rows a service changed clear the change tracker
 * first, so FindAsync hits the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Service;
using Zentato.Inspection.Service.DEV.Interface;

namespace Zentato.Inspection.Tests.DevStore
{
    /// <summary>
    /// What hangs on a device store: documents, status logs, migrations, spots, the operation ledger and its configs; boxes and handhelds.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class DevStoreRecordsTests
    {
        private readonly InspectionHost _host;

        public DevStoreRecordsTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageDocumentsAndListDeviceFiles()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITdevDevStoreDocService>();
            var db = s.Get<InspectionDbContext>();
            // The device store and two template archives share a template code. The archive with
            // status "0" is there to show that GetDevFile skips it.
            var devTemp = Guid.NewGuid().ToString();
            var devStore = new TDEV_DevStore { C_ID = Guid.NewGuid().ToString(), C_Name = "设施", C_DevTempCode = devTemp, C_StoreCode = "S" };
            db.AddRange(devStore,
                new TDEV_DeviceTempArchives { C_ID = Guid.NewGuid().ToString(), C_Name = "模板档案", C_DevTempCode = devTemp, C_Type = '1', C_Url = "t.pdf" },
                new TDEV_DeviceTempArchives { C_ID = Guid.NewGuid().ToString(), C_Name = "作废档案", C_DevTempCode = devTemp, C_Type = '1', C_Url = "x.pdf", C_Status = "0" });
            await db.SaveChangesAsync();

            // Created B first and A second, yet the search is expected to list A first. Each new
            // document gets status "1" and the signed-in user as creator.
            await service.CreateOneAsync(new TdevDevStoreDocViewModel { C_Name = "B说明书", C_DevStoreCode = devStore.C_ID, C_Url = "b.pdf", C_Type = "1" });
            await service.CreateOneAsync(new TdevDevStoreDocViewModel { C_Name = "A图纸", C_DevStoreCode = devStore.C_ID, C_Url = "a.pdf", C_Type = "2" });
            var search = new TdevDevStoreDocSearchModel { C_DevStoreCode = devStore.C_ID };
            var docs = (await service.GetConditionAsync(search)).ToList();
            Assert.Equal(new[] { "A图纸", "B说明书" }, docs.Select(d => d.C_Name));
            Assert.Equal((2, "1", user), (search.TotalCount, docs[0].C_Status, docs[0].C_CreateBy));

            var doc = docs[1];
            doc.C_Remark = "第二版";
            // The fetched view model is edited and sent back whole, and the service records the
            // signed-in user as last updater.
            await service.UpdateAsync(doc.C_ID, doc);
            var updated = await service.GetByIdAsync(doc.C_ID);
            Assert.Equal(("第二版", user), (updated.C_Remark, updated.C_LastUpdatedBy));

            // GetDevFile merges the device's own documents with its template's active archives,
            // with the template entry last.
            Assert.Equal(new[] { "A图纸", "B说明书", "模板档案" }, (await service.GetDevFile(search)).Select(d => d.C_Name));

            // Delete keeps the row with status "0". It leaves the default search and the file
            // list, but a search asking for status "0" still finds it.
            await service.DeleteAsync(docs[0].C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(docs[0].C_ID)).C_Status);
            Assert.Equal(new[] { "B说明书" }, (await service.GetConditionAsync(search)).Select(d => d.C_Name));
            Assert.Equal(new[] { "B说明书", "模板档案" }, (await service.GetDevFile(search)).Select(d => d.C_Name));
            Assert.Single(await service.GetConditionAsync(new TdevDevStoreDocSearchModel { C_DevStoreCode = devStore.C_ID, C_Status = "0" }));

            // Unknown ids are refused by both delete and update.
            await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync("none"));
            await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync("none", doc));
        }

        [Fact]
        public async Task ManageStatusLogs()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITdevDevStoreLogService>();
            var device = Guid.NewGuid().ToString();
            // Three logs are created in sequence for one fresh device code.
            foreach (var msg in new[] { "启动", "停止", "运行" })
                await service.CreateOneAsync(new TdevDevStoreLogViewModel { C_DeviceCode = device, C_Type = "1", C_LogMsg = msg });

            var search = new TdevDevStoreLogSearchModel { C_DeviceCode = device };
            var logs = (await service.GetConditionAsync(search)).ToList();
            Assert.Equal(3, search.TotalCount);
            // Listed newest first, the reverse of creation order.
            Assert.Equal(new[] { "运行", "停止", "启动" }, logs.Select(l => l.C_LogMsg));
            Assert.Contains(await service.GetAllAsync(), l => l.C_ID == logs[0].C_ID);

            await service.UpdateAsync(logs[0].C_ID, new TdevDevStoreLogUpdateModel { C_DeviceCode = device, C_Type = "2", C_LogMsg = "运行中" });
            Assert.Equal(("2", "运行中"), ((await service.GetByIdAsync(Guid.Parse(logs[0].C_ID))).C_Type, (await service.GetByIdAsync(Guid.Parse(logs[0].C_ID))).C_LogMsg));

            // One delete runs through each overload. Afterwards the deleted log can no longer be
            // read by id, unlike the status "0" rows kept elsewhere.
            await service.DeleteAsync(Guid.Parse(logs[0].C_ID));
            await service.DeleteAsync(logs[1].C_ID);
            Assert.Equal(new[] { "启动" }, (await service.GetConditionAsync(search)).Select(l => l.C_LogMsg));
            Assert.Null(await service.GetByIdAsync(Guid.Parse(logs[0].C_ID)));

            // An unknown Guid and an unknown string id give different messages.
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync("none"))).Message);
        }

        [Fact]
        public async Task MoveADevStoreToAnotherStore()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITdevDevStoreMigrateService>();
            var db = s.Get<InspectionDbContext>();
            // Source and target stores and a user row are seeded so the migration search can show
            // both store names and the mover's name.
            var from = new TPNT_Store { C_ID = Guid.NewGuid(), C_Name = "老店", C_Status = "1" };
            var to = new TPNT_Store { C_ID = Guid.NewGuid(), C_Name = "新店", C_Status = "1" };
            var devStore = new TDEV_DevStore { C_ID = Guid.NewGuid().ToString(), C_Name = "设施", C_DevTempCode = "T", C_StoreCode = from.C_ID.ToString(), C_NumberCode = "N-1" };
            db.AddRange(from, to, devStore, new TSYS_User { C_UserID = user, C_UserName = "u" + user.ToString("N"), C_Name = "搬运工" });
            await db.SaveChangesAsync();

            // Creating the migration also moves the device store: its C_StoreCode becomes the
            // target store's id.
            await service.CreateOneAsync(new TdevDevStoreMigrateViewModel { C_Name = "搬迁", C_DevStoreCode = devStore.C_ID, C_LastStoreCode = from.C_ID.ToString(), C_CurrentStoreCode = to.C_ID.ToString() });

            // Cleared so FindAsync reloads the device store from the database instead of returning
            // the tracked instance that still holds the old store code.
            db.ChangeTracker.Clear();
            Assert.Equal(to.C_ID.ToString(), (await db.TDEV_DevStore.FindAsync(devStore.C_ID)).C_StoreCode);
            var search = new TdevDevStoreMigrateSearchModel { C_DevStoreCode = devStore.C_ID };
            var moved = (await service.GetConditionAsync(search)).Single();
            Assert.Equal(("N-1", "老店", "新店", "搬运工", 1), (moved.C_NumberCode, moved.C_LastStoreName, moved.C_CurrentStoreName, moved.C_UserName, search.TotalCount));
            Assert.Equal("搬迁", (await service.GetByIdAsync(moved.C_ID)).C_Name);

            // A migration for a device id with no device store row is refused with a fixed
            // message.
            var error = await Assert.ThrowsAsync<Exception>(() => service.CreateOneAsync(new TdevDevStoreMigrateViewModel { C_Name = "x", C_DevStoreCode = "none", C_LastStoreCode = "a", C_CurrentStoreCode = "b" }));
            Assert.Equal("创建失败，没有找到要移机的设备", error.Message);
            await service.DeleteAsync(moved.C_ID);
            Assert.Empty(await service.GetConditionAsync(search));
        }

        [Fact]
        public async Task ManageDevSpotLinks()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITdevDevSpotService>();
            var db = s.Get<InspectionDbContext>();
            // Seeds three active spots of one store. The device code is a fresh Guid string with
            // no device row, and the link service accepts it.
            var spots = Enumerable.Range(1, 3).Select(i => new TISP_Spot { C_Code = Guid.NewGuid(), C_Name = "点位" + i, C_StoreCode = "S", C_Status = "1" }).ToList();
            db.AddRange(spots);
            await db.SaveChangesAsync();
            var device = Guid.NewGuid().ToString();

            await service.CreateOneAsync(new TdevDevSpotViewModel { C_DevStoreCode = device, C_SpotCode = spots[0].C_Code.ToString(), C_Remark = "r" });
            var search = new TdevDevSpotSearchModel { C_DevStoreCode = device };
            var link = (await service.GetConditionAsync(search)).Single();
            // The link search shows the spot's name and the signed-in user as creator.
            Assert.Equal(("点位1", user), (link.C_SpotName, link.C_CreateBy));
            Assert.Contains(await service.GetAllAsync(), l => l.C_ID == link.C_ID);

            await service.UpdateAsync(link.C_ID, new TdevDevSpotUpdateModel { C_DevStoreCode = device, C_SpotCode = spots[1].C_Code.ToString(), C_Remark = "改" });
            Assert.Equal((spots[1].C_Code.ToString(), "改"), ((await service.GetByIdAsync(Guid.Parse(link.C_ID))).C_SpotCode, (await service.GetByIdAsync(Guid.Parse(link.C_ID))).C_Remark));

            // Deleting through the Guid overload removes the link, so GetByIdAsync returns null.
            await service.DeleteAsync(Guid.Parse(link.C_ID));
            Assert.Null(await service.GetByIdAsync(Guid.Parse(link.C_ID)));

            // replacing the spots of a device
            await service.UpdateDevSpotAsync(new TdevDevSpotsUpdateModel { C_DevStoreCode = device, SpotCodeList = spots.Take(2).Select(x => x.C_Code.ToString()).ToList() });
            await service.UpdateDevSpotAsync(new TdevDevSpotsUpdateModel { C_DevStoreCode = device, SpotCodeList = spots.Skip(1).Select(x => x.C_Code.ToString()).ToList() });
            var links = (await service.GetConditionAsync(new TdevDevSpotSearchModel { C_DevStoreCode = device, IsPagination = false })).ToList();
            Assert.Equal(new[] { "点位2", "点位3" }, links.Select(l => l.C_SpotName).OrderBy(n => n));
            // a list that can't be stored leaves the device's spots as they were
            await Assert.ThrowsAsync<Exception>(() => service.UpdateDevSpotAsync(new TdevDevSpotsUpdateModel { C_DevStoreCode = device, SpotCodeList = new List<string> { null } }));
            Assert.Equal(2, (await service.GetConditionAsync(new TdevDevSpotSearchModel { C_DevStoreCode = device, IsPagination = false })).Count());

            // deleting by code removes the link and disables its spot, in one transaction
            var third = links.Single(l => l.C_SpotName == "点位3");
            await service.DeleteAsync(third.C_ID);
            db.ChangeTracker.Clear();
            Assert.Equal("0", (await db.TISP_Spot.FindAsync(spots[2].C_Code)).C_Status);
            // The default search now lists only spot 2, since its link is the one left.
            Assert.Equal(new[] { "点位2" }, (await service.GetConditionAsync(search)).Select(l => l.C_SpotName));

            // An unknown Guid and an unknown string id give different messages here as well.
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync("none"))).Message);
            await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync("none", new TdevDevSpotUpdateModel()));
        }

        [Fact]
        public async Task ManageTheOperationLedgerAndItsConfigs()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user, licenseType: "SYSTEM");
            var service = s.Get<ITdevDevOpeAccountService>();
            var configs = s.Get<IDevDevOpeAccountConfigService>();
            var store = await DevStoreTests.CreateStore(s.Get<ITdevDevStoreService>(), "台账" + Guid.NewGuid().ToString("N"));
            var device = store.C_ID;
            // Two run-spot config saves with the same point but different values are expected to
            // leave two config versions for the device.
            foreach (var value in new[] { "v1", "v2" })
                await s.Get<ITdevDevStoreService>().UpdateDevStoreRunSpotConfigAsync(device, new TdevDevStoreRunSpotConfigViewModel { RunSpotConfigList = new[] { new Zentato.Inspection.Model.RunSpotConfig { Name = "Pressure", Value = value } } });

            // Options are listed newest first: options[0] is the v2 config that
            // GetDevOpeAccountConfigModelAsync returns as latest, and options[1] is the older v1
            // one. An unknown device gives null.
            var options = await service.GetDevOpeAccountConfigSelectAsync(new TdevDevOpeAccountSearchModel { C_DevStoreCode = device });
            Assert.Equal(2, options.Count);
            var latest = await configs.GetDevOpeAccountConfigModelAsync(device);
            Assert.Contains("v2", latest.C_Config);
            Assert.Equal(options[0].code, latest.C_ID);
            Assert.Contains("v1", (await configs.GetEntityByID(options[1].code)).C_Config);
            Assert.Null(await configs.GetDevOpeAccountConfigModelAsync("none"));

            // Writes one ledger entry against each config version.
            await service.CreateOneAsync(new TdevDevOpeAccountViewModel { C_DevStoreCode = device, C_Content = "{}", C_DevOpeAccountConfigCode = latest.C_ID });
            await service.CreateOneAsync(new TdevDevOpeAccountViewModel { C_DevStoreCode = device, C_Content = "{}", C_DevOpeAccountConfigCode = options[1].code });
            // Start and end on the same day still match entries written today, so the end day is
            // covered whole.
            var search = new TdevDevOpeAccountSearchModel { C_DevStoreCode = device, D_Start = DateTime.Today, D_End = DateTime.Today };
            var entries = (await service.GetConditionAsync(search)).ToList();
            Assert.Equal((2, user), (search.TotalCount, entries[0].C_CreateBy));
            Assert.Single(await service.GetConditionAsync(new TdevDevOpeAccountSearchModel { C_DevStoreCode = device, C_DevOpeAccountConfigCode = latest.C_ID }));
            // A window nine to eight days back matches nothing.
            Assert.Empty(await service.GetConditionAsync(new TdevDevOpeAccountSearchModel { C_DevStoreCode = device, D_Start = DateTime.Today.AddDays(-9), D_End = DateTime.Today.AddDays(-8) }));
            Assert.Contains(await service.GetAllAsync(), e => e.C_ID == entries[0].C_ID);

            await service.UpdateAsync(entries[0].C_ID, new TdevDevOpeAccountUpdateModel { C_DevStoreCode = device, C_Remark = "核对" });
            Assert.Equal("核对", (await service.GetByIdAsync(Guid.Parse(entries[0].C_ID))).C_Remark);

            // Both delete overloads are used, and the search is empty afterwards.
            await service.DeleteAsync(Guid.Parse(entries[0].C_ID));
            await service.DeleteAsync(entries[1].C_ID);
            Assert.Empty(await service.GetConditionAsync(search));
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync("none"))).Message);
        }

        [Fact]
        public async Task MoveABoxToAnotherStore()
        {
            using var s = _host.SignIn();
            var service = s.Get<Idev_DevBoxMigrateService>();
            var db = s.Get<InspectionDbContext>();
            var from = new TPNT_Store { C_ID = Guid.NewGuid(), C_Name = "甲店", C_Status = "1" };
            var to = new TPNT_Store { C_ID = Guid.NewGuid(), C_Name = "乙店", C_Status = "1" };
            // The box starts in the first store; creating the migration moves its C_StoreCode to
            // the second.
            var box = new TDEV_Box { C_ID = Guid.NewGuid().ToString(), C_Name = "网关盒", C_BoxNo = "NO-1", C_QRCode = "q", C_MachineCode = "m", C_BoxTempCode = "t", C_StoreCode = from.C_ID.ToString() };
            db.AddRange(from, to, box);
            await db.SaveChangesAsync();

            await service.CreateOneAsync(new dev_DevBoxMigrateModel { C_Name = "移机", C_DevBoxCode = box.C_ID, C_LastStoreCode = from.C_ID.ToString(), C_CurrentStoreCode = to.C_ID.ToString() });

            // Cleared for the same reason as in the device-store move, so the stored box row is
            // read back.
            db.ChangeTracker.Clear();
            Assert.Equal(to.C_ID.ToString(), (await db.TDEV_Box.FindAsync(box.C_ID)).C_StoreCode);
            var search = new dev_DevBoxMigrateSearchModel { C_DevBoxCode = box.C_ID };
            var moved = (await service.GetConditionAsync(search)).Single();
            Assert.Equal(("网关盒", "NO-1", "甲店", "乙店", 1), (moved.C_DevBoxName, moved.C_BoxNo, moved.C_LastStoreName, moved.C_CurrentStoreName, search.TotalCount));

            // An unknown box id is refused with its own message.
            var error = await Assert.ThrowsAsync<Exception>(() => service.CreateOneAsync(new dev_DevBoxMigrateModel { C_Name = "x", C_DevBoxCode = "none", C_LastStoreCode = "a", C_CurrentStoreCode = "b" }));
            Assert.Equal("创建失败，没有找到要移机的盒子", error.Message);
        }

        [Fact]
        public async Task ManageHandhelds()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<IDev_HandService>();
            var db = s.Get<InspectionDbContext>();
            var org = new TSYS_Org { C_Code = Guid.NewGuid(), C_Name = "运营公司", C_Status = "1" };
            db.Add(org);
            await db.SaveChangesAsync();
            // A unique name keeps the name search limited to this test's handheld.
            var name = "手持" + Guid.NewGuid().ToString("N");

            await service.CreateOneAsync(new dev_HandModel { C_Name = name, C_HandNo = "H1", D_ProdDate = DateTime.Today, C_OrgCode = org.C_Code });
            var search = new TdevHandSearchModel { C_Name = name };
            var hand = (await service.GetConditionAsync(search)).Single();
            // The new handheld shows its organisation name, bindCut 0 since no role is bound,
            // status "1", and the signed-in user as creator in string form. Creating it also
            // writes a QR code file under wwwroot, relative to the working directory.
            Assert.Equal(("运营公司", 0L, "1", user.ToString()), (hand.C_OrgName, hand.bindCut, hand.C_Status, hand.C_CreateBy));
            Assert.True(File.Exists(Path.Combine("wwwroot", hand.C_QRCode)));

            var id = Guid.Parse(hand.C_ID);
            // Binding a role to the handheld raises bindCut to 1 on the next read.
            db.Add(new TSYS_RoleHand { C_RoleCode = Guid.NewGuid(), C_HandCode = id });
            await db.SaveChangesAsync();
            // The stored QR code path is passed back with the update.
            await service.UpdateAsync(id, new dev_HandModel { C_Name = name, C_HandNo = "H2", C_QRCode = hand.C_QRCode, D_ProdDate = DateTime.Today, C_OrgCode = org.C_Code });
            var updated = await service.GetConditionByIdAsync(id);
            Assert.Equal(("H2", 1L, user.ToString()), (updated.C_HandNo, updated.bindCut, updated.C_LastUpdatedBy));
            Assert.Single(await service.GetConditionAsync(new TdevHandSearchModel { C_Name = name, C_OrgCode = org.C_Code.ToString() }));
            Assert.Empty(await service.GetConditionAsync(new TdevHandSearchModel { C_Name = name, C_OrgCode = Guid.NewGuid().ToString() }));

            // Delete keeps the handheld with status "0". The default search no longer finds it,
            // but a search by id with status "0" does.
            await service.DeleteAsync(id);
            Assert.Empty(await service.GetConditionAsync(search));
            Assert.Equal("0", (await service.GetConditionAsync(new TdevHandSearchModel { C_ID = id, C_Status = "0" })).Single().C_Status);
            await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()));
            await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Guid.NewGuid(), new dev_HandModel()));
        }
    }
}
