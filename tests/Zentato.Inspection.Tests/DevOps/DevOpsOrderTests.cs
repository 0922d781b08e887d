/*
 * Drives the device-ops order service and its statistics against a site built by
 * DevOpsSite.CreateAsync. The site's user, spot, device and store codes tie the seeded rows
 * together. Some tests go through the service's create calls. Others add orders straight to
 * InspectionDbContext with site.Order and a chosen status, so each status value lands where the
 * asserts expect it. In the device list and full-screen reads below, an order with status "0" is
 * not counted.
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
    public class DevOpsOrderTests
    {
        private readonly InspectionHost _host;

        public DevOpsOrderTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageDevOpsOrders()
        {
            var site = await DevOpsSite.CreateAsync(_host);
            using var session = _host.SignIn(site.User);
            var service = session.Get<ITmtnDevOpsService>();

            await service.CreateOneAsync(new TmtnDevOpsViewModel { C_Name = "月度保养", C_SpotCode = site.SpotCode });
            // CreateDevOpsAsync returns the created order, and its FilePaths are stored with it.
            var withImages = await service.CreateDevOpsAsync(new TmtnDevOpsViewModel
            {
                C_Name = "更换滤芯", C_SpotCode = site.SpotCode, C_Remark = "漏气", FilePaths = new[] { "a.png", "b.png" },
            });

            var search = new TmtnDevOpsSearchModel { C_SpotCode = site.SpotCode };
            var orders = (await service.GetConditionAsync(search)).ToList();
            Assert.Equal(2, search.TotalCount);
            // The asserts give the image paths no order, so they are sorted before comparing.
            Assert.Equal(new[] { "a.png", "b.png" }, orders.Single(o => o.C_ID == withImages.C_ID).FilePaths.OrderBy(p => p));
            var monthly = orders.Single(o => o.C_Name == "月度保养");
            Assert.Equal(site.User, monthly.C_CreateBy);
            Assert.Empty(monthly.FilePaths);

            // Only C_Status is set; moving the order to "2" also records the signed-in user as
            // C_ExamineBy.
            await service.UpdateAsync(monthly.C_ID, new TmtnDevOpsUpdateModel { C_Status = "2" });
            // GetByIdAsync has string and Guid overloads, and both are read here.
            var approved = await service.GetByIdAsync(monthly.C_ID);
            Assert.Equal("2", approved.C_Status);
            Assert.Equal(site.User, approved.C_ExamineBy);
            Assert.Equal("2", (await service.GetByIdAsync(Guid.Parse(monthly.C_ID))).C_Status);
            // GetAllAsync keeps the untouched order but leaves out the one moved to "2".
            var active = await service.GetAllAsync();
            Assert.Contains(active, o => o.C_ID == withImages.C_ID);
            Assert.DoesNotContain(active, o => o.C_ID == monthly.C_ID);

            // Deleting an order that is already approved still just sets its status to "0".
            await service.DeleteAsync(monthly.C_ID);
            await service.DeleteAsync(Guid.Parse(withImages.C_ID));
            Assert.Equal("0", (await service.GetByIdAsync(monthly.C_ID)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), o => o.C_SpotCode == site.SpotCode);
            Assert.Empty(await service.GetConditionAsync(new TmtnDevOpsSearchModel { C_SpotCode = site.SpotCode, C_Status = "1" }));
        }

        [Fact]
        public async Task DevOpsOrdersWithTheirDevice()
        {
            var site = await DevOpsSite.CreateAsync(_host);
            using var session = _host.SignIn(site.User);
            var db = session.Get<InspectionDbContext>();
            // Statuses "1", "3", "3" and "0", the oldest two hours back; the names make the result
            // order visible.
            db.AddRange(site.Order("1", DateTime.Now.AddHours(-2), "一"), site.Order("3", DateTime.Now.AddHours(-1), "二"),
                site.Order("3", DateTime.Now, "三"), site.Order("0", DateTime.Now, "删"));
            await db.SaveChangesAsync();
            var service = session.Get<ITmtnDevOpsService>();

            var page = new TmtnDevOpsOrderSearchModel { C_DevStoreCode = site.Device, PageSize = 2 };
            var rows = (await service.GetDevOpsWithImageAsync(page)).ToList();
            // The total is three, not four, because the status-"0" order is not counted. The page
            // of two holds the newest orders, "三" then "二".
            Assert.Equal(3, page.TotalCount);
            Assert.Equal(new[] { "三", "二" }, rows.Select(r => r.C_Name));
            // Each row carries the site's device, spot, user and image details.
            Assert.All(rows, r => Assert.Equal(("空压机", "D-1", "维保点", "张工", "dev.png"), (r.DevStoreName, r.DevStoreNumberCode, r.SpotName, r.UserName, r.DevUrl)));
            // Filtering by store and status "1" leaves only the oldest order.
            Assert.Equal("一", (await service.GetDevOpsWithImageAsync(new TmtnDevOpsOrderSearchModel { C_StoreCode = site.Store, C_Status = "1" })).Single().C_Name);
        }

        [Fact]
        public async Task FullScreenDataOfADevice()
        {
            var site = await DevOpsSite.CreateAsync(_host);
            using var session = _host.SignIn(site.User);
            var db = session.Get<InspectionDbContext>();
            // Orders with status "1", "4", "4" and "0", two repair orders at "3" and "7", and one
            // inspection record on the site's spot at status "2".
            db.AddRange(site.Order("1", DateTime.Now), site.Order("4", DateTime.Now), site.Order("4", DateTime.Now), site.Order("0", DateTime.Now));
            db.AddRange(new TMTN_RepairOrder { C_ID = Guid.NewGuid().ToString(), C_Name = "漏油", C_DevStoreCode = site.Device, C_Status = "3", D_CreateOn = DateTime.Now },
                new TMTN_RepairOrder { C_ID = Guid.NewGuid().ToString(), C_Name = "异响", C_DevStoreCode = site.Device, C_Status = "7", D_CreateOn = DateTime.Now });
            db.Add(new TISP_Record { C_SpotCode = site.Spot, C_Status = "2", D_CreateOn = DateTime.Now });
            await db.SaveChangesAsync();
            var service = session.Get<ITmtnDevOpsService>();
            var device = new DevOpsItemSearchModel { C_DevStoreCode = site.Device };

            // Three orders come back: every seeded order except the status-"0" one.
            Assert.Equal(3, (await service.GetDevOpsFullScreenByDevIdAsync(device)).Count());
            var devOps = await service.GetDevOpsCountFullScreenByDevIdAsync(device);
            // The count properties are cast to int for comparison. The order at "1" counts as
            // Approval, and the two at "4" count as Complete.
            Assert.Equal((1, 2, 0), ((int)devOps.Approval, (int)devOps.Complete, (int)devOps.Cancel));
            Assert.Equal(new[] { "异响", "漏油" }, (await service.GetDevRepairFullScreenByDevIdAsync(device)).Select(r => r.C_Name).OrderBy(n => n));
            var repair = await service.GetDevRepairCountFullScreenByDevIdAsync(device);
            // The "3" and "7" repairs fall one each into RepairOn and RepairCompleted, and none
            // into Approval.
            Assert.Equal((1, 1, 0), ((int)repair.RepairOn, (int)repair.RepairCompleted, (int)repair.Approval));
            var inspection = (await service.GetISPRecordAsync(device)).Single();
            // The record comes back with the spot's name and its status "2" as a number.
            Assert.Equal(("维保点", 2), (inspection.C_Name, inspection.Status));

            // a device with nothing: no list, and every count at 0
            var idle = new DevOpsItemSearchModel { C_DevStoreCode = Guid.NewGuid().ToString() };
            // For a device with no rows, the list reads return null, not an empty sequence.
            Assert.Null(await service.GetDevOpsFullScreenByDevIdAsync(idle));
            Assert.Null(await service.GetDevRepairFullScreenByDevIdAsync(idle));
            Assert.Null(await service.GetISPRecordAsync(idle));
            var none = await service.GetDevRepairCountFullScreenByDevIdAsync(idle);
            Assert.Equal(0, (int)none.Approval + (int)none.Cancel + (int)none.RepairCompleted);
            Assert.Equal(0, (int)(await service.GetDevOpsCountFullScreenByDevIdAsync(idle)).Complete);
        }

        [Fact]
        public async Task StoreStatisticsAreCountedFromTheOrders()
        {
            var site = await DevOpsSite.CreateAsync(_host);
            using var session = _host.SignIn(site.User);
            var db = session.Get<InspectionDbContext>();
            // A fixed hour of today, so the seeded orders fall on known calendar days whatever
            // time the test runs.
            var today = DateTime.Today.AddHours(1);
            // Today gets statuses "1", "5" and "0", and three days back gets "4". The "7" sits 45
            // days back, outside the 30-day window.
            db.AddRange(site.Order("1", today), site.Order("5", today), site.Order("4", today.AddDays(-3)),
                site.Order("7", today.AddDays(-45)), site.Order("0", today));
            await db.SaveChangesAsync();

            var devOps = session.Get<ITmtnDevOpsService>();
            var days = await devOps.GetRecords30DaysStatisticsAsync(site.Store);
            Assert.Equal(30, ((object[])days.SpecificDayArray).Length);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), ((object[])days.SpecificDayArray).Last());
            // The arrays hold one slot per day ending with today, so Skip(26) keeps three days
            // back, two, one and today. Three days back has one normal order; today has one normal
            // and one abnormal.
            Assert.Equal(new object[] { 1, 0, 0, 1 }, ((object[])days.NormalArray).Skip(26));
            Assert.Equal(new object[] { 0, 0, 0, 1 }, ((object[])days.AbnormalArray).Skip(26));
            var series = (await devOps.GetRecords30DaysStatisticsFullScreenAsync(site.Store)).ToList();
            // The full-screen series gives daily totals as strings: "2" for today and "1" for
            // three days back.
            Assert.Equal(("2", "1"), (series.Last().y, series[26].y));

            var months = (await session.Get<ITmtnDevOpsRepository>().GetRecord12MonthStatisticsAsync(site.Store)).ToList();
            // Thirteen months, ending with the current one. The 45-day-old order falls inside, and
            // four of the five seeded orders are counted.
            Assert.Equal(13, months.Count);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM"), months.Last().SpecificMonth);
            Assert.Equal(4, months.Sum(m => m.RecordCount));

            var operate = session.Get<ITmtnDevOperateRecordService>();
            var statistics = await operate.GetDevOpsStatisticsAsync(site.Store);
            // The orders at "1", "5", "4" and "7" land one each in Approval, Cancel, Complete and
            // RepairCompleted.
            Assert.Equal((1, 1, 1, 1), ((int)statistics.Approval, (int)statistics.Cancel, (int)statistics.Complete, (int)statistics.RepairCompleted));
            var pie = (await operate.GetDevOpsStatisticsFullScreenAsync(site.Store)).ToDictionary(p => p.x, p => p.y);
            // The pie is keyed by label with string counts: two labels hold one order each and the
            // third holds none.
            Assert.Equal(("1", "1", "0"), (pie["取消维保"], pie["审批中"], pie["正在维保"]));
        }
    }
}
