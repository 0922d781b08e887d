/*
 * Runs the message service end to end through signed-in sessions from the shared InspectionHost.
 * It creates messages with attached files, edits and soft-deletes them, filters and pages them
 * with device and type names joined in, changes their status, and turns an alarm record into a
 * single message with a file. Each test builds its own GUID-based content, device, store and type
 * codes to keep its searches apart from rows written by other tests sharing the host. Every
 * assertion reads back through the same service after the awaited write it checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Licence
{
    /// <summary>
    /// The shared xUnit collection supplies the InspectionHost fixture to the constructor, and
    /// tests in one collection run one at a time.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class MessageTests
    {
        private readonly InspectionHost _host;

        public MessageTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageMessagesWithFiles()
        {
            var user = Guid.NewGuid();
            // The GUID suffix makes the content unique, so the search by C_Content can use
            // Single() and fails if the create wrote no row or several.
            var content = "停电通知" + Guid.NewGuid().ToString("N");
            // SignIn(user) makes the created message carry this id as C_CreateBy, which is
            // compared below in its string form.
            using var s = _host.SignIn(user);
            var service = s.Get<ITsysMessageService>();

            // C_CreateBy and C_Status are not set on the view model, so the values asserted next
            // must be filled in by the service.
            await service.CreateOneAsync(new TsysMessageViewModel
            {
                C_Content = content, C_Subject = "通知", C_MsgTypeCode = "MSG_TYPE_001",
                fileList = new List<MessageFileViewModel> { new() { C_Url = "/a.png", C_Type = "FILE_TYP_001" }, new() { C_Url = "/b.mp4", C_Type = "FILE_TYP_002" } },
            });
            var created = (await service.GetConditionAsync(new TsysMessageSearchModel { C_Content = content })).Single();
            // The creator is stored as the user GUID's string, and a new message starts with
            // status "1".
            Assert.Equal((user.ToString(), "1"), (created.C_CreateBy, created.C_Status));
            var files = (await service.GetByIdAsync(created.C_ID)).fileList;
            // Files come back only through GetByIdAsync here, and their order is not asserted, so
            // the URLs are sorted before comparing.
            Assert.Equal(new[] { "/a.png", "/b.mp4" }, files.Select(f => f.C_Url).OrderBy(u => u));

            // One update both removes a file by its id through DelFile and adds one through
            // fileList, so b.mp4 should survive alongside the new c.png.
            await service.UpdateAsync(created.C_ID, new TsysMessageUpdateModel
            {
                C_Content = content, C_Subject = "停电改期", C_MsgTypeCode = "MSG_TYPE_001",
                DelFile = new List<string> { files.Single(f => f.C_Url == "/a.png").C_ID },
                fileList = new List<MessageFileViewModel> { new() { C_Url = "/c.png", C_Type = "FILE_TYP_001" } },
            });
            var updated = await service.GetByIdAsync(created.C_ID);
            Assert.Equal(("停电改期", user.ToString()), (updated.C_Subject, updated.C_CreateBy));
            Assert.Equal(new[] { "/b.mp4", "/c.png" }, updated.fileList.Select(f => f.C_Url).OrderBy(u => u));
            Assert.Contains(await service.GetAllAsync(), m => m.C_ID == created.C_ID);

            // Delete is soft: the row stays readable by id with status "0" but leaves GetAllAsync.
            await service.DeleteAsync(created.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(created.C_ID)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), m => m.C_ID == created.C_ID);
            // Delete and update of an unknown id both throw a plain Exception, each with its own
            // message text, so each text is checked exactly.
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid().ToString()))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Guid.NewGuid().ToString(), new TsysMessageUpdateModel()))).Message);
        }

        [Fact]
        public async Task QueryMessagesAndSetTheirStatus()
        {
            // Fresh store, device and message type codes scope every row this test seeds and
            // searches.
            var (store, dev, type) = (Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "MSG_" + Guid.NewGuid().ToString("N"));
            using var s = _host.SignIn();
            var db = s.Get<InspectionDbContext>();
            // The assertions below expect the message search to take the device name, static URL
            // and type name from these seeded rows.
            db.AddRange(new TDEV_DevStore { C_ID = dev, C_Name = "1号空调", C_DevTempCode = "T", C_StoreCode = store, C_StaticUrl = "/dev.png" },
                new TBDM_CodeDetail { C_MainCode = "MSG_TYPE", C_Code = type, C_Name = "设备报警", C_Status = "1" });
            await db.SaveChangesAsync();
            var service = s.Get<ITsysMessageService>();
            foreach (var subject in new[] { "甲", "乙" })
            {
                // The messages carry a device code but no store code, so the store filter below
                // can only match them through the device row.
                await service.CreateOneAsync(new TsysMessageViewModel { C_Subject = subject, C_DevStoreCode = dev, C_MsgTypeCode = type, D_MsgCreateOn = DateTime.Now });
            }

            // PageSize 1 returns one row, while TotalCount is written back onto the search model
            // and still reports both matches.
            var search = new TsysMessageSearchModel { C_StoreCode = store, PageSize = 1 };
            var page = (await service.GetConditionAsync(search)).Single();
            Assert.Equal(2, search.TotalCount);
            Assert.Equal(("1号空调", "设备报警", "/dev.png"), (page.C_DevName, page.C_MsgTypeName, page.C_StaticUrl));
            var screen = await service.GetConditionScreenAsync(new TsysMessageSearchModel { MsgTypeList = new List<string> { type } });
            Assert.Equal(new[] { "甲", "乙" }.OrderBy(x => x), screen.Select(m => m.C_Subject).OrderBy(x => x));

            // Sets I_MsgStatus to 2 on the paged row. Filtering by device together with MsgStatus
            // [2] must then return exactly that row.
            await service.UpdateMsgStatusAsync(page.C_ID, 2);
            var read = (await service.GetConditionAsync(new TsysMessageSearchModel { C_DevCode = dev, MsgStatus = new List<int> { 2 } })).Single();
            Assert.Equal((page.C_ID, 2), (read.C_ID, read.I_MsgStatus));
            // An unknown id makes the status update throw rather than do nothing.
            Assert.Equal("更新失败", (await Assert.ThrowsAsync<Exception>(() => service.UpdateMsgStatusAsync(Guid.NewGuid().ToString(), 1))).Message);
        }

        [Fact]
        public async Task AnAiAlarmBecomesOneMessage()
        {
            // A random positive id, stored as text in the message's C_GenerationCode, which is how
            // the test finds the message again.
            var alarm = new AlmRecordOutput
            {
                Id = Random.Shared.NextInt64(1, long.MaxValue), Event_Name = "未戴安全帽", Device_TypeName = "摄像头", StartTime = DateTime.Today.AddHours(8),
                PanoramaId = "p1", PanoramaUrl = "/p1.jpg", RoiJson = new[] { 1, 2 }, DetectionFrameJson = new { x = 3 },
            };
            using var s = _host.SignIn();
            var service = s.Get<ITsysMessageService>();

            // Adding the same alarm twice returns true both times. The Single on the generation
            // code below then requires that only one message exists for it.
            Assert.True(await service.AddMessage(alarm));
            Assert.True(await service.AddMessage(alarm));
            // IsPagination false returns every match, so Single sees all messages for this content
            // and type rather than one page.
            var message = (await service.GetConditionAsync(new TsysMessageSearchModel { C_Content = alarm.Event_Name, MsgTypeList = new List<string> { "MSG_TYPE_024" }, IsPagination = false }))
                .Single(m => m.C_GenerationCode == alarm.Id.ToString());
            // The subject is the device type name followed by a fixed suffix, the licence code is
            // SYSTEM, the time is the alarm's StartTime and the status starts at 1.
            Assert.Equal(("摄像头报警", "SYSTEM", DateTime.Today.AddHours(8), 1), (message.C_Subject, message.C_LicenseCode, message.D_MsgCreateOn.Value, message.I_MsgStatus));
            var file = (await service.GetByIdAsync(message.C_ID)).fileList.Single();
            Assert.Equal("FILE_TYP_006", file.C_Type);
            // The alarm's image data lands in the file's C_Text as JSON with camel-case keys.
            // Nested objects stay objects, so detectionFrameJson.x reads back as 3.
            var text = JObject.Parse(file.C_Text);
            Assert.Equal(("/p1.jpg", 3), ((string)text["panoramaUrl"], (int)text["detectionFrameJson"]["x"]));
        }
    }
}
