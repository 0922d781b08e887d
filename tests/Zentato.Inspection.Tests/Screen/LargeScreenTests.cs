/*
 * Tests the large-screen services end to end against the database behind the shared
 * InspectionHost, each test signing in a session and resolving services from it. Screens,
 * controls, events and templates are each created, read back by search or id, updated and deleted.
 * One test inserts device, maintenance, repair and inspection rows straight through
 * InspectionDbContext and checks the day, week, month and pie statistics built from them. The last
 * test checks the exception messages for unknown ids, that a failed control batch saves nothing,
 * and how updates are stamped when a session signs in with a licence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.LGS;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Service.LGS.Interface;

namespace Zentato.Inspection.Tests.Screen
{
    /// <summary>
    /// Every test class in this collection shares one InspectionHost fixture, so rows left by other
    /// tests stay in the database; the tests use fresh GUIDs in codes and names so their searches
    /// only match their own rows.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class LargeScreenTests
    {
        private readonly InspectionHost _host;

        public LargeScreenTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageLargeScreens()
        {
            // A fresh user id, so the CreateBy and LastUpdatedBy assertions can only match stamps
            // written in this session.
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var db = s.Get<InspectionDbContext>();
            // The store is written directly so the screen created below can be given a real store
            // code; the assertion on C_StoreName then checks that the service looks the name up
            // from this row.
            var store = new TPNT_Store { C_ID = Guid.NewGuid(), C_Name = "门店" + Guid.NewGuid().ToString("N"), D_CreateOn = DateTime.Now, C_Status = "1" };
            db.Add(store);
            await db.SaveChangesAsync();
            var service = s.Get<ILGSLargeScreenService>();
            // The GUID suffix makes the name unique, so the name search below returns exactly this
            // screen and Single() does not throw.
            var name = "大屏" + Guid.NewGuid().ToString("N");

            await service.CreateOneAsync(new LargeScreenViewModel { C_Name = name, C_StoreCode = store.C_ID.ToString() });
            var search = new LargeScreenSearch { C_Name = name };
            // GetConditionAsync also writes the match count back into the search object, which the
            // next assertion reads.
            var screen = (await service.GetConditionAsync(search)).Single();
            Assert.Equal(1, search.TotalCount);
            // The screen comes back with the store's name, the signed-in user id as creator code,
            // "tester" as creator name and status "1". "tester" is not the random user id, so it
            // comes from the sign-in rather than from the screen itself.
            Assert.Equal((store.C_Name, user.ToString(), "tester", "1"), (screen.C_StoreName, screen.C_CreateBy, screen.C_Creator, screen.C_Status));

            screen.C_Remark = "一号屏";
            // The read-back view model is sent back with its own id, so every other field is
            // written unchanged.
            await service.UpdateAsync(screen, screen.C_ID);
            // UpdateImageAsync returns true when it finds the row; for an unknown id it throws
            // instead (see the last test).
            Assert.True(await service.UpdateImageAsync("screen/a.png", screen.C_ID));
            var updated = await service.GetByIdAsync(screen.C_ID);
            Assert.Equal(("一号屏", "screen/a.png", user.ToString()), (updated.C_Remark, updated.C_ImageURL, updated.C_LastUpdatedBy));

            // Delete is soft here. GetByIdAsync then returns null, but a search for status "0"
            // still finds the row, so delete sets the status to "0" and GetByIdAsync leaves such
            // rows out.
            await service.DeleteAsync(screen.C_ID);
            Assert.Null(await service.GetByIdAsync(screen.C_ID));
            Assert.Equal("0", (await service.GetConditionAsync(new LargeScreenSearch { C_ID = screen.C_ID, C_Status = "0" })).Single().C_Status);
        }

        [Fact]
        public async Task ManageControls()
        {
            using var s = _host.SignIn();
            var service = s.Get<ILargeScreenControlService>();
            // A random screen code with no screen row behind it; controls are only grouped by this
            // code, and no screen lookup is needed.
            var screen = Guid.NewGuid().ToString();
            var search = new LargeScreenControlSearch { C_LargeScreenCode = screen };

            await service.CreateOneAsync(new LargeScreenControlViewModel { C_LargeScreenCode = screen, C_ControlID = "c1", C_ControlName = "温度" });
            var first = (await service.GetConditionAsync(search)).Single();
            first.C_Style = "red";
            // The update is saved first; the template is then changed on the same object, so
            // SaveAsync must carry both the style and the template for the final read to show
            // "red" and "gauge".
            await service.UpdateAsync(first, first.C_ID);
            first.C_Template = "gauge";
            // A batch that mixes an existing control (it has C_ID) and a new one (it does not).
            // The first is updated and the second is created under the same screen code.
            await service.SaveAsync(new List<LargeScreenControlViewModel>
            {
                first, new LargeScreenControlViewModel { C_LargeScreenCode = screen, C_ControlID = "c2", C_ControlName = "湿度" },
            });
            var controls = (await service.GetConditionAsync(search)).ToList();
            // The search returns the controls in the order they were created: the first control
            // and then the one added by SaveAsync.
            Assert.Equal(new[] { "温度", "湿度" }, controls.Select(c => c.C_ControlName));
            var saved = await service.GetByIdAsync(first.C_ID);
            Assert.Equal(("red", "gauge"), (saved.C_Style, saved.C_Template));

            // controls[1] is the control created by the batch; deleting it leaves only the first
            // control.
            await service.DeleteAsync(controls[1].C_ID);
            Assert.Null(await service.GetByIdAsync(controls[1].C_ID));
            Assert.Single(await service.GetConditionAsync(search));

            // Removes every control under the screen code. The status-"0" search that follows is
            // empty too, so no row for this screen remains visible to a search, whatever the
            // status filter.
            await service.DeleteByLargeScreenCodeAsync(screen);
            Assert.Empty(await service.GetConditionAsync(search));
            Assert.Empty(await service.GetConditionAsync(new LargeScreenControlSearch { C_LargeScreenCode = screen, C_Status = "0" }));
        }

        [Fact]
        public async Task ManageEvents()
        {
            using var s = _host.SignIn();
            var controls = s.Get<ILargeScreenControlService>();
            var screen = Guid.NewGuid().ToString();
            // The control must exist first: events refer to it by C_ControlCode, and the search
            // results copy the control's name into C_ControlName.
            await controls.CreateOneAsync(new LargeScreenControlViewModel { C_LargeScreenCode = screen, C_ControlName = "开关" });
            var control = (await controls.GetConditionAsync(new LargeScreenControlSearch { C_LargeScreenCode = screen })).Single().C_ID;
            var service = s.Get<ILargeScreenEventService>();
            var search = new LargeScreenEventSearch { C_ControlCode = control };

            await service.CreateOneAsync(new LargeScreenEventViewModel { C_ControlCode = control, C_Name = "开机" });
            // CreateListAsync takes entities plus a status to apply; both events get "2", while
            // CreateOneAsync gave the first event "1".
            await service.CreateListAsync(new List<TLGS_LargeScreenEvent>
            {
                new TLGS_LargeScreenEvent { C_ControlCode = control, C_Name = "关机" },
                new TLGS_LargeScreenEvent { C_ControlCode = control, C_Name = "报警" },
            }, "2");
            // Event names are unique here, so ToDictionary does not throw and each event can be
            // looked up by name.
            var events = (await service.GetConditionAsync(search)).ToDictionary(e => e.C_Name);
            Assert.Equal(3, search.TotalCount);
            // Expected statuses per name: "1" for the single create, "2" for both list creates.
            Assert.Equal(new[] { "1", "2", "2" }, new[] { "开机", "关机", "报警" }.Select(n => events[n].C_Status));
            Assert.All(events.Values, e => Assert.Equal("开关", e.C_ControlName));

            var alarm = events["报警"];
            alarm.C_Type = "ALARM";
            await service.UpdateAsync(alarm, alarm.C_ID);
            Assert.Equal("ALARM", (await service.GetByIdAsync(alarm.C_ID)).C_Type);

            await service.DeleteAsync(alarm.C_ID);
            Assert.Null(await service.GetByIdAsync(alarm.C_ID));
            Assert.Equal(2, (await service.GetConditionAsync(search)).Count());
        }

        [Fact]
        public async Task ManageTemplates()
        {
            using var s = _host.SignIn();
            var service = s.Get<ILgsLargeScreenTemplateService>();
            var name = "模板" + Guid.NewGuid().ToString("N");
            var search = new LargeScreenTemplateSearch { C_Name = name };

            // C_AddressURL is set only here and never sent again; the later assertion shows that
            // UpdateAsync does not clear it.
            await service.CreateOneAsync(new LGS_LargeScreenTemplateViewModel { C_Name = name, C_AddressURL = "/screen/1" });
            var template = (await service.GetConditionAsync(search)).Single();
            template.C_Description = "运维看板";
            await service.UpdateAsync(template, template.C_ID);
            var saved = await service.GetByIdAsync(template.C_ID);
            Assert.Equal(("运维看板", "/screen/1"), (saved.C_Description, saved.C_AddressURL));

            await service.DeleteAsync(template.C_ID);
            Assert.Null(await service.GetByIdAsync(template.C_ID));
            // Unlike screens, a deleted template no longer shows in a plain name search.
            Assert.Empty(await service.GetConditionAsync(search));
        }

        [Fact]
        public async Task StatisticsOfADeviceStore()
        {
            using var s = _host.SignIn();
            var db = s.Get<InspectionDbContext>();
            // The device store code links every row below to the statistics call: the DevSpot row
            // ties it to the spot, repair orders carry it directly, and maintenance and inspection
            // rows reach it through the spot.
            var dev = Guid.NewGuid().ToString();
            var spot = Guid.NewGuid();
            var today = DateTime.Today;
            db.Add(new TDEV_DevSpot { C_ID = Guid.NewGuid().ToString(), C_DevStoreCode = dev, C_SpotCode = spot.ToString(), D_CreateOn = today });
            // Pairs of (days back, status) for maintenance rows: three today (statuses 1, 4 and
            // 0), one 5 days ago, and one 100 days ago that falls outside both the 7-day and the
            // 30-day windows.
            foreach (var (days, status) in new[] { (0, "1"), (0, "4"), (5, "3"), (0, "0"), (100, "2") })
            {
                // Each row is set at 08:00 of its day, so it falls inside that calendar day.
                db.Add(new TMTN_DevOps { C_ID = Guid.NewGuid().ToString(), C_Name = "运维", C_SpotCode = spot.ToString(), D_CreateOn = today.AddDays(-days).AddHours(8), C_Status = status });
            }
            var order = Guid.NewGuid().ToString();
            // This order, created today with status 7, owns the items below. A second order,
            // created yesterday with status 1, feeds the week[5] and repair-pie checks.
            db.Add(new TMTN_RepairOrder { C_ID = order, C_Name = "报修", C_DevStoreCode = dev, D_CreateOn = today.AddHours(8), C_Status = "7" });
            db.Add(new TMTN_RepairOrder { C_ID = Guid.NewGuid().ToString(), C_Name = "报修", C_DevStoreCode = dev, D_CreateOn = today.AddDays(-1), C_Status = "1" });
            // Item timestamps 0, 30, 60 and 120 minutes after 08:00 with statuses 1, 2, 3 and 7;
            // the repair day statistics are expected to give 30, 60 and 60 from them.
            foreach (var (minutes, status) in new[] { (0, "1"), (30, "2"), (60, "3"), (120, "7") })
            {
                db.Add(new TMTN_RepairOrderItem { C_ID = Guid.NewGuid().ToString(), C_RepairCode = order, D_CreateOn = today.AddHours(8).AddMinutes(minutes), C_Status = status });
            }
            var record = new TISP_Record { C_ID = Guid.NewGuid(), C_SpotCode = spot, D_CreateOn = today.AddHours(9), C_Status = "1" };
            db.Add(record);
            // One record at 09:00 today with two items. The second item is created at 09:00 and
            // last updated at 09:45; that 45-minute gap matches the single ISP value of 45.
            db.Add(new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordCode = record.C_ID, D_CreateOn = record.D_CreateOn.AddMinutes(5), C_Status = "1" });
            db.Add(new TISP_RecordItem { C_ID = Guid.NewGuid(), C_RecordCode = record.C_ID, D_CreateOn = record.D_CreateOn, D_LastUpdatedOn = record.D_CreateOn.AddMinutes(45), C_Status = "3" });
            await db.SaveChangesAsync();
            var service = s.Get<ILGSLargeScreenService>();
            // Formats a date N days back as yyyy-MM-dd, the string form the statistics return in
            // SpecificDay.
            string Day(int days) => today.AddDays(-days).ToString("yyyy-MM-dd");

            // Seven rows, oldest first: week[0] is six days ago and week[6] is today.
            var week = (await service.DevOpsRepairISP7DaysStatistics(dev)).ToList();
            Assert.Equal(Day(6), week[0].SpecificDay);
            // Today: DevOps is 2 even though three maintenance rows are dated today, so the
            // status-"0" row is not counted. RepairOrder counts the one order created today, and
            // ISP counts the one record.
            Assert.Equal((Day(0), 2, 1, 1), (week[6].SpecificDay, week[6].DevOps, week[6].RepairOrder, week[6].ISP));
            // week[1] is five days ago and holds the status-3 maintenance row; week[5] is
            // yesterday and holds the status-1 repair order but no maintenance.
            Assert.Equal((1, 1, 0), (week[1].DevOps, week[5].RepairOrder, week[5].DevOps));
            var month = (await service.DevOpsRepairISP30DaysStatistics(dev)).ToList();
            // Thirty days: DevOps 3 (2 today + 1 five days ago; the 100-day row is left out),
            // RepairOrder 2 (today and yesterday), ISP 1.
            Assert.Equal((30, 3, 2, 1), (month.Count, month.Sum(d => d.DevOps), month.Sum(d => d.RepairOrder), month.Sum(d => d.ISP)));

            // One row per day and status with a count of 1.0, earliest day first and ordered by
            // status within a day. The status-0 row and the 100-day row do not appear.
            Assert.Equal(new[] { (Day(5), "3", 1.0), (Day(0), "1", 1.0), (Day(0), "4", 1.0) },
                (await service.DevOpsDaysStatistics(dev, 7)).Select(d => (d.SpecificDay, d.Status, d.Value)));
            // All three repair rows fall on today, with codes "11", "12" and "13" and minute
            // values 30, 60 and 60 taken from the item timestamps.
            Assert.Equal(new[] { (Day(0), "11", 30.0), (Day(0), "12", 60.0), (Day(0), "13", 60.0) },
                (await service.RepairOrderDaysStatistics(dev, 7)).Select(d => (d.SpecificDay, d.Status, d.Value)));
            Assert.Equal(new[] { (Day(0), "20", 45.0) }, (await service.ISPDaysStatistics(dev, 7)).Select(d => (d.SpecificDay, d.Status, d.Value)));

            // For the month pie, three maintenance rows each show up as a count of 1 under
            // Approval, RepairOn and Complete; the remaining fields are 0.
            var devOps = await service.GeDevOpsStatisticsMonthPieAsync(dev, 2);
            Assert.Equal(new object[] { 1, 0, 1, 1, 0, 0, 0 }, new[] { devOps.Approval, devOps.Confirm, devOps.RepairOn, devOps.Complete, devOps.Cancel, devOps.RepairRework, devOps.RepairCompleted });
            // The two repair orders, with statuses 1 and 7, give Approval 1 and RepairCompleted 1.
            var repairs = await service.GeRepairOrderStatisticsMonthPieAsync(dev, 2);
            Assert.Equal(new object[] { 1, 0, 0, 0, 0, 0, 1 }, new[] { repairs.Approval, repairs.Confirm, repairs.RepairOn, repairs.Complete, repairs.Cancel, repairs.RepairRework, repairs.RepairCompleted });
        }

        [Fact]
        public async Task UnknownRowsAreRefusedAndLicencedUpdatesAreStampedWithTheLicenceUser()
        {
            // The screen code is shared by both sessions, so the second one can check what the
            // failed batch in the first one left behind.
            var screen = Guid.NewGuid().ToString();
            using (var s = _host.SignIn())
            {
                var screens = s.Get<ILGSLargeScreenService>();
                // Update and image update on an unknown id throw with one message, while the
                // deletes below throw with another; the tests pin both texts.
                Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => screens.UpdateAsync(new LargeScreenViewModel(), "none"))).Message);
                Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => screens.UpdateImageAsync("a.png", "none"))).Message);
                Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => screens.DeleteAsync("none"))).Message);
                Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => s.Get<ILargeScreenEventService>().DeleteAsync("none"))).Message);
                Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => s.Get<ILgsLargeScreenTemplateService>().UpdateAsync(new LGS_LargeScreenTemplateViewModel(), "none"))).Message);

                // a batch with an unknown control saves nothing
                var error = await Assert.ThrowsAsync<Exception>(() => s.Get<ILargeScreenControlService>().SaveAsync(new List<LargeScreenControlViewModel>
                {
                    new LargeScreenControlViewModel { C_LargeScreenCode = screen, C_ControlName = "新" },
                    new LargeScreenControlViewModel { C_ID = "none", C_LargeScreenCode = screen },
                }));
                // The batch fails as a whole with this message, even though its first control is
                // new and valid on its own.
                Assert.Equal("创建异常", error.Message);
            }
            // A session that signs in with a licence, in place of a user id.
            using (var s = _host.SignIn(licence: "LIC" + Guid.NewGuid().ToString("N")))
            {
                var service = s.Get<ILgsLargeScreenTemplateService>();
                // The first control of the failed batch is not found from this fresh session, so
                // that batch saved nothing.
                Assert.Empty(await s.Get<ILargeScreenControlService>().GetConditionAsync(new LargeScreenControlSearch { C_LargeScreenCode = screen }));
                var name = "模板" + Guid.NewGuid().ToString("N");
                await service.CreateOneAsync(new LGS_LargeScreenTemplateViewModel { C_Name = name });
                var template = (await service.GetConditionAsync(new LargeScreenTemplateSearch { C_Name = name })).Single();
                await service.UpdateAsync(template, template.C_ID);
                // When the session signs in with a licence, the updater stamped on the row is this
                // fixed id.
                Assert.Equal("6e864cbc-5252-11ec-8681-fa163e02b3e4", (await service.GetByIdAsync(template.C_ID)).C_LastUpdatedBy);
            }
        }
    }
}
