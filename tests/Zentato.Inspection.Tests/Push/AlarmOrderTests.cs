/*
 * Exercises the alarm-order and alarm shadow record services against the shared InspectionHost
 * fixture. Each test builds its own PushSite and seeds a device message with one attachment
 * through MessageAsync. It then signs in to get services from a scoped container and checks
 * creation, refusal of duplicates, status flow with history records, edits, soft deletion,
 * statistics and shadow-record lookups. Every query filters on the test's own fresh GUIDs, so
 * counts such as Single or TotalCount only look at rows that test seeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Service.MTN.Interface;

namespace Zentato.Inspection.Tests.Push
{
    /// <summary>
    /// Joining the named collection makes xUnit inject the one shared InspectionHost. It also runs
    /// these tests one after another with the other classes in that collection, not in parallel.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class AlarmOrderTests
    {
        /// <summary>
        /// Fixture used both to seed rows directly and to open signed-in scopes whose services act
        /// as a given user.
        /// </summary>
        private readonly InspectionHost _host;

        public AlarmOrderTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>A device message with an attachment, as alarm orders are opened on.</summary>
        private async Task<string> MessageAsync(PushSite site, DateTime? createOn = null)
        {
            // The message id is a string GUID. It is written into C_MessageCode of the attachment
            // row so the file belongs to this message.
            var id = Guid.NewGuid().ToString();
            // createOn lets a caller backdate the message and falls back to the current time. The
            // attachment always gets the current time.
            await site.AddAsync(_host,
                new TSYS_Message { C_ID = id, C_DevStoreCode = site.Device, C_MsgTypeCode = "MSG_TYPE_001", C_Content = "温度过高", C_Status = "1", D_CreateOn = createOn ?? DateTime.Now },
                new TSYS_MessageFile { C_ID = Guid.NewGuid().ToString(), C_MessageCode = id, C_Url = "msg.jpg", C_Status = "1", D_CreateOn = DateTime.Now });
            // Callers pass this id as C_MessageCode when they open alarm orders on the message.
            return id;
        }

        /// <summary>
        /// The params array becomes fileList, which is an empty list when no files are given.
        /// C_ExamineBy starts as an empty string.
        /// </summary>
        private static AddAlarmOrderViewModel Report(string message, params AlarmOrderFile[] files) => new AddAlarmOrderViewModel
        {
            C_Name = "温度报警", C_PushMsgResultCode = "r", C_MessageCode = message, C_ExamineBy = "", fileList = files.ToList(),
        };

        [Fact]
        public async Task CreateAlarmOrder()
        {
            var site = await PushSite.CreateAsync(_host);
            var message = await MessageAsync(site);
            // The using declaration disposes the signed-in scope when the test ends. Everything
            // the service creates in it is attributed to the site's mailer.
            using var s = _host.SignIn(site.Mailer);
            var service = s.Get<ITmtnAlarmOrderService>();

            // The same view object is kept so the duplicate attempt at the end sends identical
            // data.
            var view = new AlarmOrderViewModel { C_Name = "温度报警", C_PushMsgResultCode = "r", C_MessageCode = message, C_ExamineBy = "" };
            await service.CreateOneAsync(view);
            // Single also asserts that exactly one order exists for the message.
            var order = (await service.GetAlarmOrderList(new AlarmOrderSearchModel { C_MessageCode = message })).Single();
            // The list row is joined with the device, store, creator and message, so the device
            // name and content come from the seeded site and MessageAsync. A new order has status
            // "1".
            Assert.Equal(("温度报警", "1", "冷水机", site.Store.ToString(), "李工", "温度过高"), (order.C_Name, order.C_Status, order.C_DevName, order.C_StoreCode, order.C_CreateName, order.C_Content));
            // The search combines the site license as store name, a partial order name and today's
            // start time. It must still find exactly this order.
            Assert.Single(await service.GetAlarmOrderList(new AlarmOrderSearchModel { C_StoreName = site.License, C_Name = "温度", BeginTime = DateTime.Today }));
            // A second order on the same message must be refused with the duplicate error text.
            await PushSite.Fails("报警记录已存在", () => service.CreateOneAsync(view));
        }

        [Fact]
        public async Task ReportAlarmHandling()
        {
            var site = await PushSite.CreateAsync(_host);
            var message = await MessageAsync(site);
            using var s = _host.SignIn(site.Mailer);
            var service = s.Get<ITmtnAlarmOrderService>();

            // CreateOrderAsync opens the order and writes its first handling record with the given
            // attachment in the same call.
            var order = await service.CreateOrderAsync(Report(message, new AlarmOrderFile { C_Name = "现场", C_Url = "a.jpg", C_Type = "1" }));
            // Records are looked up by the order's id, and exactly one exists right after
            // reporting.
            var record = (await service.GetAlarmOrderRecordList(new AlarmOrderSearchModel { C_ID = order.C_ID })).Single();
            Assert.Equal(("上报处理报警", "温度报警", "李工"), (record.C_Record, record.C_AlarmOrderName, record.C_CreateName));
            Assert.Equal("a.jpg", record.fileList.Single().C_Url);
            // A search by device, store code and store name must reach the same record through the
            // order's device.
            var byDevice = new AlarmOrderSearchModel { C_DevCode = site.Device, C_StoreCode = site.Store.ToString(), C_StoreName = site.License };
            Assert.Equal(record.C_ID, (await service.GetAlarmOrderRecordList(byDevice)).Single().C_ID);
            // A device code that matches nothing gives an empty list, not an error.
            Assert.Empty(await service.GetAlarmOrderRecordList(new AlarmOrderSearchModel { C_DevCode = Guid.NewGuid().ToString() }));
            // Reporting again on the same message is refused even with no attachments.
            await PushSite.Fails("报警记录已存在", () => service.CreateOrderAsync(Report(message)));

            // an attachment that can't be stored undoes the order and its record
            var other = await MessageAsync(site);
            // This attachment has no C_Name. ThrowsAnyAsync accepts whatever exception type the
            // failure raises.
            await Assert.ThrowsAnyAsync<Exception>(() => service.CreateOrderAsync(Report(other, new AlarmOrderFile { C_Url = "b.jpg", C_Type = "1" })));
            // No order remains for the second message, so its insert was undone along with the
            // failed attachment.
            Assert.Empty(await service.GetAlarmOrderList(new AlarmOrderSearchModel { C_MessageCode = other }));
            // The attachment table is read directly through the DbContext, filtered by URL and
            // creator, to confirm nothing was kept.
            Assert.Empty(s.Get<InspectionDbContext>().TMTN_AlarmHandleRecordApp.Where(a => a.C_Url == "b.jpg" && a.C_CreateBy == site.Mailer.ToString()));
        }

        [Fact]
        public async Task MoveAlarmOrderThroughStatuses()
        {
            var site = await PushSite.CreateAsync(_host);
            var message = await MessageAsync(site);
            using var s = _host.SignIn(site.Mailer);
            var service = s.Get<ITmtnAlarmOrderService>();
            // The order starts with no attachments, so the only file in the history is the one
            // added in the next step.
            var order = await service.CreateOrderAsync(Report(message));

            // The mailer moves the order to status "2" and attaches a file to that step's record.
            await service.OrderFlowAsync(order.C_ID, new UpdateAlarmOrderViewModel { C_Status = "2", C_Record = "已确认", fileList = new List<AlarmOrderFile> { new AlarmOrderFile { C_Name = "处理", C_Url = "c.jpg", C_Type = "1" } } });
            // A second scope signed in as the WeChat user performs the next step and is disposed
            // right after it.
            using (var other = _host.SignIn(site.WeChatUser))
            {
                await other.Get<ITmtnAlarmOrderService>().OrderFlowAsync(order.C_ID, new UpdateAlarmOrderViewModel { C_Status = "4", C_Record = "已处理" });
            }

            var detail = await service.GetByIdAsync(order.C_ID);
            // The examiner name is checked too, and it must match the mailer's.
            Assert.Equal(("4", site.Mailer.ToString(), "李工"), (detail.C_Status, detail.C_ExamineBy, detail.C_ExamineName));   // the first examiner stays
            // History is ordered oldest first: the initial report record, then one record for each
            // flow step.
            Assert.Equal(new[] { "上报处理报警", "已确认", "已处理" }, detail.historyRecord.Select(r => r.C_Record));
            // Index 1 is the status "2" step, the only one given a file.
            Assert.Equal("c.jpg", detail.historyRecord[1].fileList.Single().C_Url);
            // messageFile exposes the attachment that MessageAsync stored on the source message.
            Assert.Equal("msg.jpg", detail.messageFile.Single().C_Url);
            // Querying attachments by a record id returns the same file that the detail view
            // nested under that record.
            Assert.Equal("c.jpg", (await service.GetAlarmOrderRecordAppList(detail.historyRecord[1].C_ID)).Single().C_Url);
            // An unknown order id fails with the not-found text.
            await PushSite.Fails("没有此数据", () => service.OrderFlowAsync("none", new UpdateAlarmOrderViewModel()));
        }

        [Fact]
        public async Task EditAndDeleteAlarmOrder()
        {
            var site = await PushSite.CreateAsync(_host);
            var message = await MessageAsync(site);
            using var s = _host.SignIn(site.Mailer);
            var service = s.Get<ITmtnAlarmOrderService>();
            var order = await service.CreateOrderAsync(Report(message));

            // UpdateAsync changes name, remark and status in one call.
            await service.UpdateAsync(order.C_ID, new AlarmOrderViewModel { C_Name = "压力报警", C_Remark = "已通知", C_Status = "3" });
            var edited = await service.GetByMessageCodeAsync(message);
            // The examiner becomes the updating user, even though the order was created with an
            // empty C_ExamineBy.
            Assert.Equal(("压力报警", "已通知", "3", site.Mailer.ToString()), (edited.C_Name, edited.C_Remark, edited.C_Status, edited.C_ExamineBy));

            // Deletion is soft: GetByIdAsync then returns null, but a list query for status "0"
            // still finds the row.
            await service.DeleteAsync(order.C_ID);
            Assert.Null(await service.GetByIdAsync(order.C_ID));
            Assert.Single(await service.GetAlarmOrderList(new AlarmOrderSearchModel { C_MessageCode = message, C_Status = "0" }));
            // Update and delete report a missing id with different error texts, so each is matched
            // separately.
            await PushSite.Fails("没有此数据", () => service.UpdateAsync("none", new AlarmOrderViewModel()));
            await PushSite.Fails("数据库中没有此数据", () => service.DeleteAsync("none"));
        }

        [Fact]
        public async Task AlarmOrderStatistics()
        {
            var site = await PushSite.CreateAsync(_host);
            var store = site.Store.ToString();
            // Orders are inserted as entities, bypassing the service, so each can get any status
            // and a creation date shifted by the given number of days.
            TMTN_AlarmOrder Order(string message, string status, int days) => new TMTN_AlarmOrder
            {
                C_ID = Guid.NewGuid().ToString(), C_Name = "报警", C_PushMsgResultCode = "r", C_MessageCode = message, C_ExamineBy = "", C_Status = status, C_CreateBy = "u", D_CreateOn = DateTime.Now.AddDays(days),
            };
            // Four orders: status "1" today, status "2" today, status "2" yesterday, and status
            // "5" a hundred days ago. Each gets its own new message.
            await site.AddAsync(_host, Order(await MessageAsync(site), "1", 0), Order(await MessageAsync(site), "2", 0), Order(await MessageAsync(site), "2", -1),
                Order(await MessageAsync(site), "5", -100));
            // Signing in without a user is enough, because statistics are read per store code.
            using var s = _host.SignIn();
            var service = s.Get<ITmtnAlarmOrderService>();

            var all = await service.GetAlarmOrderStatisticsAsync(store);
            // Over all time: one status "1" order counts as Approval, two status "2" orders as
            // Confirm, and the status "5" order as Cancel.
            Assert.Equal((1, 2, 1), ((int)all.Approval, (int)all.Confirm, (int)all.Cancel));
            // Passing 1 narrows the window. Both status "2" orders (today and yesterday) stay, and
            // the order from a hundred days back drops out.
            var lastMonth = await service.GetAlarmOrderStatisticsAsync(store, 1);
            Assert.Equal((2, 0), ((int)lastMonth.Confirm, (int)lastMonth.Cancel));
            var bySearch = await service.AlarmOrderStatistics(new AlarmOrderSearchModel { C_StoreCode = store, IsPagination = false });
            // The search-model variant gives the same counts without pagination. None of the
            // seeded orders counts as Complete.
            Assert.Equal((1, 2, 1, 0), ((int)bySearch.Approval, (int)bySearch.Confirm, (int)bySearch.Cancel, (int)bySearch.Complete));
            // An unknown store yields zero, not an error.
            Assert.Equal(0, (await service.AlarmOrderStatistics(new AlarmOrderSearchModel { C_StoreCode = Guid.NewGuid().ToString() })).Confirm);
        }

        [Fact]
        public async Task QueryAlarmShadowRecords()
        {
            var site = await PushSite.CreateAsync(_host);
            // The service-type code is "CS" plus 16 hex characters of a GUID, unique per run. The
            // result code is a GUID shared by both records.
            var (camera, type, result) = (Guid.NewGuid().ToString(), "CS" + Guid.NewGuid().ToString("N").Substring(0, 16), Guid.NewGuid().ToString());
            // The camera row and the CAMERA_SERVICE code detail supply the camera name,
            // service-type name and value joined into the query results.
            await site.AddAsync(_host, new TVMC_Camera { C_ID = camera, C_Name = "大厅摄像头", C_Status = "1", D_CreateOn = DateTime.Now },
                new TBDM_CodeDetail { C_MainCode = "CAMERA_SERVICE", C_Code = type, C_Name = "录像服务", C_Value = "rtsp", C_Status = "1", D_CreateOn = DateTime.Now });
            using var s = _host.SignIn();
            var service = s.Get<ImtnAlarmShadowRecordService>();
            // Two records of kinds "1" and "2" are stored under the same result code.
            foreach (var kind in new[] { "1", "2" })
            {
                await service.CreateOneAsync(new AlarmShadowRecordModel { C_PushMsgResultCode = result, C_CameraCode = camera, C_CameraServiceType = type, C_DevStoreCode = site.Device, C_RecordUrl = "v" + kind + ".mp4", C_Type = kind });
            }

            // Filtering by result code and kind "1" leaves exactly the first record.
            var found = (await service.GetConditionAsync(new AlarmShadowRecordSearch { C_PushMsgResultCode = result, C_Type = "1" })).Single();
            Assert.Equal(("v1.mp4", "大厅摄像头", "录像服务", "rtsp"), (found.C_RecordUrl, found.C_CameraName, found.C_CameraServiceTypeName, found.C_Value));
            // The search by device and service type matches both records. PageSize 1 returns one
            // row, and the total is written back into search.TotalCount.
            var search = new AlarmShadowRecordSearch { C_DevCode = site.Device, C_CameraServiceType = type, PageSize = 1 };
            Assert.Single(await service.GetConditionAsync(search));
            Assert.Equal(2, search.TotalCount);
        }
    }
}
