/*
 * Runs the record-item alarm workflow and its queries against the shared host. Each test seeds a
 * RecordSite and writes records directly with RecordSite.RecordAsync, so every item's status and
 * time are fixed. As these tests use the codes, items start as "0" (abnormal) or "1" (normal), and
 * confirm, recover and cancel lead to "3", "2" and "4". Confirming adds a new item to the original
 * item's chain instead of only editing it. The record's own status follows its items: "2" with
 * unhandled alarms, "3" once one is confirmed, and "1" when none is left open.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Tests.Record
{
    [Collection(InspectionCollection.Name)]
    public class RecordItemTests
    {
        private readonly InspectionHost _host;

        public RecordItemTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Builds the remark-and-files model that the confirm, cancel and recover actions all take.
        /// </summary>
        private static TispRecoveryRecordItemAlarmUpdateViewModel Note(string remark, params string[] files) =>
            new TispRecoveryRecordItemAlarmUpdateViewModel { C_Remark = remark, FilePaths = files };

        [Fact]
        public async Task AlarmWorkflowOfARecordItem()
        {
            var site = await RecordSite.CreateAsync(_host);
            // Both items are abnormal, so RecordAsync writes the record with status "2".
            var (record, items) = await site.RecordAsync(_host, site.SpotA, DateTime.Now.AddMinutes(-5), (site.Extinguisher, "0"), (site.Hydrant, "0"));
            // A fresh Guid with no user row; the sign-in only stamps it as creator and updater.
            var manager = Guid.NewGuid();
            using var session = _host.SignIn(manager);
            var service = session.Get<ITispRecordItemService>();
            var records = session.Get<ITispRecordService>();

            await service.ConfirmRecordItemAlarmAsync(items[0], Note("已确认", "c.png"));
            // Confirming one alarm moves the record to "3", and cancelling the other leaves it at
            // "3".
            Assert.Equal("3", (await records.GetByIdAsync(record)).C_Status);
            await service.CancelRecordItemAlarmAsync(items[1], Note("误报"));
            Assert.Equal("3", (await records.GetByIdAsync(record)).C_Status);

            var chain = (await service.GetRecordItemByIdAsync(items[0])).ToList();
            // The chain is the original "0" item followed by the new "3" item. The new item is
            // created by the manager with the note's remark, and the original gets a last-updated
            // stamp.
            Assert.Equal(new[] { "0", "3" }, chain.Select(i => i.C_Status));
            Assert.Equal((manager, "已确认"), (chain[1].C_CreateBy, chain[1].C_Remark));
            Assert.Equal((manager, true), (chain[0].C_LastUpdatedBy.Value, chain[0].D_LastUpdatedOn.HasValue));
            // The note's image is attached to the new item, with the same status "3".
            Assert.Equal(("c.png", "3"), (chain[1].RecordImageList.Single().C_ImageURL, chain[1].RecordImageList.Single().RecordImageStatus));

            // Recovery targets the confirmed item's id (chain[1]), not the original item.
            await service.RecoveryRecordItemAlarmAsync(chain[1].C_ID, Note("已更换", "r.png"));
            // With no open alarm left, the record goes back to "1".
            Assert.Equal("1", (await records.GetByIdAsync(record)).C_Status);
            Assert.Equal("2", await service.GetRecordItemNewStatusByRecordCode(record, site.Extinguisher));
            Assert.Equal("4", await service.GetRecordItemNewStatusByRecordCode(record, site.Hydrant));
            // GetRecordItemNewStatusByRecordCode gives each content's newest status, and an empty
            // string for a content the record does not have.
            Assert.Equal("", await service.GetRecordItemNewStatusByRecordCode(record, Guid.NewGuid()));
            var pushed = session.Get<InspectionDbContext>().TSYS_Message.Where(m => m.C_DevStoreCode == site.Device).OrderBy(m => m.D_CreateOn).Select(m => m.C_MsgTypeCode);
            // Three actions leave three messages for the spot's device, checked in creation order.
            Assert.Equal(new[] { "MSG_TYPE_004", "MSG_TYPE_005", "MSG_TYPE_005" }, pushed);

            var missing = Guid.NewGuid();
            // Each action has its own not-found message, so all three are pinned separately.
            Assert.Equal("取消失败，没有此巡检内容记录", (await Assert.ThrowsAsync<Exception>(() => service.CancelRecordItemAlarmAsync(missing, Note("")))).Message);
            Assert.Equal("更新失败，没有此巡检内容记录", (await Assert.ThrowsAsync<Exception>(() => service.RecoveryRecordItemAlarmAsync(missing, Note("")))).Message);
            Assert.Equal("确认失败，没有此巡检内容记录", (await Assert.ThrowsAsync<Exception>(() => service.ConfirmRecordItemAlarmAsync(missing, Note("")))).Message);
        }

        [Fact]
        public async Task UpdateAndQueryRecordItems()
        {
            var site = await RecordSite.CreateAsync(_host);
            // Only the extinguisher is abnormal; the hydrant item is normal from the start.
            var (record, items) = await site.RecordAsync(_host, site.SpotA, DateTime.Now.AddMinutes(-5), (site.Extinguisher, "0"), (site.Hydrant, "1"));
            using var session = _host.SignIn(site.User);
            var service = session.Get<ITispRecordItemService>();
            // The image is added through the image service onto the hydrant item; it later appears
            // in that item's RecordImageList.
            await session.Get<ITispRecordImageService>().CreateOneAsync(new TispRecordImageViewModel { C_RecordItemCode = items[1], C_ImageUrl = "h.png", C_Status = "1" });
            // Recovery applies directly to an unconfirmed abnormal item as well.
            await service.RecoveryRecordItemAlarmAsync(items[0], Note("已更换"));

            await service.UpdateRecordItemAsync(items[1], new TispRecordItemUpdateViewModel { C_Remark = "红外复核", C_Status = "1" });
            Assert.Equal("更新失败，没有此巡检内容记录", (await Assert.ThrowsAsync<Exception>(() => service.UpdateRecordItemAsync(Guid.NewGuid(), new TispRecordItemUpdateViewModel()))).Message);

            // One current item per content, joined with spot and creator names. The extinguisher
            // now shows its recovered status and the recovery remark.
            var current = (await service.GetRecordsConditionAsync(record)).ToList();
            Assert.Equal(new[] { ("灭火器", "2", "已更换"), ("消防栓", "1", "红外复核") }, current.Select(i => (i.ContentName, i.C_Status, i.C_Remark)));
            Assert.Equal(("配电房", "A1", "李巡检", "h.png"), (current[1].SpotName, current[1].SpotNumber, current[1].CreateByName, current[1].RecordImageList.Single().C_ImageURL));
            var grouped = await service.GetRecordItemsByRecordIdAsync(record);
            // Grouped by content: the extinguisher's chain "0,2" and the hydrant's "1". The
            // strings are sorted so group order does not matter.
            Assert.Equal(new[] { "0,2", "1" }, grouped.Select(g => string.Join(",", g.Select(i => i.C_Status))).OrderBy(s => s));
            Assert.Equal(new[] { "0", "2" }, (await service.GetRecordItemByIdAsync(items[0])).Select(i => i.C_Status));
            // An unknown id yields an empty list instead of an exception.
            Assert.Empty(await service.GetRecordItemByIdAsync(Guid.NewGuid()));
        }

        [Fact]
        public async Task AlarmListsAndCounts()
        {
            var site = await RecordSite.CreateAsync(_host);
            var (_, first) = await site.RecordAsync(_host, site.SpotA, DateTime.Now.AddHours(-3), (site.Extinguisher, "0"), (site.Hydrant, "0"));
            var (_, second) = await site.RecordAsync(_host, site.SpotB, DateTime.Now.AddHours(-2), (site.Hydrant, "0"));
            // Three records: two alarms at A, one alarm at B, and a later normal record at A.
            var (normal, _) = await site.RecordAsync(_host, site.SpotA, DateTime.Now.AddHours(-1), (site.Extinguisher, "1"));
            using var session = _host.SignIn(site.User);
            var service = session.Get<ITispRecordItemService>();
            await service.RecoveryRecordItemAlarmAsync(first[0], Note("修好"));
            await service.CancelRecordItemAlarmAsync(second[0], Note("误报"));
            // After these three actions, only the confirmed hydrant alarm at A is still open.
            await service.ConfirmRecordItemAlarmAsync(first[1], Note("确认"));

            var store = new TispRecordAlarmSearchModel { C_StoreCode = site.Store };
            // The open-alarm query also writes the match count into the search model's TotalCount.
            var open = (await service.GetAlarmRecordsAsync(store)).Single();
            Assert.Equal(("消防栓", "3", 1), (open.ContentName, open.C_Status, store.TotalCount));
            Assert.Equal(1, await service.GetAlarmRecordsCountAsync(store));
            // All three reported alarms match this search, but PageSize 2 caps the returned rows
            // while TotalCount stays 3.
            var reported = new TispRecordAlarmSearchModel { C_StoreCode = site.Store, PageSize = 2 };
            Assert.Equal(2, (await service.GetAlarmRecordListAsync(reported)).Count());
            Assert.Equal(3, reported.TotalCount);
            // SpotId alone, with no store code, narrows the list to spot B's single alarm.
            Assert.Single(await service.GetAlarmRecordListAsync(new TispRecordAlarmSearchModel { SpotId = site.SpotB.ToString() }));
            Assert.Empty(await service.GetAlarmRecordListAsync(new TispRecordAlarmSearchModel { C_StoreCode = site.Store, UpdateUserId = Guid.NewGuid().ToString() }));
            var eliminated = new TispRecordAlarmSearchModel { C_StoreCode = site.Store };
            // The eliminated list holds the recovered "2" item and the cancelled "4" item.
            Assert.Equal(new[] { "2", "4" }, (await service.GetAlarmRecoveryRecordsAsync(eliminated)).Select(i => i.C_Status).OrderBy(s => s));
            Assert.Equal((2, 2), (eliminated.TotalCount, await service.GetAlarmRecoveryRecordsCountAsync(eliminated)));
            Assert.Equal(0, await service.GetAlarmRecordsCountAsync(new TispRecordAlarmSearchModel { C_StoreCode = site.Store, CreateUserId = Guid.NewGuid().ToString() }));

            // Looked up by spot A's QR code within its store, the spot's security status reflects
            // its open confirmed alarm.
            var byCode = (await service.GetAlarmRecordsByQRCodeAsync(site.QRCodeA, site.Store)).Single();
            Assert.Equal(("配电房", "A1", "3", site.Store), (byCode.SpotName, byCode.SpotNumber, byCode.SecurityStatus, byCode.C_StoreCode));
            Assert.Empty(await service.GetAlarmRecordsByQRCodeAsync(site.QRCodeA, Guid.NewGuid().ToString()));
            // The newest record at spot A is the later normal one, so its status is "1".
            var latest = (await service.GetNewRecordByQRCodeAsync(site.QRCodeA, site.Store)).Single();
            Assert.Equal((normal, "1"), (latest.C_RecordCode, latest.SecurityStatus));

            // what the spot's app view hides: contents with an open alarm at the spot
            var repository = session.Get<ITispRecordItemRepository>();
            // The hydrant has one open alarm at A; the extinguisher's alarm was recovered, so it
            // has none.
            Assert.Equal((1, 0), (await repository.GetContentAlarmCout(site.Hydrant, site.SpotA), await repository.GetContentAlarmCout(site.Extinguisher, site.SpotA)));
        }

        [Fact]
        public async Task FireSafetyReportDataOfAPeriod()
        {
            var site = await RecordSite.CreateAsync(_host);
            // 09:00 today, so each day offset lands well inside its calendar day.
            var day = DateTime.Today.AddHours(9);
            var (first, found) = await site.RecordAsync(_host, site.SpotA, day.AddDays(-5), (site.Extinguisher, "0"), (site.Hydrant, "1"));
            await site.RecordAsync(_host, site.SpotA, day.AddDays(-1), (site.Extinguisher, "1"));
            await site.RecordAsync(_host, site.SpotB, day.AddDays(-3), (site.Hydrant, "0"));
            // The record ten days back falls before the period start, so it counts in none of the
            // reports below.
            await site.RecordAsync(_host, site.SpotB, day.AddDays(-10), (site.Hydrant, "1"));
            using var session = _host.SignIn(site.User);
            var service = session.Get<ITispRecordItemService>();
            await service.RecoveryRecordItemAlarmAsync(found[0], Note("已更换"));
            // The period runs from six days ago to today at midnight, seven calendar days in all.
            DateTime start = DateTime.Today.AddDays(-6), end = DateTime.Today;

            var overview = (await service.GetFirePreventionWeekRecordAsync(start, end, site.Store)).ToList();
            // One row per spot and content inspected in the period: A with the extinguisher, A
            // with the hydrant, and B with the hydrant.
            Assert.Equal(3, overview.Count);
            var extinguisher = overview.Single(r => r.ContentName == "灭火器");
            // The extinguisher was inspected twice, at -5 and -1 days. It counts one abnormal
            // result even though that result was later recovered, and its last result is the
            // normal one from yesterday.
            Assert.Equal((2, 1, "1", day.AddDays(-1)), (extinguisher.InspectionTimes, extinguisher.AbnormalTimes, extinguisher.LastStatus, extinguisher.LastInspectionTime));
            // For B1, only the record from three days ago is in range.
            Assert.Equal((1, 1, "0"), overview.Where(r => r.SpotNumber == "B1").Select(r => (r.InspectionTimes, r.AbnormalTimes, r.LastStatus)).Single());

            var facility = (await service.GetFireFightingFacilitiesAsync(start, end, site.Store)).Single();
            // Only the device bound to spot A appears. It has two inspections in range, one
            // abnormal, one recovery and no open alarm.
            Assert.Equal(("消防泵", "配电房", 2, 1, 1, 0), (facility.DevStoreName, facility.SpotName, facility.InspectionTimes, facility.AbnormalTimes, facility.RecoveryTimes, facility.OpenAlarmCount));

            var plan = (await service.GetFireInspectionRecordAsync(start, end, site.Store)).ToList();
            // PlanDays is 7 for this seven-day period. B has no assigned inspector, so its
            // Inspectors is an empty string.
            Assert.Equal(new[] { ("A1", "李巡检", 7, 2), ("B1", "", 7, 1) }, plan.Select(p => (p.SpotNumber, p.Inspectors, p.PlanDays, p.InspectionTimes)));
            Assert.Equal(new[] { day.AddDays(-5).ToString("yyyy-MM-dd"), day.AddDays(-1).ToString("yyyy-MM-dd") }, plan[0].InspectedDays);

            var form = await service.HiddenDangerRectificationAcceptanceForm(start, end, site.Store);
            // Two abnormal items fall in the period (A at -5 days, B at -3 days); only A's item
            // was rectified.
            Assert.Equal(("一号店", 2, 1, 1), (form.StoreName, form.Total, form.Rectified, form.Unrectified));
            var rectified = form.Items.Single(i => i.RectifiedOn.HasValue);
            Assert.Equal(("配电房", "灭火器", "2", "李巡检", "已更换"), (rectified.SpotName, rectified.ContentName, rectified.Status, rectified.RectifiedBy, rectified.RectifyRemark));
            // The unrectified item keeps its original "0" status.
            Assert.Equal(("仓库", "0"), form.Items.Where(i => !i.RectifiedOn.HasValue).Select(i => (i.SpotName, i.Status)).Single());

            var orders = (await service.GetInspectionWorkOrderAsync(start, end, site.Store, null)).ToList();
            // One work order per record in range, in time order: A at -5 days, B at -3 days, A at
            // -1 day.
            Assert.Equal(new[] { "配电房", "仓库", "配电房" }, orders.Select(o => o.SpotName));
            Assert.Equal((first, "消防泵", "李巡检", 2, 1), (orders[0].RecordId, orders[0].DevStoreName, orders[0].UserName, orders[0].ItemCount, orders[0].AbnormalCount));
            // Passing the device keeps only the records of the spot it is bound to, which is A's
            // two records.
            Assert.Equal(2, (await service.GetInspectionWorkOrderAsync(start, end, site.Store, site.Device)).Count());
        }
    }
}
