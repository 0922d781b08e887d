/*
 * Exercises the maintenance-order services against the shared InspectionHost fixture. It covers
 * advancing an order through stages under different signed-in users; record, content and spot-link
 * maintenance; device operate records with a device order read-back; and the errors raised for
 * unknown ids. Each test builds its own rows with fresh Guids, and several seed a site through
 * DevOpsSite.CreateAsync. Searches filter by that store, spot, device or content so other tests'
 * data stays out. Sessions from SignIn resolve services that act as the given user, which is what
 * the creator, examiner and last-updater assertions check.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.DevOps
{
    [Collection(InspectionCollection.Name)]
    public class DevOpsRecordTests
    {
        private readonly InspectionHost _host;

        public DevOpsRecordTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Inserts a maintenance content directly with alarm level "2" and status "1" and returns
        /// its generated id. The first test expects that alarm level on every returned item.
        /// </summary>
        private static async Task<string> ContentAsync(InspectionDbContext db, string store, string name, int sort)
        {
            var content = new TMTN_DevOpsContent { C_ID = Guid.NewGuid().ToString(), C_StoreCode = store, C_Name = name, C_AlarmLevel = "2", I_Sort = sort, C_Status = "1", D_CreateOn = DateTime.Now };
            db.Add(content);
            await db.SaveChangesAsync();
            return content.C_ID;
        }

        [Fact]
        public async Task SubmitProgressAndReadADevOpsOrder()
        {
            // The order passes through three sessions: the site user creates it, a second user
            // moves it to status "2", and the site user sets "7" with a solid-waste entry. The
            // asserted stage statuses are "1", "2" and "7".
            var site = await DevOpsSite.CreateAsync(_host);
            var examiner = Guid.NewGuid();
            string order, oil;
            using (var session = _host.SignIn(site.User))
            {
                oil = await ContentAsync(session.Get<InspectionDbContext>(), site.Store, "换油", 1);
                order = await session.Get<ITmtnDevOpsRecordService>().CreateDevOpsRecordListAsync(new TmtnDevOpsRecordListCreateModel
                {
                    C_SpotCode = site.SpotCode, C_Name = "季度保养", C_Remark = "申请",
                    TmtnRecordItemList = new[] { new TmtnDevOpsRecordCreateModel { C_SpotDevOpsContentCode = oil, C_Record = "油位低", FilePaths = new[] { "before.png" } } },
                });
            }
            using (var session = _host.SignIn(examiner))
            {
                // The blank first path is expected to be dropped together with the name at the
                // same position, so only "ok.png" and its paired name survive on this item.
                await session.Get<ITmtnDevOpsRecordService>().UpdataDevOpsRecordListAsync(new TmtnDevOpsRecordListUpdataModel
                {
                    C_DevOpsCode = order, C_Status = "2",
                    TmtnRecordItemList = new[] { new TmtnDevOpsRecordCreateModel { C_SpotDevOpsContentCode = oil, C_Record = "同意", FilePaths = new[] { " ", "ok.png" }, FileNames = new[] { "", "准" } } },
                });
            }
            using (var session = _host.SignIn(site.User))
            {
                var service = session.Get<ITmtnDevOpsRecordService>();
                await service.UpdataDevOpsRecordListAsync(new TmtnDevOpsRecordListUpdataModel
                {
                    C_DevOpsCode = order, C_Status = "7",
                    TmtnRecordItemList = new[] { new TmtnDevOpsRecordCreateModel { C_SpotDevOpsContentCode = oil, C_Record = "已换",
                        DevOpsRecordSolidWaste = new SolidWaste { NameSpecification = "废油", SolidWasteNumber = "2" } } },
                });
                // The examiner comes from the status "2" step and is kept through the later status
                // "7" update, which only changes the last updater.
                var entity = await session.Get<ITmtnDevOpsService>().GetByIdAsync(order);
                Assert.Equal(("7", examiner, site.User), (entity.C_Status, entity.C_ExamineBy, entity.C_LastUpdatedBy));

                // Items come back in the order the stages added them, each carrying its content's
                // name and alarm level and the order's name.
                var items = (await service.GetRecordItemsByRecordIdAsync(order)).ToList();
                Assert.Equal(new[] { "油位低", "同意", "已换" }, items.Select(i => i.C_Record));
                Assert.All(items, i => Assert.Equal(("换油", "2", "季度保养"), (i.C_Name, i.C_AlarmLevel, i.DevOpsName)));
                Assert.Equal(("张工", "before.png"), (items[0].ReportUserName, items[0].RecordImageList.Single().C_ImageURL));
                Assert.Equal(("准", "ok.png"), (items[1].RecordImageList.Single().RecordImageName, items[1].RecordImageList.Single().C_ImageURL));
                Assert.Equal("废油", items[2].DevOpsRecordSolidWaste.NameSpecification);
                // Grouped by stage record, with one item per group and statuses in stage order.
                var stages = await service.GetRecordItemsGroupByRecordIdAsync(order);
                Assert.Equal(new[] { "1", "2", "7" }, stages.Select(g => g.Single().C_Status));

                // Only the status "7" record has solid waste, so filtering by device with
                // bSolidWaste leaves one row. The end bound a minute ahead keeps the rows just
                // written inside the window.
                var waste = new TmtnDevOpsRecordDetailSearchModel { C_DevStoreCode = site.Device, bSolidWaste = true, IsPagination = false, Start = DateTime.Today, End = DateTime.Now.AddMinutes(1) };
                var record = (await service.GetRecordsConditionAsync(waste)).Single();
                Assert.Equal(("7", "空压机", site.Spot, "维保点", "张工"), (record.C_Status, record.DevStoreName, record.C_SpotCode, record.C_Name, record.C_CreateByName));
                Assert.Contains("废油", record.C_SolidWaste);
                // IsPagination is not set here, yet PageSize 2 caps the result at two rows while
                // TotalCount still counts all three stage records.
                var all = new TmtnDevOpsRecordDetailSearchModel { C_StoreCode = site.Store, PageSize = 2 };
                Assert.Equal(2, (await service.GetRecordsConditionAsync(all)).Count());
                Assert.Equal(3, all.TotalCount);
                // A start an hour ahead leaves out every record.
                Assert.Empty(await service.GetRecordsConditionAsync(new TmtnDevOpsRecordDetailSearchModel { C_DevStoreCode = site.Device, Start = DateTime.Now.AddHours(1) }));

                // In the order-level view the device has one order, showing its latest status "7".
                // Asking for status "2" returns nothing because the order has moved on.
                var detail = (await service.GetDevOpsAsync(new TmtnDevOpsDetailSearchModel { C_DevStoreCode = site.Device })).Single();
                Assert.Equal((order, "季度保养", "7", "空压机", "维保点", "张工"), (detail.C_DevOpsCode, detail.DevOpsName, detail.DevOpsStatus, detail.DevStoreName, detail.C_Name, detail.C_CreateByName));
                Assert.Empty(await service.GetDevOpsAsync(new TmtnDevOpsDetailSearchModel { C_DevStoreCode = site.Device, DevOpsStatus = "2" }));
            }
        }

        [Fact]
        public async Task ManageRecordRows()
        {
            // Random order and content codes make the content filter match only the row created
            // here.
            using var session = _host.SignIn();
            var service = session.Get<ITmtnDevOpsRecordService>();
            var content = Guid.NewGuid().ToString();

            await service.CreateOneAsync(new TmtnDevOpsRecordViewModel { C_DevOpsCode = Guid.NewGuid().ToString(), C_SpotDevOpsContentCode = content, C_Record = "检查皮带" });
            var search = new TmtnDevOpsRecordSearchModel { C_SpotDevOpsContentCode = content };
            var row = (await service.GetConditionAsync(search)).Single();
            Assert.Equal(1, search.TotalCount);

            await service.UpdateAsync(row.C_ID, new TmtnDevOpsRecordUpdateModel { C_SpotDevOpsContentCode = content, C_Record = "更换皮带", C_Status = "1" });
            Assert.Equal("更换皮带", (await service.GetByIdAsync(Guid.Parse(row.C_ID))).C_Record);
            Assert.Contains(await service.GetAllAsync(), r => r.C_ID == row.C_ID);

            // The string overload hides the row from GetAllAsync, and the Guid overload on the
            // same id still succeeds. Afterwards GetByIdAsync returns the row with status "0", so
            // the row is kept rather than removed.
            await service.DeleteAsync(row.C_ID);
            Assert.DoesNotContain(await service.GetAllAsync(), r => r.C_ID == row.C_ID);
            await service.DeleteAsync(Guid.Parse(row.C_ID));
            Assert.Equal("0", (await service.GetByIdAsync(Guid.Parse(row.C_ID))).C_Status);
        }

        [Fact]
        public async Task ManageContentsAndTheirSpotLinks()
        {
            var store = Guid.NewGuid().ToString();
            var spot = Guid.NewGuid().ToString();
            using var session = _host.SignIn();
            var contents = session.Get<ITmtnDevOpsContentService>();
            // Created in reverse sort order; the search returns I_Sort 1 before 2, not creation
            // order.
            await contents.CreateOneAsync(new TmtnDevOpsContentViewModel { C_StoreCode = store, C_Name = "紧固螺栓", C_AlarmLevel = "1", I_Sort = 2 });
            await contents.CreateOneAsync(new TmtnDevOpsContentViewModel { C_StoreCode = store, C_Name = "清洁滤网", C_AlarmLevel = "1", I_Sort = 1 });
            var search = new TmtnDevOpsContentSearchModel { C_StoreCode = store };
            var list = (await contents.GetConditionAsync(search)).ToList();
            Assert.Equal(new[] { "清洁滤网", "紧固螺栓" }, list.Select(c => c.C_Name));
            var (clean, bolt) = (list[0], list[1]);
            await contents.UpdateAsync(bolt.C_ID, new TmtnDevOpsContentUpdateModel { C_StoreCode = store, C_Name = "紧固地脚螺栓", C_AlarmLevel = "3", I_Sort = 2, C_Status = "1" });
            Assert.Equal(("紧固地脚螺栓", "3"), ((await contents.GetByIdAsync(Guid.Parse(bolt.C_ID))).C_Name, (await contents.GetByIdAsync(Guid.Parse(bolt.C_ID))).C_AlarmLevel));

            var links = session.Get<ITmtnSpotDevOpsContentService>();
            await links.CreateOneAsync(new TmtnSpotDevOpsContentViewModel { C_SpotCode = spot, C_DevOpsContentCode = clean.C_ID });
            await links.CreateOneAsync(new TmtnSpotDevOpsContentViewModel { C_SpotCode = spot, C_DevOpsContentCode = bolt.C_ID });
            var linkSearch = new TmtnSpotDevOpsContentSearchModel { C_SpotCode = spot };
            var spotLinks = (await links.GetConditionAsync(linkSearch)).ToList();
            Assert.Equal(2, linkSearch.TotalCount);
            var repository = session.Get<ITmtnSpotDevOpsContentRepository>();
            // Spot contents read through the repository come back by name in the same sort order,
            // including the updated name.
            Assert.Equal(new[] { "清洁滤网", "紧固地脚螺栓" }, repository.GetBySpotCodeAsync(spot).Select(c => c.C_Name));

            // a soft-deleted content or link drops out of the spot's contents
            await contents.DeleteAsync(clean.C_ID);
            Assert.Equal("0", (await contents.GetByIdAsync(Guid.Parse(clean.C_ID))).C_Status);
            Assert.DoesNotContain(await contents.GetAllAsync(), c => c.C_ID == clean.C_ID);
            var boltLink = spotLinks.Single(l => l.C_DevOpsContentCode == bolt.C_ID);
            await links.UpdateAsync(boltLink.C_ID, new TmtnSpotDevOpsContentUpdateModel { C_SpotCode = spot, C_DevOpsContentCode = bolt.C_ID, C_Remark = "每周", C_Status = "1" });
            Assert.Equal("每周", (await links.GetByIdAsync(Guid.Parse(boltLink.C_ID))).C_Remark);
            Assert.Equal("紧固地脚螺栓", repository.GetBySpotCodeAsync(spot).Single().C_Name);
            await links.DeleteAsync(boltLink.C_ID);
            Assert.Empty(repository.GetBySpotCodeAsync(spot));
            Assert.DoesNotContain(await links.GetAllAsync(), l => l.C_ID == boltLink.C_ID);
            // The remaining link and content are cleared through the Guid overloads before
            // DeleteBySpotIdAsync. After that the spot's link search is empty.
            await links.DeleteAsync(Guid.Parse(spotLinks.Single(l => l.C_ID != boltLink.C_ID).C_ID));
            await contents.DeleteAsync(Guid.Parse(bolt.C_ID));

            await repository.DeleteBySpotIdAsync(spot);
            Assert.Empty(await links.GetConditionAsync(linkSearch));
        }

        [Fact]
        public async Task ManageOperateRecordsAndReadADeviceOrder()
        {
            var site = await DevOpsSite.CreateAsync(_host);
            using var session = _host.SignIn(site.User);
            var service = session.Get<ITmtnDevOperateRecordService>();

            // C_CreateBy is not supplied; the service fills it from the signed-in site user, as
            // asserted below.
            await service.CreateOneAsync(new TmtnDevOperateRecordViewModel { C_SpotCode = site.SpotCode, C_Record = "开机" });
            var search = new TmtnDevOperateRecordSearchModel { C_SpotCode = site.SpotCode };
            var row = (await service.GetConditionAsync(search)).Single();
            Assert.Equal((1, site.User), (search.TotalCount, row.C_CreateBy));
            await service.UpdateAsync(row.C_ID, new TmtnDevOperateRecordUpdateModel { C_SpotCode = site.SpotCode, C_Record = "停机", C_Status = "1" });
            Assert.Equal("停机", (await service.GetByIdAsync(Guid.Parse(row.C_ID))).C_Record);
            Assert.Contains(await service.GetAllAsync(), r => r.C_ID == row.C_ID);
            // Both delete overloads run on the same row without error, and the row then leaves
            // both GetAllAsync and the search.
            await service.DeleteAsync(row.C_ID);
            await service.DeleteAsync(Guid.Parse(row.C_ID));
            Assert.DoesNotContain(await service.GetAllAsync(), r => r.C_ID == row.C_ID);
            Assert.Empty(await service.GetConditionAsync(search));

            // the device's order as recorded stage by stage, with its store and the licence's device roles
            var db = session.Get<InspectionDbContext>();
            var order = site.Order("7", DateTime.Now);
            // Two roles on the site's licence are both granted to the site user, so the detail's
            // manager and operator fields both show that user.
            var manager = new TSYS_Role { C_Code = Guid.NewGuid(), C_LicenseCode = site.License, C_Name = "设备管理员", C_Status = "1", D_CreateOn = DateTime.Now };
            var opser = new TSYS_Role { C_Code = Guid.NewGuid(), C_LicenseCode = site.License, C_Name = "设备运维员", C_Status = "1", D_CreateOn = DateTime.Now };
            db.AddRange(order, manager, opser,
                new TSYS_UserRole { C_UserCode = site.User, C_RoleCode = manager.C_Code, D_CreateOn = DateTime.Now },
                new TSYS_UserRole { C_UserCode = site.User, C_RoleCode = opser.C_Code, D_CreateOn = DateTime.Now });
            // Seeds three stage records a minute apart: status "1", then two status "7" records,
            // each with a solid-waste JSON carrying its own number. C_Record is the status joined
            // to the minute offset so the assertions can tell the records apart.
            foreach (var (status, minutes, waste) in new[] { ("1", -3, null), ("7", -2, "1"), ("7", -1, "2") })
            {
                db.Add(new TMTN_DevOpsRecord
                {
                    C_ID = Guid.NewGuid().ToString(), C_DevOpsCode = order.C_ID, C_SpotDevOpsContentCode = "c", C_Record = status + minutes, C_Status = status,
                    C_SolidWaste = waste == null ? null : "{\"SolidWasteNumber\":\"" + waste + "\"}", C_CreateBy = site.User, D_CreateOn = DateTime.Now.AddMinutes(minutes),
                });
            }
            await db.SaveChangesAsync();

            // The expected item list holds only the "1" record and the earlier "7" record. The
            // solid-waste list gathers both waste numbers, oldest first.
            var detail = await service.GetDevOpsRecordItemAsync(site.Device, order.C_ID);
            Assert.Equal(new[] { "1-3", "7-2" }, detail.DevOpsRecordItems.Select(i => i.C_Record));
            Assert.Equal("张工", detail.DevOpsRecordItems.First().CreateUserName);
            Assert.Equal(new[] { "1", "2" }, detail.DevOpsRecordSolidWasteItems.Select(w => w.SolidWasteNumber));
            // The store name, logo and device creation day come from the rows DevOpsSite seeded.
            Assert.Equal(("门店" + site.Store, "logo.png", DateTime.Today), (detail.StoreName, detail.C_Logo, detail.DevCreateOn));
            // Both role fields are expected to hold the same single entry, ending in a space.
            Assert.Equal(("张工 139 ", "张工 139 "), (detail.DevManager, detail.DevOpser));
            // a device with no store row still shows its records
            detail = await service.GetDevOpsRecordItemAsync(Guid.NewGuid().ToString(), order.C_ID);
            Assert.Equal(2, detail.DevOpsRecordItems.Count());
            Assert.Null(detail.StoreName);
        }

        [Fact]
        public async Task UnknownRowsAreRefused()
        {
            using var session = _host.SignIn();
            var records = session.Get<ITmtnDevOpsRecordService>();
            // Updating an unknown order and deleting an unknown record by Guid raise different
            // messages, and the assertions pin both texts.
            var error = await Assert.ThrowsAsync<Exception>(() => records.UpdataDevOpsRecordListAsync(new TmtnDevOpsRecordListUpdataModel { C_DevOpsCode = Guid.NewGuid().ToString(), C_Status = "2" }));
            Assert.Equal("没有此数据", error.Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => records.DeleteAsync(Guid.NewGuid()))).Message);
            await Assert.ThrowsAsync<Exception>(() => records.UpdateAsync(Guid.NewGuid().ToString(), new TmtnDevOpsRecordUpdateModel()));

            var orders = session.Get<ITmtnDevOpsService>();
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => orders.UpdateAsync(Guid.NewGuid().ToString(), new TmtnDevOpsUpdateModel { C_Status = "2" }))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => orders.DeleteAsync(Guid.NewGuid()))).Message);
            // Reading an unknown order by id gives null rather than an exception.
            Assert.Null(await orders.GetByIdAsync(Guid.NewGuid()));

            // The content, spot-link and operate-record services also refuse unknown ids; only the
            // exception type is checked.
            await Assert.ThrowsAsync<Exception>(() => session.Get<ITmtnDevOpsContentService>().DeleteAsync(Guid.NewGuid().ToString()));
            await Assert.ThrowsAsync<Exception>(() => session.Get<ITmtnSpotDevOpsContentService>().UpdateAsync(Guid.NewGuid().ToString(), new TmtnSpotDevOpsContentUpdateModel()));
            await Assert.ThrowsAsync<Exception>(() => session.Get<ITmtnDevOperateRecordService>().DeleteAsync(Guid.NewGuid()));
        }
    }
}
