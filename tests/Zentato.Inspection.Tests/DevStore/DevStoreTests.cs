/*
 * Integration tests for the device-store service. They cover create, update with template checks,
 * soft delete, visibility by licence type and organisation, and copying a device with its
 * dependent rows. They also cover QR regeneration, status changes by QR scan that write logs and
 * ledger entries, config saves, and lookups. CreateStore is the shared helper, also used by
 * DevStoreRecordsTests, that creates a device through the service and reads it back by its unique
 * name. One test posts live point values to a local HTTP endpoint before scanning.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Xunit;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Service;
using RunSpot = Zentato.Inspection.Model.RunSpotConfig;

namespace Zentato.Inspection.Tests.DevStore
{
    [Collection(InspectionCollection.Name)]
    public class DevStoreTests
    {
        private readonly InspectionHost _host;

        public DevStoreTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Creates a device store and returns it as read back by name, so the name must match
        /// exactly one visible store or Single throws. Defaults are template "T", a fresh Guid
        /// store code, and number code "N-" plus the name.
        /// </summary>
        internal static async Task<TdevDevStoreViewModel> CreateStore(ITdevDevStoreService service, string name, string storeCode = null, string devTemp = null)
        {
            await service.CreateOneAsync(new TdevDevStoreViewModel { C_Name = name, C_DevTempCode = devTemp ?? "T", C_StoreCode = storeCode ?? Guid.NewGuid().ToString(), C_NumberCode = "N-" + name });
            return (await service.GetConditionAsync(new TdevDevStoreSearchModel { C_Name = name })).Single();
        }

        /// <summary>
        /// Create fills status "1", the creator, the template name and a QR file. Update with an
        /// active ops template splits GPS text into LNG and LAT, and a disabled template rejects
        /// the update. Both delete paths set status "0".
        /// </summary>
        [Fact]
        public async Task ManageDevStores()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user, licenseType: "SYSTEM");
            var service = s.Get<ITdevDevStoreService>();
            var db = s.Get<InspectionDbContext>();
            var name = "设施" + Guid.NewGuid().ToString("N");
            var devTemp = Guid.NewGuid().ToString();
            // An active ops template and a disabled one (status "0") on the same device template,
            // used for the update check.
            db.Add(new TDEV_DeviceTemplate { C_ID = devTemp, C_Name = "除尘器", C_Status = "1" });
            var ops = new TDEV_MaintenanceTemplate { C_ID = Guid.NewGuid().ToString(), C_Name = "运维模板", C_DevTempCode = devTemp, C_Status = "1" };
            var off = new TDEV_MaintenanceTemplate { C_ID = Guid.NewGuid().ToString(), C_Name = "停用模板", C_DevTempCode = devTemp, C_Status = "0" };
            db.AddRange(ops, off);
            await db.SaveChangesAsync();

            var created = await CreateStore(service, name, devTemp: devTemp);
            Assert.Equal("1", created.C_Status);
            Assert.Equal(user, created.C_CreateBy);
            Assert.Equal("除尘器", created.c_DevTempName);
            Assert.True(File.Exists(Path.Combine("wwwroot", created.C_DevQRUrl)));
            Assert.Contains(await service.GetAllAsync(), x => x.C_ID == created.C_ID);

            // C_GPS "120.1,30.2" comes back as LNG "120.1" and LAT "30.2".
            var update = new TdevDevStoreUpdateModel { C_Name = name, C_DevTempCode = devTemp, C_StoreCode = created.C_StoreCode, C_Status = "1", C_OpsTempCode = ops.C_ID, C_GPS = "120.1,30.2", C_Remark = "改" };
            await service.UpdateAsync(created.C_ID, update);
            var updated = (await service.GetConditionAsync(new TdevDevStoreSearchModel { C_ID = created.C_ID })).Single();
            Assert.Equal(("改", "运维模板", "120.1", "30.2"), (updated.C_Remark, updated.C_OpsTempName, updated.LNG, updated.LAT));
            Assert.Equal(user, updated.C_LastUpdatedBy);

            // Pointing the repair template at the disabled one fails the update, and the remark
            // keeps its earlier value, so no part of that update is saved.
            update.C_RepairTempCode = off.C_ID;
            update.C_Remark = "禁用";
            var error = await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(created.C_ID, update));
            Assert.Equal("存在已禁用的模板", error.Message);
            Assert.Equal("改", (await service.GetByIdAsync(created.C_ID)).C_Remark);

            // After soft delete the row is still readable by id but drops out of GetAllAsync and
            // the name query.
            await service.DeleteAsync(created.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(created.C_ID)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), x => x.C_ID == created.C_ID);
            Assert.Empty(await service.GetConditionAsync(new TdevDevStoreSearchModel { C_Name = name }));

            var other = await CreateStore(service, name + "b");
            await service.DeleteByConditionAsync(other.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(other.C_ID)).C_Status);

            // The two deletes use different not-found messages; update with an unknown id shares
            // the DeleteByConditionAsync message.
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync("none"))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteByConditionAsync("none"))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync("none", update))).Message);
        }

        /// <summary>
        /// Three devices share a unique name: two in store mine, which is tied to the user's
        /// organisation, and one elsewhere; the second is set to Quit. A SYSTEM sign-in sees all
        /// three, the org user under STORE sees the two in mine, and a STORE sign-in without that
        /// user sees none.
        /// </summary>
        [Fact]
        public async Task QueriesAndStatusCountsAreScopedByLicenceTypeAndUser()
        {
            var user = Guid.NewGuid();
            var org = Guid.NewGuid();
            string mine = Guid.NewGuid().ToString(), others = Guid.NewGuid().ToString(), name = "范围" + Guid.NewGuid().ToString("N");
            using (var admin = _host.SignIn(licenseType: "SYSTEM"))
            {
                var db = admin.Get<InspectionDbContext>();
                // The user belongs to org, and TPNT_StoreOrg ties store mine to the same org; that
                // chain decides what the STORE sign-in sees.
                db.Add(new TSYS_User { C_UserID = user, C_UserName = name, C_Name = "张三", C_OrgCode = org, C_Status = "1" });
                db.Add(new TPNT_StoreOrg { C_StoreCode = mine, C_OrgCode = org });
                await db.SaveChangesAsync();
                var service = admin.Get<ITdevDevStoreService>();
                await CreateStore(service, name + "1", mine);
                var quit = await CreateStore(service, name + "2", mine);
                await CreateStore(service, name + "3", others);
                // The quit device is the one counted under status "3" below; the other two fall
                // under "1".
                await service.DevOperateByQRCodeAsync(new DevOperateCreateModel { C_DevStoreCode = quit.C_ID, C_Type = ((int)DevStoreStatusType.Quit).ToString() });

                // PageSize 2 returns two rows while TotalCount still reports all three matches.
                var search = new TdevDevStoreSearchModel { C_Name = name, PageSize = 2 };
                Assert.Equal((2, 3), ((await service.GetConditionAsync(search)).Count(), search.TotalCount));
                Assert.Equal(3, (await service.GetConditionAsync(new TdevDevStoreSearchModel { C_Name = name, IsPagination = false })).Count());
                // Filtering by C_OrgCode keeps only the two devices of store mine.
                Assert.Equal(2, (await service.GetConditionAsync(new TdevDevStoreSearchModel { C_Name = name, C_OrgCode = org.ToString() })).Count());
                var counts = (await service.GetDevStoreStatusCount(new TdevDevStoreSearchModel { C_Name = name })).ToDictionary(g => g.status, g => g.cut);
                Assert.Equal(2, counts["1"]);
                Assert.Equal(1, counts["3"]);
            }

            // Signed in as the org user with a STORE licence: both devices of mine are visible,
            // one at "1" and one quit.
            using (var member = _host.SignIn(user, licence: "L1", licenseType: "STORE"))
            {
                var service = member.Get<ITdevDevStoreService>();
                var visible = await service.GetConditionAsync(new TdevDevStoreSearchModel { C_Name = name });
                Assert.All(visible, x => Assert.Equal(mine, x.C_StoreCode));
                Assert.Equal(2, visible.Count());
                var counts = (await service.GetDevStoreStatusCount(new TdevDevStoreSearchModel { C_Name = name })).ToDictionary(g => g.status, g => g.cut);
                // Here cut is read through .Value and compared as long.
                Assert.Equal((1L, 1L), (counts["1"].Value, counts["3"].Value));
            }

            using (var stranger = _host.SignIn(licenseType: "STORE"))
            {
                Assert.Empty(await stranger.Get<ITdevDevStoreService>().GetConditionAsync(new TdevDevStoreSearchModel { C_Name = name }));
            }
        }

        /// <summary>
        /// CopyCreateOneAsync creates a device named with the "-拷贝" suffix in the same store, with
        /// its own QR file. It copies the latest run-spot config version, the documents and the
        /// SCADA points, and leaves the source's rows in place.
        /// </summary>
        [Fact]
        public async Task CopyADevStoreWithItsConfigDocumentsAndScadaPoints()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user, licenseType: "SYSTEM");
            var service = s.Get<ITdevDevStoreService>();
            var name = "拷贝" + Guid.NewGuid().ToString("N");
            var source = await CreateStore(service, name);
            // Two config saves; only the second value, 新, is expected in the copy's single config
            // version.
            await service.UpdateDevStoreRunSpotConfigAsync(source.C_ID, new TdevDevStoreRunSpotConfigViewModel { RunSpotConfigList = new[] { new RunSpot { Name = "Pressure", Value = "旧" } } });
            await service.UpdateDevStoreRunSpotConfigAsync(source.C_ID, new TdevDevStoreRunSpotConfigViewModel { RunSpotConfigList = new[] { new RunSpot { Name = "Pressure", Value = "新" } } });
            await s.Get<ITdevDevStoreDocService>().CreateOneAsync(new TdevDevStoreDocViewModel { C_Name = "说明书", C_DevStoreCode = source.C_ID, C_Url = "a.pdf" });
            var db = s.Get<InspectionDbContext>();
            db.Add(new TDEV_WebScadaDevSpot { C_ID = Guid.NewGuid().ToString(), C_Name = "温度", C_DevCode = source.C_ID, C_ControlID = "c1", C_DevSpotCode = "p1", C_Status = "1", C_Public = "1" });
            await db.SaveChangesAsync();

            await service.CopyCreateOneAsync(source.C_ID);

            var copy = (await service.GetConditionAsync(new TdevDevStoreSearchModel { C_Name = name + "-拷贝" })).Single();
            Assert.NotEqual(source.C_DevQRUrl, copy.C_DevQRUrl);
            Assert.Equal(source.C_StoreCode, copy.C_StoreCode);
            db.ChangeTracker.Clear();
            var config = await db.TDEV_DevOpeAccountConfig.SingleAsync(c => c.C_DevStoreCode == copy.C_ID);
            Assert.Contains("新", config.C_Config);
            Assert.Equal("说明书", (await db.TDEV_DevStoreDoc.SingleAsync(d => d.C_DevStoreCode == copy.C_ID)).C_Name);
            Assert.Equal("温度", (await db.TDEV_WebScadaDevSpot.SingleAsync(d => d.C_DevCode == copy.C_ID)).C_Name);
            // The source still has one document and one SCADA point, so copying adds rows rather
            // than moving them.
            Assert.Equal(1, await db.TDEV_DevStoreDoc.CountAsync(d => d.C_DevStoreCode == source.C_ID));
            Assert.Equal(1, await db.TDEV_WebScadaDevSpot.CountAsync(d => d.C_DevCode == source.C_ID));

            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.CopyCreateOneAsync("none"))).Message);
        }

        /// <summary>
        /// After the QR image is deleted, GetDevStoreQRCodeAsync writes a new file and stores its
        /// path on the device.
        /// </summary>
        [Fact]
        public async Task RegenerateTheQrCode()
        {
            using var s = _host.SignIn(licenseType: "SYSTEM");
            var service = s.Get<ITdevDevStoreService>();
            var store = await CreateStore(service, "二维码" + Guid.NewGuid().ToString("N"));
            File.Delete(Path.Combine("wwwroot", store.C_DevQRUrl));

            var path = await service.GetDevStoreQRCodeAsync(store.C_ID);
            Assert.Equal(path, (await service.GetByIdAsync(store.C_ID)).C_DevQRUrl);
            Assert.True(File.Exists(Path.Combine("wwwroot", path)));
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.GetDevStoreQRCodeAsync(Guid.NewGuid().ToString()))).Message);
        }

        /// <summary>
        /// Each QR operation sets the device status and writes a log. A Running operation after an
        /// Accept also writes one ledger entry built from run-spot config values, live box points
        /// named in the config, and solid waste from finished dev-ops records on the device's
        /// spots.
        /// </summary>
        [Fact]
        public async Task OperateByQrScanWritesLogsAndTheLedgerFromTheRunConfigAndLivePoints()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user, licenseType: "SYSTEM");
            var service = s.Get<ITdevDevStoreService>();
            var store = await CreateStore(service, "运行" + Guid.NewGuid().ToString("N"));
            var box = "BOX-" + Guid.NewGuid().ToString("N");
            // Each of the twelve fixed entries gets its name plus 值 as value, e.g. Pressure gets
            // Pressure值, so ledger fields can be matched to config entries below.
            var fields = new[] { "DrainOutletNumber", "DevStoreName", "DevStoreType", "SpecificationsParameterName", "SpecificationsDesignValue", "SpecificationsUnit", "PollutionFactor", "DataSources", "HeightOfFlue", "DischargeTemperature", "Pressure", "ConsumablePowerConsumption" };
            // gas and eff set BReadDevSpot, so their values are read from the box, selected by
            // point name, group and box number.
            var config = fields.Select(f => new RunSpot { Name = f, Value = f + "值" }).Concat(new[]
            {
                new RunSpot { Name = "gas", BReadDevSpot = true, DevSpotName = "烟气量", DevSpotGroupName = "G1", DevSpotBoxNo = box },
                new RunSpot { Name = "eff", BReadDevSpot = true, DevSpotName = "治理效率", DevSpotGroupName = "G1", DevSpotBoxNo = box },
            }).ToList();
            await service.UpdateDevStoreRunSpotConfigAsync(store.C_ID, new TdevDevStoreRunSpotConfigViewModel { RunSpotConfigList = config });
            using (var http = new HttpClient())
            {
                // The G1 points carry the two configured names; the G2 point is not referenced by
                // the config.
                var points = JsonConvert.SerializeObject(new object[] { new { name = "烟气量", group = "G1", value = 1200.5 }, new { name = "治理效率", group = "G1", value = 95 }, new { name = "其它", group = "G2", value = 1 } });
                (await http.PostAsync($"http://localhost:5102/boxes/{box}/points", new StringContent(points, Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
            }
            var db = s.Get<InspectionDbContext>();
            var running = ((int)DevStoreStatusType.Running).ToString();

            // running without a start log: only the status and its log
            await service.DevOperateByQRCodeAsync(new DevOperateCreateModel { C_DevStoreCode = store.C_ID, C_Type = running, C_LogMsg = "先运行" });
            Assert.False(await db.TDEV_DevOpeAccount.AnyAsync(a => a.C_DevStoreCode == store.C_ID));

            await service.DevOperateByQRCodeAsync(new DevOperateCreateModel { C_DevStoreCode = store.C_ID, C_Type = ((int)DevStoreStatusType.Accept).ToString(), C_LogMsg = "启动" });
            // Accept leaves the device at status "2".
            Assert.Equal("2", (await service.GetByIdAsync(store.C_ID)).C_Status);
            // solid waste recorded by a finished dev-ops order on the device's spot since the start
            var spot = new TISP_Spot { C_Code = Guid.NewGuid(), C_Name = "排口", C_StoreCode = store.C_StoreCode, C_Status = "1" };
            // Status "7" is set on both the order and its record; the record's serialised
            // SolidWaste feeds the consumable and waste fields.
            var devOps = new TMTN_DevOps { C_ID = Guid.NewGuid().ToString(), C_Name = "运维", C_SpotCode = spot.C_Code.ToString(), C_Status = "7" };
            var waste = new SolidWaste { NameSpecification = "滤袋", SpecificationNumber = "2", SolidWasteUnit = "粉尘", SolidWasteNumber = "5" };
            // The TDEV_DevSpot row ties the spot, and with it the order, to this device.
            db.AddRange(spot, devOps, new TDEV_DevSpot { C_ID = Guid.NewGuid().ToString(), C_DevStoreCode = store.C_ID, C_SpotCode = spot.C_Code.ToString() },
                new TMTN_DevOpsRecord { C_ID = Guid.NewGuid().ToString(), C_DevOpsCode = devOps.C_ID, C_SpotDevOpsContentCode = "c", C_Status = "7", C_SolidWaste = JsonConvert.SerializeObject(waste), D_CreateOn = DateTime.Now });
            await db.SaveChangesAsync();
            await service.DevOperateByQRCodeAsync(new DevOperateCreateModel { C_DevStoreCode = store.C_ID, C_Type = running, C_LogMsg = "运行" });

            Assert.Equal(running, (await service.GetByIdAsync(store.C_ID)).C_Status);
            var logs = await db.TDEV_DevStoreLog.Where(l => l.C_DeviceCode == store.C_ID).OrderBy(l => l.D_CreateOn).ToListAsync();
            // Ordered by creation time, the three operations each left one log, the first Running
            // included.
            Assert.Equal(new[] { "先运行", "启动", "运行" }, logs.Select(l => l.C_LogMsg));
            Assert.All(logs, l => Assert.Equal(user, l.C_CreateBy));
            var ledger = await db.TDEV_DevOpeAccount.SingleAsync(a => a.C_DevStoreCode == store.C_ID);
            var content = JsonConvert.DeserializeObject<TdevDevOpeContentViewModel>(ledger.C_Content);
            // Box values arrive as strings: 1200.5 and 95.
            Assert.Equal(("1200.5", "95"), (content.FlueGasVolume, content.GovernanceEfficiency));
            Assert.Equal(("DrainOutletNumber值", "Pressure值", "ConsumablePowerConsumption值"), (content.DrainOutletNumber, content.Pressure, content.ConsumablePowerConsumption));
            // RunStartTime matches the Accept log's time to within one second.
            Assert.Equal(logs[1].D_CreateOn, content.RunStartTime, TimeSpan.FromSeconds(1));
            Assert.False(content.RunWhetherNormal);
            // NameSpecification maps to ConsumableName, SpecificationNumber to
            // ConsumableReplacementQuantity, SolidWasteUnit to WasteName and SolidWasteNumber to
            // WasteProduction.
            Assert.Equal(("滤袋", "2", "粉尘", "5"), (content.ConsumableName, content.ConsumableReplacementQuantity, content.WasteName, content.WasteProduction));

            // a device with no run spot configuration, or one without the named entries, runs all the same
            foreach (var partial in new[] { null, new TdevDevStoreRunSpotConfigViewModel { RunSpotConfigList = new[] { new RunSpot { Name = "Pressure", Value = "3" } } } })
            {
                var other = await CreateStore(service, "运行" + Guid.NewGuid().ToString("N"));
                if (partial != null) await service.UpdateDevStoreRunSpotConfigAsync(other.C_ID, partial);
                await service.DevOperateByQRCodeAsync(new DevOperateCreateModel { C_DevStoreCode = other.C_ID, C_Type = ((int)DevStoreStatusType.Accept).ToString() });
                await service.DevOperateByQRCodeAsync(new DevOperateCreateModel { C_DevStoreCode = other.C_ID, C_Type = running });
                var written = JsonConvert.DeserializeObject<TdevDevOpeContentViewModel>((await db.TDEV_DevOpeAccount.SingleAsync(a => a.C_DevStoreCode == other.C_ID)).C_Content);
                // With no config Pressure is null; with only Pressure "3" it is "3".
                // DrainOutletNumber is null in both cases.
                Assert.Equal(partial?.RunSpotConfigList.Single().Value, written.Pressure);
                Assert.Null(written.DrainOutletNumber);
            }

            // An unknown device fails the operation with the not-found message.
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DevOperateByQRCodeAsync(new DevOperateCreateModel { C_DevStoreCode = "none", C_Type = running }))).Message);
        }

        /// <summary>
        /// Run-spot and user configs are stored as JSON on the device. The run-spot save also
        /// writes a ledger config version whose C_Config equals that JSON.
        /// </summary>
        [Fact]
        public async Task SaveRunSpotAndUserConfigs()
        {
            using var s = _host.SignIn(licenseType: "SYSTEM");
            var service = s.Get<ITdevDevStoreService>();
            var store = await CreateStore(service, "配置" + Guid.NewGuid().ToString("N"));
            var runConfig = new TdevDevStoreRunSpotConfigViewModel { RunSpotConfigList = new[] { new RunSpot { Label = "压力", Name = "Pressure", Value = "3" } } };

            await service.UpdateDevStoreRunSpotConfigAsync(store.C_ID, runConfig);
            await service.UpdateDevStoreUserConfigAsync(store.C_ID, new TdevDevStoreUserConfigViewModel { UserConfigList = new[] { new DevStoreUser { UserId = "u1", UserRole = "管理员" } } });

            var saved = await service.GetByIdAsync(store.C_ID);
            Assert.Equal("3", JsonConvert.DeserializeObject<TdevDevStoreRunSpotConfigViewModel>(saved.C_RunSpotConfig).RunSpotConfigList.Single().Value);
            Assert.Equal("u1", JsonConvert.DeserializeObject<DevStoreUser[]>(saved.C_UserConfig).Single().UserId);
            var version = await s.Get<InspectionDbContext>().TDEV_DevOpeAccountConfig.SingleAsync(c => c.C_DevStoreCode == store.C_ID);
            // Equal strings show the version holds the same serialised config as the device.
            Assert.Equal(saved.C_RunSpotConfig, version.C_Config);

            // Both config saves reject an unknown device.
            await Assert.ThrowsAsync<Exception>(() => service.UpdateDevStoreRunSpotConfigAsync("none", runConfig));
            await Assert.ThrowsAsync<Exception>(() => service.UpdateDevStoreUserConfigAsync("none", new TdevDevStoreUserConfigViewModel()));
        }

        /// <summary>
        /// GetDevStoreByQRCodeAsync returns template details and the linked spot only when the
        /// store code matches. GetUserByDevStoreIdAndRoleNameAsync picks the user in the device's
        /// user config who holds the named role.
        /// </summary>
        [Fact]
        public async Task LookUpByQrCodeAndTheUserOfARole()
        {
            using var s = _host.SignIn(licenseType: "SYSTEM");
            var service = s.Get<ITdevDevStoreService>();
            var db = s.Get<InspectionDbContext>();
            var devTemp = Guid.NewGuid().ToString();
            var role = new TSYS_Role { C_Code = Guid.NewGuid(), C_Name = "维修员" + Guid.NewGuid().ToString("N"), C_Status = "1" };
            var plain = new TSYS_User { C_UserID = Guid.NewGuid(), C_UserName = "a" + Guid.NewGuid().ToString("N"), C_Name = "甲", C_Status = "1" };
            var repairer = new TSYS_User { C_UserID = Guid.NewGuid(), C_UserName = "b" + Guid.NewGuid().ToString("N"), C_Name = "乙", C_Mobile = "13800000000", C_Status = "1" };
            // Only repairer holds the role; plain is also in the config, so the lookup has to
            // filter by role.
            db.AddRange(role, plain, repairer, new TSYS_UserRole { C_UserCode = repairer.C_UserID, C_RoleCode = role.C_Code },
                new TDEV_DeviceTemplate { C_ID = devTemp, C_Name = "风机", C_Manufacturer = "某厂", I_ValiDays = 30, C_Status = "1" });
            await db.SaveChangesAsync();
            var store = await CreateStore(service, "查找" + Guid.NewGuid().ToString("N"), devTemp: devTemp);
            var spot = Guid.NewGuid();
            await s.Get<ITdevDevSpotService>().CreateOneAsync(new TdevDevSpotViewModel { C_DevStoreCode = store.C_ID, C_SpotCode = spot.ToString() });

            var detail = await service.GetDevStoreByQRCodeAsync(store.C_ID, store.C_StoreCode);
            Assert.Equal((store.C_Name, "风机", "某厂", 30, spot), (detail.DevStoreName, detail.C_Name, detail.C_Manufacturer, detail.I_ValiDays, detail.SpotID));
            // A store code other than the device's gives null.
            Assert.Null(await service.GetDevStoreByQRCodeAsync(store.C_ID, Guid.NewGuid().ToString()));

            // the configured ids are matched as Guids, whatever their case
            await service.UpdateDevStoreUserConfigAsync(store.C_ID, new TdevDevStoreUserConfigViewModel
            {
                UserConfigList = new[] { new DevStoreUser { UserId = plain.C_UserID.ToString() }, new DevStoreUser { UserId = repairer.C_UserID.ToString().ToUpperInvariant() } }
            });
            var found = await service.GetUserByDevStoreIdAndRoleNameAsync(store.C_ID, role.C_Name);
            Assert.Equal((repairer.C_UserID, "13800000000", role.C_Code), (found.C_UserID, found.C_Mobile, found.UserRole));
            // An unknown role name gives null.
            Assert.Null(await service.GetUserByDevStoreIdAndRoleNameAsync(store.C_ID, "无此角色"));
        }
    }
}
