/*
 * Covers push recipient settings and push results. Recipients are checked through single and bulk
 * create, update and delete, per-person type lists, lookup with role names, and a passive check
 * that fills device details into the model. Results are checked through update, soft delete, a
 * query grouped by content, time counts, and a bulk status update by message. Some calls cast the
 * interface to its concrete class to reach members the interface lacks. Paged searches write their
 * total back into the search model's TotalCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Push
{
    [Collection(InspectionCollection.Name)]
    public class PushSettingTests
    {
        private readonly InspectionHost _host;

        public PushSettingTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManagePushRecipients()
        {
            // The device is only a GUID string, and no device row is needed for recipient
            // settings.
            var device = Guid.NewGuid().ToString();
            using var s = _host.SignIn();
            var service = s.Get<ITmtnPushMsgToService>();
            await service.CreateOneAsync(new TmtnPushMsgToViewModel { C_DevStoreCode = device, C_PushPersonCode = "u1", C_MsgTypeCode = "MSG_TYPE_001", C_PushTypeCode = "PUSH_TYPE_001" });
            await service.CreateOneAsync(new TmtnPushMsgToViewModel { C_DevStoreCode = device, C_PushPersonCode = "u2", C_MsgTypeCode = "MSG_TYPE_001", C_PushTypeCode = "PUSH_TYPE_002" });

            // PageSize 1 returns one row, while TotalCount reports both rows for the device.
            var search = new TmtnPushMsgToSearchModel { C_DevStoreCode = device, PageSize = 1 };
            Assert.Single(await service.GetConditionAsync(search));
            Assert.Equal(2, search.TotalCount);
            // GetPushMsgToHaveListAsync is reached through the concrete class and, unpaged,
            // returns both rows with their C_ID strings.
            var all = (await ((TmtnPushMsgToService)service).GetPushMsgToHaveListAsync(new TmtnPushMsgToSearchModel { C_DevStoreCode = device, IsPagination = false })).ToList();
            var first = all.Single(p => p.C_PushPersonCode == "u1");
            // Only the message type changes, from MSG_TYPE_001 to MSG_TYPE_002.
            await service.UpdateAsync(first.C_ID, new TmtnPushMsgToUpdateModel { C_DevStoreCode = device, C_PushPersonCode = "u1", C_MsgTypeCode = "MSG_TYPE_002", C_PushTypeCode = "PUSH_TYPE_001" });
            // GetByIdAsync takes a Guid, while UpdateAsync takes the string id.
            Assert.Equal("MSG_TYPE_002", (await service.GetByIdAsync(Guid.Parse(first.C_ID))).C_MsgTypeCode);
            // Updating does not add a row, so the device still has two.
            Assert.Equal(2, (await service.GetAllAsync()).Count(p => p.C_DevStoreCode == device));

            // deleting removes the row
            await service.DeleteAsync(Guid.Parse(first.C_ID));
            await service.DeleteAsync(all.Single(p => p.C_PushPersonCode == "u2").C_ID);
            // Deleted rows are gone from lookup by id and from the device search.
            Assert.Null(await service.GetByIdAsync(Guid.Parse(first.C_ID)));
            Assert.Empty(await service.GetConditionAsync(new TmtnPushMsgToSearchModel { C_DevStoreCode = device }));
            // Deleting the same id again fails with one not-found text, and updating it fails with
            // another.
            await PushSite.Fails("数据库中没有此数据", () => service.DeleteAsync(Guid.Parse(first.C_ID)));
            await PushSite.Fails("没有此数据", () => service.UpdateAsync(first.C_ID, new TmtnPushMsgToUpdateModel()));
        }

        [Fact]
        public async Task BulkRecipientSettings()
        {
            var device = Guid.NewGuid().ToString();
            using var s = _host.SignIn();
            var service = s.Get<ITmtnPushMsgToService>();
            TmtnPushMsgToViewModel To(string person) => new TmtnPushMsgToViewModel { C_DevStoreCode = device, C_PushPersonCode = person, C_MsgTypeCode = "MSG_TYPE_001", C_PushTypeCode = "PUSH_TYPE_001" };
            // People lists the device's person codes unpaged and sorted, so duplicates stay
            // visible.
            async Task<IEnumerable<string>> People() => (await service.GetConditionAsync(new TmtnPushMsgToSearchModel { C_DevStoreCode = device, IsPagination = false })).Select(p => p.C_PushPersonCode).OrderBy(p => p);

            await service.CreatePushMsgToListAsync(new[] { To("a"), To("b") });
            await service.CreatePushMsgToListAsync(new[] { To("b"), To("c") });   // replaces the device's list
            // After the replace, only the second batch is left.
            Assert.Equal(new[] { "b", "c" }, await People());

            // One row is created for each message type and push type pair: 2 × 2 = 4 rows for
            // person b, replacing b's earlier row.
            await service.CreatePushMsgToHaveListAsync(new TmtnPushMsgToListCreateModel
            {
                C_DevStoreCode = device, C_PushPersonCode = "b", MsgTypeCodeList = new[] { "MSG_TYPE_001", "MSG_TYPE_003" }, PushTypeCodeList = new[] { "PUSH_TYPE_001", "PUSH_TYPE_002" },
            });
            // The per-person setting gives back the distinct message types and push types.
            var setting = await service.GetPushMsgTosByAsync(device, "b");
            Assert.Equal(new[] { "MSG_TYPE_001", "MSG_TYPE_003" }, setting.MsgTypeList.OrderBy(x => x));
            Assert.Equal(new[] { "PUSH_TYPE_001", "PUSH_TYPE_002" }, setting.PushTypeList.OrderBy(x => x));
            // Four rows for b plus c's row.
            Assert.Equal(new[] { "b", "b", "b", "b", "c" }, await People());

            // "x" has no rows; the call still returns true because rows for "b" were removed.
            Assert.True(await service.DeleteByDevPersonIdAsync(new TmtnPushMsgToListDelete { C_DevStoreCode = device, pushPersonList = new List<string> { "b", "x" } }));
            Assert.Equal(new[] { "c" }, await People());
            // With nothing left to delete, the call returns false.
            Assert.False(await service.DeleteByDevPersonIdAsync(new TmtnPushMsgToListDelete { C_DevStoreCode = device, pushPersonList = new List<string> { "b" } }));
        }

        [Fact]
        public async Task RecipientLookups()
        {
            var site = await PushSite.CreateAsync(_host);
            // The role belongs to the site's license and is given only to the mailer on the next
            // line.
            var role = new TSYS_Role { C_Code = Guid.NewGuid(), C_LicenseCode = site.License, C_Name = "设备运维员", C_Status = "1", D_CreateOn = DateTime.Now };
            await site.AddAsync(_host, role, new TSYS_UserRole { C_UserCode = site.Mailer, C_RoleCode = role.C_Code, D_CreateOn = DateTime.Now });
            using var s = _host.SignIn();

            // The device's recipients come back as two users: the mailer and the WeChat user.
            var users = (await s.Get<ITmtnPushMsgToService>().GetPushMsgToUsersByAsync(site.Device)).ToList();
            Assert.Equal(2, users.Count);
            var mailer = users.Single(u => u.PushPersonCode == site.Mailer);
            // The person name and the role name are joined in.
            Assert.Equal(("李工", "设备运维员"), (mailer.PushPersonName, mailer.RoleName));
            // A user with no role gets an empty string, not null.
            Assert.Equal("", users.Single(u => u.PushPersonCode == site.WeChatUser).RoleName);
            // An unknown device yields an empty result, not an error.
            Assert.Empty(await s.Get<ITmtnPushMsgToService>().GetPushMsgToUsersByAsync(Guid.NewGuid().ToString()));
        }

        [Fact]
        public async Task PassiveAlarmCheck()
        {
            var site = await PushSite.CreateAsync(_host);
            // A unique message type code, registered under MSG_TYPE with a display name, so no
            // other test's recipients match it.
            var type = "MT" + Guid.NewGuid().ToString("N").Substring(0, 16);
            await site.AddAsync(_host, new TBDM_CodeDetail { C_MainCode = "MSG_TYPE", C_Code = type, C_Name = "离线报警", C_Status = "1", D_CreateOn = DateTime.Now });
            using var s = _host.SignIn();
            var service = s.Get<ITmtnPushMsgToService>();

            var model = new TpushMsgModel { C_DevStoreCode = site.Device, C_MsgTypeCode = type };
            Assert.False(await service.PushAlarmMsgAsync(model));   // no recipient set for the type
            await site.AddAsync(_host, site.To(site.Mailer, type, "PUSH_TYPE_001"));
            // Once a recipient exists for the type, the same model passes.
            Assert.True(await service.PushAlarmMsgAsync(model));
            // The check writes into the model it was given: device name and number from the
            // device, subject from the type's display name.
            Assert.Equal(("冷水机", "D-9", "离线报警"), (model.DevName, model.DevNumber, model.Subject));
            // An unregistered type fails even on a device that has recipients.
            Assert.False(await service.PushAlarmMsgAsync(new TpushMsgModel { C_DevStoreCode = site.Device, C_MsgTypeCode = "MT-none" }));
        }

        [Fact]
        public async Task AdminWeChatPush()
        {
            var site = await PushSite.CreateAsync(_host);
            await site.AddAsync(_host, site.To(site.WeChatUser, "MSG_TYPE_001", "PUSH_TYPE_002"), site.To(site.Mailer, "MSG_TYPE_001", "PUSH_TYPE_001"));
            using var s = _host.SignIn();
            var service = (TmtnPushMsgToService)s.Get<ITmtnPushMsgToService>();

            // PushMsgAsync exists only on the concrete class. The result model names the WeChat
            // user as recipient.
            await service.PushMsgAsync(site.Device, "MSG_TYPE_001", new TmtnPushMsgResultCreateModel { C_DevStoreCode = site.Device, C_PushMsgToCode = site.WeChatUser.ToString(), C_Content = "水泵漏水" });
            Assert.Single(await site.WeChatMessagesAsync(_host)); // to the device's recipient with a WeChat ID
            var result = s.Get<InspectionDbContext>().TMTN_PushMsgResult.Single(r => r.C_DevStoreCode == site.Device);
            // The stored result keeps the given content and recipient and is marked status "1".
            Assert.Equal(("水泵漏水", site.WeChatUser.ToString(), "1"), (result.C_Content, result.C_PushMsgToCode, result.C_Status));
        }

        [Fact]
        public async Task ManagePushResults()
        {
            var (device, message) = (Guid.NewGuid().ToString(), Guid.NewGuid().ToString());
            using var s = _host.SignIn();
            var db = s.Get<InspectionDbContext>();
            // The message is inserted directly with status 1 so the change made by the result
            // update can be seen.
            db.Add(new TSYS_Message { C_ID = message, I_MsgStatus = 1, C_Status = "1", D_CreateOn = DateTime.Now });
            await db.SaveChangesAsync();
            var service = s.Get<ITmtnPushMsgResultService>();

            await service.CreateOneAsync(new TmtnPushMsgResultViewModel { C_MessageCode = message, C_DevStoreCode = device, C_PushMsgToCode = "u1", C_Content = "报警" });
            // The new result's id is found by the test's own device code.
            var id = (await service.GetAllAsync()).Single(r => r.C_DevStoreCode == device).C_ID;
            // C_MsgStatus 2 on the update model is passed on to the parent message.
            await service.UpdateAsync(id, new TmtnPushMsgResultUpdateModel { C_MessageCode = message, C_DevStoreCode = device, C_PushMsgToCode = "u2", C_Content = "报警", C_Status = "1", C_MsgStatus = 2 });
            Assert.Equal("u2", (await service.GetByIdAsync(id)).C_PushMsgToCode);
            // AsNoTracking matters here. This context still tracks the message it added, and a
            // tracked query would return that cached instance with status 1.
            Assert.Equal(2, db.TSYS_Message.AsNoTracking().Single(m => m.C_ID == message).I_MsgStatus);   // the message status follows

            // Deletion is soft: GetByIdAsync still returns the row, with status "0", while
            // GetAllAsync leaves it out.
            await service.DeleteAsync(id);
            Assert.Equal("0", (await service.GetByIdAsync(id)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), r => r.C_DevStoreCode == device);
            // The string overload rejects an unknown id with one text. The Guid overload on the
            // concrete class uses another.
            await PushSite.Fails("没有此数据", () => service.DeleteAsync("none"));
            await PushSite.Fails("数据库中没有此数据", () => ((TmtnPushMsgResultService)service).DeleteAsync(Guid.NewGuid()));
        }

        [Fact]
        public async Task QueryPushResultsGroupedByContent()
        {
            var site = await PushSite.CreateAsync(_host);
            // A unique message type code, so the type name join only matches this test's code
            // detail.
            var code = "MT" + Guid.NewGuid().ToString("N").Substring(0, 16);
            var message = new TSYS_Message { C_ID = Guid.NewGuid().ToString(), C_DevStoreCode = site.Device, C_MsgTypeCode = code, I_GenerationType = 1, I_MsgStatus = 1, C_Status = "1", D_CreateOn = DateTime.Now };
            // Each result is created at today's midnight shifted by the given number of minutes.
            TMTN_PushMsgResult Result(string content, string status, int minutes) => new TMTN_PushMsgResult
            {
                C_ID = Guid.NewGuid().ToString(), C_MessageCode = message.C_ID, C_DevStoreCode = site.Device, C_MsgTypeCode = code, C_PushMsgToCode = "u", C_Content = content, C_Status = status, D_CreateOn = DateTime.Today.AddMinutes(minutes),
            };
            var confirmed = Result("温度过高", "2", 1);
            // Four results. Two have the first content: statuses "1" and "2", at +2 and +1
            // minutes. Two have the second content, at +3 minutes and at −2000 minutes, which is
            // the previous day. The shadow record hangs off the confirmed result.
            await site.AddAsync(_host, message, new TBDM_CodeDetail { C_MainCode = "MSG_TYPE", C_Code = code, C_Name = "温度报警", C_Status = "1", D_CreateOn = DateTime.Now },
                Result("温度过高", "1", 2), confirmed, Result("压力过低", "1", 3), Result("压力过低", "1", -2000),
                new TMTN_AlarmShadowRecord { C_ID = Guid.NewGuid().ToString(), C_PushMsgResultCode = confirmed.C_ID, C_DevStoreCode = site.Device });
            using var s = _host.SignIn();
            var service = s.Get<ITmtnPushMsgResultService>();

            // Results are grouped by content, so two groups exist. PageSize 1 returns one while
            // TotalCount reports 2.
            var search = new TmtnPushMsgResultSearchModel { C_DevStoreCode = site.Device, PageSize = 1 };
            var page = (await service.GetConditionAsync(search)).Single();
            Assert.Equal(2, search.TotalCount);
            var groups = (await service.GetConditionAsync(new TmtnPushMsgResultSearchModel { C_DevStoreCode = site.Device, IsPagination = false })).ToList();
            var hot = groups.Single(g => g.C_Content == "温度过高");
            // IsVideo is 1 because the group's confirmed result has a shadow record. The type name
            // comes from the code detail.
            Assert.Equal((confirmed.C_ID, "温度报警", 1L, 1), (hot.C_ID, hot.C_MsgTypeName, hot.IsVideo, hot.I_GenerationType));   // the group shows its highest status

            // counts for the device and, with a content, for that point; then confirm every result of the message
            var counts = await service.GetPushMsgResultContentAsync(new TmtnPushMsgResultSearchModel { C_DevStoreCode = site.Device, C_Content = "压力" });
            // Today's results are the three at +1, +2 and +3 minutes; all four count in total.
            // Only one of them has the second content today, and both of its rows count in total.
            Assert.Equal(("3", "4", "1", "2"), (counts.nowTime, counts.TotalTime, counts.nowSpotTime, counts.TotalSpotTime));
            // The earliest result, at −2000 minutes, is returned as a formatted string.
            Assert.Equal(DateTime.Today.AddMinutes(-2000).ToString("yyyy-MM-dd HH:mm:ss"), counts.FiratOnDate);
            // Every result of the message is set to status "2" in one call.
            await service.UpdateStatusAsync(message.C_ID, "2", Guid.NewGuid().ToString());
            Assert.All(await service.GetConditionAsync(new TmtnPushMsgResultSearchModel { C_DevStoreCode = site.Device, IsPagination = false }), r => Assert.Equal("2", r.C_Status));
            // An unknown message id fails with the update-failed text.
            await PushSite.Fails("更新失败", () => service.UpdateStatusAsync("none", "2", null));
        }
    }
}
