/*
 * Runs the inspection record service against the shared host. Each test builds a site with
 * RecordSite.CreateAsync. It then signs in through the host and resolves services and the database
 * context from that session. It asserts on what the services return, and on rows found directly in
 * the context. Rows that need past dates are written with site.RecordAsync before the reading
 * session opens. Most queries are scoped to the site's store, spots or device. The tests cover app
 * submission with items, images and pushed alarms, CRUD, filtered and paged search, today's task
 * lists, dashboard statistics and the twelve-month full-screen series.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Tests.Record
{
    /// <summary>
    /// Joining the InspectionCollection makes xUnit inject one shared InspectionHost into every
    /// test in the collection, and it keeps these tests from running in parallel with each other.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class RecordTests
    {
        /// <summary>
        /// Shared fixture; each test opens its own signed-in session from it and disposes that
        /// session with using.
        /// </summary>
        private readonly InspectionHost _host;

        public RecordTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task SubmitARecordFromTheApp()
        {
            var site = await RecordSite.CreateAsync(_host);
            using var session = _host.SignIn(site.User);
            var service = session.Get<ITispRecordService>();

            // Spot A gets one abnormal item ("0") with a remark and two file paths, plus one
            // normal item.
            await service.CreateRecordAsync(new TispRecordCreateViewModel
            {
                C_SpotCode = site.SpotA,
                TispRecordItemList = new[]
                {
                    new TispRecordItemCreateViewModel { C_ContentCode = site.Extinguisher, C_Status = "0", C_Remark = "压力不足", FilePaths = new[] { "a.png", "b.png" } },
                    new TispRecordItemCreateViewModel { C_ContentCode = site.Hydrant, C_Status = "1" },
                }
            });
            await service.CreateRecordAsync(new TispRecordCreateViewModel
            {
                C_SpotCode = site.SpotB,
                TispRecordItemList = new[] { new TispRecordItemCreateViewModel { C_ContentCode = site.Hydrant, C_Status = "1" } }
            });

            // Both records come back for the store. Spot A, which holds an abnormal item, gets
            // record status "2", and the all-normal spot B gets "1". The ordering by SpotName
            // makes the assertion independent of the order the service returns them in.
            var records = (await service.GetRecordsConditionAsync(new TispRecordSearchModel { C_StoreCode = site.Store })).ToList();
            Assert.Equal(new[] { ("仓库", "1"), ("配电房", "2") }, records.Select(r => (r.SpotName, r.C_Status)).OrderBy(r => r.SpotName));
            Assert.All(records, r => Assert.Equal((site.User, "李巡检"), (r.C_CreateBy, r.UserName)));
            // Items are read by record id, so the spot A record is picked out by its spot code
            // first.
            var items = (await session.Get<ITispRecordItemService>().GetRecordsConditionAsync(records.Single(r => r.C_SpotCode == site.SpotA).C_ID)).ToList();
            // The abnormal item keeps both file paths as images, and the normal item has a null
            // remark and no images.
            Assert.Equal(new[] { ("灭火器", "0", "压力不足", 2), ("消防栓", "1", null, 0) },
                items.Select(i => (i.ContentName, i.C_Status, i.C_Remark, i.RecordImageList.Count())));
            // the abnormal item is pushed to the device of its spot
            var pushed = session.Get<InspectionDbContext>().TSYS_Message.Single(m => m.C_DevStoreCode == site.Device);
            // The pushed message has the alarm type code, and its JSON content's "Msg" field
            // combines the spot name with the abnormal suffix.
            Assert.Equal(("MSG_TYPE_003", "配电房-异常"), (pushed.C_MsgTypeCode, (string)JObject.Parse(pushed.C_Content)["Msg"]));

            // an abnormal item of a spot that isn't registered has no alarm detail to push: the items after it are stored all the same
            var unregistered = Guid.NewGuid();
            // The random spot code matches no spot of the site, so this submission exercises the
            // missing-alarm-detail path.
            await service.CreateRecordAsync(new TispRecordCreateViewModel
            {
                C_SpotCode = unregistered,
                TispRecordItemList = new[]
                {
                    new TispRecordItemCreateViewModel { C_ContentCode = site.Extinguisher, C_Status = "0" },
                    new TispRecordItemCreateViewModel { C_ContentCode = site.Hydrant, C_Status = "1" },
                }
            });
            var db = session.Get<InspectionDbContext>();
            // Items are counted through a subquery joined on their record's spot. A count of 2
            // shows the normal item after the abnormal one was still saved.
            Assert.Equal(2, db.TISP_RecordItem.Count(i => db.TISP_Record.Any(r => r.C_ID == i.C_RecordCode && r.C_SpotCode == unregistered)));
        }

        [Fact]
        public async Task ManageRecords()
        {
            var site = await RecordSite.CreateAsync(_host);
            var user = Guid.NewGuid();
            // Signs in as a fresh user with no tie to the site, so the created-by fields can only
            // come from the session.
            using var session = _host.SignIn(user);
            var service = session.Get<ITispRecordService>();
            var id = Guid.NewGuid();
            var spot = site.SpotA;

            // CreateOneAsync takes the caller's C_ID, so the record can be read back by that id.
            await service.CreateOneAsync(new TispRecordViewModel { C_ID = id, C_SpotCode = spot, C_Status = "1" });
            var created = await service.GetRecordAsync(id);
            // The service stamps both creator and last updater from the signed-in user.
            Assert.Equal((spot, user, user), (created.C_SpotCode, created.C_CreateBy, created.C_LastUpdatedBy));
            // Batch insert with C_CreateBy set explicitly; both rows use the same spot as the
            // single record above.
            await service.CreateRecordAndImageAsync(new[]
            {
                new TispRecordViewModel { C_SpotCode = spot, C_CreateBy = user, C_Status = "1" },
                new TispRecordViewModel { C_SpotCode = spot, C_CreateBy = user, C_Status = "2" },
            });
            // Three records sit on the spot: the "1" from CreateOneAsync plus the batch's "1" and
            // "2".
            Assert.Equal(new[] { "1", "1", "2" }, (await service.GetAllAsync(site.Store)).Where(r => r.C_SpotCode == spot).Select(r => r.C_Status).OrderBy(s => s));
            // An unknown store yields an empty result rather than an exception.
            Assert.Empty(await service.GetAllAsync(Guid.NewGuid().ToString()));

            await service.UpdateAsync(id, new TispRecordUpdateViewModel { C_Status = "2" });
            Assert.Equal("2", (await service.GetByIdAsync(id)).C_Status);
            // After the delete, GetByIdAsync returns null instead of throwing.
            await service.DeleteAsync(id);
            Assert.Null(await service.GetByIdAsync(id));
            // Deleting and updating a missing id both throw plain Exception, with different
            // message texts, each asserted exactly.
            Assert.Equal("没有此巡检内容", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(id))).Message);
            Assert.Equal("没有此巡检记录", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(id, new TispRecordUpdateViewModel()))).Message);
        }

        [Fact]
        public async Task QueryRecordsAndSpotRecords()
        {
            var site = await RecordSite.CreateAsync(_host);
            var other = Guid.NewGuid();
            // Three records: spot A three days ago (abnormal), spot A one day ago (normal, id kept
            // as last), and spot B two days ago (normal).
            await site.RecordAsync(_host, site.SpotA, DateTime.Now.AddDays(-3), (site.Extinguisher, "0"));
            var (last, _) = await site.RecordAsync(_host, site.SpotA, DateTime.Now.AddDays(-1), (site.Extinguisher, "1"));
            await site.RecordAsync(_host, site.SpotB, DateTime.Now.AddDays(-2), (site.Hydrant, "1"));
            using var session = _host.SignIn(site.User);
            var service = session.Get<ITispRecordService>();

            // PageSize 2 caps the returned rows, and the service writes the full match count back
            // into the same search model's TotalCount (3).
            var page = new TispRecordSearchModel { C_StoreCode = site.Store, PageSize = 2 };
            Assert.Equal(2, (await service.GetRecordsConditionAsync(page)).Count());
            Assert.Equal(3, page.TotalCount);
            // Only the three-day-old spot A record has an abnormal item.
            Assert.Single(await service.GetRecordsConditionAsync(new TispRecordSearchModel { C_StoreCode = site.Store, Abnormal = true }));
            Assert.Equal(2, (await service.GetRecordsConditionAsync(new TispRecordSearchModel { C_DevStoreCode = site.Device })).Count());
            Assert.Single(await service.GetRecordsConditionAsync(new TispRecordSearchModel { C_UserID = site.User.ToString(), C_SpotID = site.SpotB.ToString() }));
            // The window from 1.5 days ago to now holds only the one-day-old record.
            Assert.Single(await service.GetRecordsConditionAsync(new TispRecordSearchModel { C_StoreCode = site.Store, Start = DateTime.Now.AddDays(-1.5), End = DateTime.Now }));
            Assert.Empty(await service.GetRecordsConditionAsync(new TispRecordSearchModel { C_UserID = other.ToString() }));

            var spots = (await service.GetAllSpotRecordAsync(new AllSpotRecordSearchModel { C_StoreCode = site.Store })).ToList();
            // Spots come back ordered by number. Spot A reports its latest record (last, status
            // "1"), not the older abnormal one.
            Assert.Equal(new[] { "A1", "B1" }, spots.Select(s => s.C_Number));
            Assert.Equal((last, "1", "李巡检", "消防泵", "D-1"), (spots[0].RecordId, spots[0].RecordStatus, spots[0].RecordUserName, spots[0].C_DevStoreName, spots[0].C_DevNumberCode));
            Assert.Null(spots[1].C_DevStoreCode);
            // With bMapShow set, only spot A is returned for this site.
            Assert.Equal(site.SpotA, (await service.GetAllSpotRecordAsync(new AllSpotRecordSearchModel { C_StoreCode = site.Store, bMapShow = true })).Single().C_Code);
            Assert.Equal(site.SpotA, (await service.GetAllSpotRecordAsync(new AllSpotRecordSearchModel { C_StoreCode = site.Store, C_DevStoreCode = site.Device })).Single().C_Code);

            // the inspector is assigned spot A only
            var mine = new UserSpotRecordSearchModel { userId = site.User, C_StoreCode = site.Store, bInspection = true, start = DateTime.Now.AddDays(-5), end = DateTime.Now.AddDays(-2) };
            // The window from 5 to 2 days ago holds only spot A's three-day-old abnormal record,
            // hence status "2".
            var done = (await service.GetUserSpotRecordAsync(mine)).Single();
            Assert.Equal((site.SpotA, "2"), (done.C_Code, done.RecordStatus));
            // Moving start to 2.5 days ago leaves spot A with no record in the window. The query
            // without bInspection still returns spot A.
            mine.start = DateTime.Now.AddDays(-2.5);
            Assert.Equal(site.SpotA, (await service.GetUserSpotRecordAsync(new UserSpotRecordSearchModel { userId = site.User, C_StoreCode = site.Store, start = mine.start, end = mine.end })).Single().C_Code);
        }

        [Fact]
        public async Task TasksOfToday()
        {
            var site = await RecordSite.CreateAsync(_host);
            // Spot A is inspected now and spot B yesterday, so only spot A counts as done today.
            await site.RecordAsync(_host, site.SpotA, DateTime.Now, (site.Extinguisher, "1"));
            await site.RecordAsync(_host, site.SpotB, DateTime.Today.AddDays(-1), (site.Hydrant, "1"));
            using var session = _host.SignIn(site.User);
            var service = session.Get<ITispRecordService>();

            Assert.Equal(site.SpotA, (await service.GetUserTodaySpotRecordsAsync(site.User, site.Store)).Single().C_Code);
            Assert.Equal(site.SpotB, (await service.GetUserTodayNotSpotRecordsAsync(site.User, site.Store)).Single().C_Code);
            Assert.Equal(1, await service.GetUserTodaySpotRecordCountAsync(site.User, site.Store));
            Assert.Equal(1, await service.GetUserTodayNotSpotRecordCountAsync(site.User, site.Store));
            // A store with no spots counts zero.
            Assert.Equal(0, await service.GetUserTodaySpotRecordCountAsync(site.User, Guid.NewGuid().ToString()));
        }

        [Fact]
        public async Task StoreDashboardStatistics()
        {
            var site = await RecordSite.CreateAsync(_host);
            var now = DateTime.Now;
            // The second tuple element holds the new item ids; alarm[0] is the abnormal
            // extinguisher item.
            var (_, alarm) = await site.RecordAsync(_host, site.SpotA, now, (site.Extinguisher, "0"), (site.Hydrant, "1"));
            await site.RecordAsync(_host, site.SpotB, now, (site.Hydrant, "1"));
            // An abnormal record two days back at 01:00, and below a normal one two months back.
            await site.RecordAsync(_host, site.SpotB, DateTime.Today.AddDays(-2).AddHours(1), (site.Hydrant, "0"));
            await site.RecordAsync(_host, site.SpotB, DateTime.Today.AddMonths(-2), (site.Hydrant, "1"));
            // A separate session saves a status "2" extinguisher item on the same record as the
            // alarm. This lands before the reading session opens and supplies the recovery counted
            // below.
            using (var write = _host.SignIn(site.User))
            {
                var db = write.Get<InspectionDbContext>();
                var record = db.TISP_RecordItem.Single(i => i.C_ID == alarm[0]).C_RecordCode;
                db.Add(new TISP_RecordItem { C_RecordCode = record, C_ContentCode = site.Extinguisher, C_Status = "2", D_CreateOn = now });
                await db.SaveChangesAsync();
            }
            using var session = _host.SignIn(site.User);
            var service = session.Get<ITispRecordService>();

            var days = await service.GetRecords30DaysStatisticsAsync(site.Store);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), ((string[])days.SpecificDayArray).Last());
            // Entries from index 27 on are the last three days. NormalArray holds strings and
            // AbnormalArray holds ints, so the casts must match.
            Assert.Equal(new object[] { "1", "0", "2" }, ((object[])days.NormalArray).Skip(27));
            Assert.Equal(new[] { 1, 0, 1 }, ((int[])days.AbnormalArray).Skip(27));
            var week = await service.GetAlarmRecovery7DaysStatisticsAsync(site.Store);
            Assert.Equal(7, ((string[])week.SpecificDayArray).Length);
            // The last three of seven days: alarms two days ago and today, and a recovery only
            // today from the added status "2" item.
            Assert.Equal(new[] { 1, 0, 1 }, ((int[])week.AlarmArray).Skip(4));
            Assert.Equal(new[] { 0, 0, 1 }, ((int[])week.RecoveryArray).Skip(4));
            var spots = await service.GetTodaySpotStatisticsAsync(site.Store);
            // Today spot B is normal and spot A is abnormal.
            Assert.Equal((1, 1), ((int)spots.Normal, (int)spots.Abnormal));
            var contents = await service.GetTodaySpotContentStatisticsAsync(site.Store);
            // Today's items: two normal hydrants, one abnormal extinguisher, no confirmed
            // abnormal, and one recovery.
            Assert.Equal((2, 1, 0, 1), ((int)contents.Normal, (int)contents.Abnormal, (int)contents.ConfirmAbnormal, (int)contents.Recovery));
            var months = await service.GetRecord12MonthStatisticsAsync(site.Store);
            Assert.Equal(DateTime.Today.ToString("yyyy-MM"), ((string[])months.SpecificMonthArray).Last());
            var counts = (int[])months.RecordCountArray;
            // Thirteen months, with the current month at index 12. All four records are counted,
            // and index 10 is two months ago with the one old record.
            Assert.Equal((13, 4, 1), (counts.Length, counts.Sum(), counts[10]));
        }

        [Fact]
        public async Task FullScreenSeriesOfTwelveMonths()
        {
            var site = await RecordSite.CreateAsync(_host);
            await site.RecordAsync(_host, site.SpotA, DateTime.Now, (site.Extinguisher, "1"));
            await site.RecordAsync(_host, site.SpotB, DateTime.Today.AddMonths(-1), (site.Hydrant, "1"));
            using var session = _host.SignIn(site.User);
            var db = session.Get<InspectionDbContext>();
            // One repair order on the site's device, and two maintenance rows on spot A with its
            // code passed as a string.
            db.Add(new TMTN_RepairOrder { C_ID = Guid.NewGuid().ToString(), C_Name = "漏水", C_DevStoreCode = site.Device, C_Status = "3", D_CreateOn = DateTime.Now });
            db.Add(new TMTN_DevOps { C_ID = Guid.NewGuid().ToString(), C_Name = "保养", C_SpotCode = site.SpotA.ToString(), C_Status = "1", D_CreateOn = DateTime.Now });
            db.Add(new TMTN_DevOps { C_ID = Guid.NewGuid().ToString(), C_Name = "保养", C_SpotCode = site.SpotA.ToString(), C_Status = "1", D_CreateOn = DateTime.Now });
            await db.SaveChangesAsync();
            var service = session.Get<ITispRecordService>();

            var inspection = (await service.GetRecord12MonthStatisticsFullScreenAsync(site.Store)).ToList();
            Assert.Equal(13, inspection.Count);
            // In this series x is the month and y the count as a string. Index 12 is this month
            // and index 11 last month.
            Assert.Equal((DateTime.Today.ToString("yyyy-MM"), "1"), (inspection[12].x, inspection[12].y));
            Assert.Equal("1", inspection[11].y);

            var all = (await service.GetAllDevOpsRecord12MonthStatisticsFullScreenAsync(site.Store)).ToList();
            Assert.Equal(18, all.Count);
            Assert.Equal(new[] { "点检", "维修", "维保" }, all.Select(p => p.colorField).Distinct());
            // Here the axes are swapped: y is the month and x the count, keyed by series name.
            var thisMonth = all.Where(p => p.y == DateTime.Today.ToString("yyyy-MM")).ToDictionary(p => p.colorField, p => p.x);
            Assert.Equal(("1", "1", "2"), (thisMonth["点检"], thisMonth["维修"], thisMonth["维保"]));
            Assert.DoesNotContain(all, p => p.y == DateTime.Today.AddMonths(-6).ToString("yyyy-MM"));
        }
    }
}
