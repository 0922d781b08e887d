/*
 * Drives the push-message service end to end. A pushed alarm is stored as a message with its files
 * and one push-result row for each matching recipient. WeChat template messages are read back
 * through PushSite, and report-type messages are also published to a RabbitMQ exchange. The rules
 * test builds PushMsgService itself with a configuration that turns IsSendEmail off, then drains a
 * temporary queue bound to the configured exchange and routing key. Record pushes are checked for
 * a spot bound to one device, a spot bound to two devices, and a spot with no device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using Xunit;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Push
{
    [Collection(InspectionCollection.Name)]
    public class PushMessageTests
    {
        private readonly InspectionHost _host;

        public PushMessageTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task PushAlarmByEmailAndWeChat()
        {
            var site = await PushSite.CreateAsync(_host);
            // Three recipient rows: the mailer by push type 001 and the WeChat user by push type
            // 002 for MSG_TYPE_001, plus a mailer row for MSG_TYPE_002 that this push must not
            // reach.
            await site.AddAsync(_host, site.To(site.Mailer, "MSG_TYPE_001", "PUSH_TYPE_001"), site.To(site.WeChatUser, "MSG_TYPE_001", "PUSH_TYPE_002"),
                site.To(site.Mailer, "MSG_TYPE_002", "PUSH_TYPE_001"));
            using var s = _host.SignIn(site.Mailer);
            var push = s.Get<IPushMsgService>();

            var file = new MessageFile { Type = "1", Url = "alarm.jpg", Text = "现场" };
            // The call returns true when the push went through. The attachment is stored against
            // the new message.
            Assert.True(await push.PushAlarmMsgAsync(new TpushMsgModel { C_DevStoreCode = site.Device, C_MsgTypeCode = "MSG_TYPE_001", Msg = "温度过高", Subject = "冷水机报警", FileList = new List<MessageFile> { file } }, "冷水机报警"));

            var db = s.Get<InspectionDbContext>();
            // The site's device is fresh, so exactly one message exists for it.
            var message = db.TSYS_Message.Single(m => m.C_DevStoreCode == site.Device);
            // I_MsgStatus is 1 after a push that was actually sent.
            Assert.Equal(("MSG_TYPE_001", 1, "冷水机报警"), (message.C_MsgTypeCode, message.I_MsgStatus, message.C_Subject));
            Assert.Equal("alarm.jpg", db.TSYS_MessageFile.Single(f => f.C_MessageCode == message.C_ID).C_Url);
            // Ordering by push type code puts the mailer's PUSH_TYPE_001 row first. The
            // MSG_TYPE_002 recipient gets no row, leaving exactly two.
            var results = db.TMTN_PushMsgResult.Where(r => r.C_MessageCode == message.C_ID).OrderBy(r => r.C_PushTypeCode).ToList();
            Assert.Equal(new[] { site.Mailer.ToString(), site.WeChatUser.ToString() }, results.Select(r => r.C_PushMsgToCode));
            Assert.Equal("李工", JObject.Parse(results[0].C_Content)["UserName"]);   // the signed-in reporter

            // Exactly one WeChat template message was sent, to the one WeChat recipient.
            var sent = (await site.WeChatMessagesAsync(_host)).Single();
            // Template fields carry the device name and the message text.
            Assert.Equal("冷水机", (string)sent["data"]["thing1"]["value"]);
            Assert.Equal("温度过高", (string)sent["data"]["phrase6"]["value"]);
            Assert.Equal("wx-inspection-mini", (string)sent["miniprogram"]["appid"]);
            // The mini-program page path carries the new message id.
            Assert.Contains(message.C_ID, (string)sent["miniprogram"]["pagepath"]);
        }

        [Fact]
        public async Task PushAlarmRules()
        {
            var site = await PushSite.CreateAsync(_host);
            // The only recipient for MSG_TYPE_012 is the WeChat user by push type 002.
            await site.AddAsync(_host, site.To(site.WeChatUser, "MSG_TYPE_012", "PUSH_TYPE_002"));
            // A second site with no recipient rows.
            var bare = await PushSite.CreateAsync(_host);
            using var s = _host.SignIn(site.Mailer);
            var config = s.Get<IConfiguration>();

            // an unknown device is refused
            Assert.False(await s.Get<IPushMsgService>().PushAlarmMsgAsync(new TpushMsgModel { C_DevStoreCode = Guid.NewGuid().ToString(), C_MsgTypeCode = "MSG_TYPE_001" }));

            // a report (MSG_TYPE_012) also goes to RabbitMQ; with IsSendEmail off nothing goes to WeChat, the rows are stored all the same
            var factory = new ConnectionFactory { HostName = config["RabbitMQ:HostName"] };
            // The test opens its own RabbitMQ connection to watch what the service publishes.
            await using var connection = await factory.CreateConnectionAsync();
            await using var channel = await connection.CreateChannelAsync();
            // Declaring the exchange before binding makes sure it exists. The same durable direct
            // declaration is accepted if it already exists.
            await channel.ExchangeDeclareAsync(config["RabbitMQ:Exchange"], ExchangeType.Direct, durable: true);
            // Declaring with no arguments creates a server-named, exclusive, auto-deleted queue
            // for this connection only.
            var queue = (await channel.QueueDeclareAsync()).QueueName;
            // The binding must exist before the pushes. A direct exchange delivers only to queues
            // bound with the matching routing key.
            await channel.QueueBindAsync(queue, config["RabbitMQ:Exchange"], config["RabbitMQ:RoutingKey"]);

            // Sources added later win, so IsSendEmail reads false while every other setting comes
            // from the host configuration.
            var noSend = new ConfigurationBuilder().AddConfiguration(config).AddInMemoryCollection(new Dictionary<string, string> { ["IsSendEmail"] = "false" }).Build();
            // ActivatorUtilities takes the given configuration for the IConfiguration parameter
            // and resolves the other constructor parameters from the scope.
            var push = ActivatorUtilities.CreateInstance<PushMsgService>(s.Get<IServiceProvider>(), (IConfiguration)noSend);
            Assert.True(await push.PushAlarmMsgAsync(new TpushMsgModel { C_DevStoreCode = site.Device, C_MsgTypeCode = "MSG_TYPE_012" }, "检验报告", new RabbitMQModel()));
            // a device with no recipients: the report goes to RabbitMQ all the same
            Assert.True(await push.PushAlarmMsgAsync(new TpushMsgModel { C_DevStoreCode = bare.Device, C_MsgTypeCode = "MSG_TYPE_012" }, "检验报告", new RabbitMQModel()));

            // With sending off, the message keeps status 0, still gets its one result row, and
            // nothing reaches WeChat.
            var message = s.Get<InspectionDbContext>().TSYS_Message.Single(m => m.C_DevStoreCode == site.Device);
            Assert.Equal(0, message.I_MsgStatus);
            Assert.Single(s.Get<InspectionDbContext>().TMTN_PushMsgResult.Where(r => r.C_MessageCode == message.C_ID));
            Assert.Empty(await site.WeChatMessagesAsync(_host));
            var reports = new[] { message.C_ID, s.Get<InspectionDbContext>().TSYS_Message.Single(m => m.C_DevStoreCode == bare.Device).C_ID };
            var sent = new List<JObject>();
            // Polling runs at most 50 times and stops once both report ids have been seen.
            for (var i = 0; i < 50 && !reports.All(id => sent.Any(m => (string)m["C_ID"] == id)); i++)
            {
                // autoAck true removes each message as it is read. A null result means the queue
                // is empty, so the loop waits 100 ms and tries again.
                var got = await channel.BasicGetAsync(queue, true);
                if (got == null) await Task.Delay(100);
                else sent.Add(JObject.Parse(Encoding.UTF8.GetString(got.Body.ToArray())));
            }
            // Single throws if a report id is missing or was published twice. Each report must
            // carry its own device code.
            Assert.Equal(new[] { site.Device, bare.Device }, reports.Select(id => (string)sent.Single(m => (string)m["C_ID"] == id)["C_DevStoreCode"]));
        }

        [Fact]
        public async Task PushRecordMessages()
        {
            var site = await PushSite.CreateAsync(_host);
            await site.AddAsync(_host, site.To(site.WeChatUser, "MSG_TYPE_003", "PUSH_TYPE_002"));
            // user is the sign-in identity and is later found as the message's generation code.
            // lonelySpot is bound to no device.
            var (user, item, lonelySpot) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            // The record and its item belong to lonelySpot, and the spot-user row makes the WeChat
            // user one of that spot's users.
            var record = new TISP_Record { C_ID = Guid.NewGuid(), C_SpotCode = lonelySpot, C_Status = "0", D_CreateOn = DateTime.Now };
            await site.AddAsync(_host, record, new TISP_RecordItem { C_ID = item, C_RecordCode = record.C_ID, C_ContentCode = Guid.NewGuid(), C_Status = "0", D_CreateOn = DateTime.Now },
                new TISP_SpotUser { C_ID = Guid.NewGuid(), C_SpotCode = lonelySpot, C_UserCode = site.WeChatUser, D_CreateOn = DateTime.Now });
            // The signed-in user has no rows of its own. It only marks who generated the messages.
            using var s = _host.SignIn(user);
            var push = s.Get<IPushMsgService>();
            var db = s.Get<InspectionDbContext>();

            // a spot bound to a device: the device's recipients of the message type
            var detail = new TispRecordItemAlarmDetailViewModel { C_ID = Guid.NewGuid(), SpotName = "机房点", SpotNumber = "P-1", SecurityStatus = "0", C_StoreCode = site.Store.ToString(), C_QRCode = "qr" };
            // The site's spot is bound to the site's device, so the MSG_TYPE_003 recipient of that
            // device gets the push.
            await push.PushRecordMsgAsync("MSG_TYPE_003", detail, null, site.Spot.ToString(), null, "0");
            var message = db.TSYS_Message.Single(m => m.C_DevStoreCode == site.Device);
            // The service fills in the subject itself, and the message stays at status 0.
            Assert.Equal(("巡检异常", 0), (message.C_Subject, message.I_MsgStatus));
            // The stored content is JSON whose Msg joins the spot name with a suffix chosen from
            // SecurityStatus "0".
            Assert.Equal("机房点-异常", JObject.Parse(message.C_Content)["Msg"]);
            var sent = (await site.WeChatMessagesAsync(_host)).Single();
            // The page path carries the record item id from the detail model.
            Assert.Contains("recordItemId=" + detail.C_ID, (string)sent["miniprogram"]["pagepath"]);

            // a spot bound to two devices: each device's message keeps the files
            var second = new TDEV_DevStore { C_ID = Guid.NewGuid().ToString(), C_StoreCode = site.Store.ToString(), C_DevTempCode = site.License, C_Name = "冷却塔", C_NumberCode = "D-10", C_Status = "1", D_CreateOn = DateTime.Today };
            // The rows are saved through the signed-in scope's context before the push reads them.
            db.AddRange(second, new TDEV_DevSpot { C_ID = Guid.NewGuid().ToString(), C_DevStoreCode = second.C_ID, C_SpotCode = site.Spot.ToString(), D_CreateOn = DateTime.Now });
            await db.SaveChangesAsync();
            // A prepared model with one attachment is passed instead of a record detail.
            var withFiles = new TpushMsgModel { C_MsgTypeCode = "MSG_TYPE_005", Msg = "维保", Subject = "维保", GenerationType = 2, FileList = new List<MessageFile> { new MessageFile { Type = "1", Url = "fix.jpg" } } };
            await push.PushRecordMsgAsync("MSG_TYPE_005", null, withFiles, site.Spot.ToString());
            // Each of the two devices gets its own MSG_TYPE_005 message, and each message has one
            // file row.
            Assert.Equal(new[] { 1, 1 }, db.TSYS_Message.Where(m => m.C_MsgTypeCode == "MSG_TYPE_005" && (m.C_DevStoreCode == site.Device || m.C_DevStoreCode == second.C_ID))
                .Select(m => db.TSYS_MessageFile.Count(f => f.C_MessageCode == m.C_ID)));

            // a spot with no device: the users of the record's spot
            detail = new TispRecordItemAlarmDetailViewModel { C_ID = item, SpotName = "B点", SpotNumber = "P-2", SecurityStatus = "3" };
            // lonelySpot has no device, so the push goes to the users of the record's spot.
            await push.PushRecordMsgAsync("MSG_TYPE_004", detail, null, lonelySpot.ToString());
            // The message is found by the signed-in user's id as generation code together with the
            // message type.
            message = db.TSYS_Message.Single(m => m.C_GenerationCode == user.ToString() && m.C_MsgTypeCode == "MSG_TYPE_004");
            Assert.Equal(("MSG_TYPE_004", "点检"), (message.C_MsgTypeCode, message.C_Creator));
            // SecurityStatus "3" gives a different suffix than "0" did above.
            Assert.Equal("B点-确认异常", JObject.Parse(message.C_Content)["Msg"]);
            // Last takes the most recent captured WeChat message.
            sent = (await site.WeChatMessagesAsync(_host)).Last();
            // thing6 and thing4 carry the spot name and spot number.
            Assert.Equal(("B点", "P-2"), ((string)sent["data"]["thing6"]["value"], (string)sent["data"]["thing4"]["value"]));
        }
    }
}
