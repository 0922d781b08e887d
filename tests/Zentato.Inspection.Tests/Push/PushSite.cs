/*
 * Builds a self-contained store fixture for the push and repair-order tests. Every key comes from
 * a fresh Guid, so fixtures from different tests can share one database without colliding.
 * CreateAsync constructs the instance first, which fixes all ids through the property
 * initializers. It then writes the store, its org link, a device and its template, a spot, the
 * device-to-spot link and two users in one AddAsync batch. Tests can call AddAsync again to append
 * their own rows, and To, Fails and WeChatMessagesAsync reuse the fixture's ids.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Tests.Push
{
    /// <summary>
    /// A licensed store with a device bound to a spot, and two users: one with an e-mail, one with WeChat ids.
    /// </summary>
    public class PushSite
    {
        /// <summary>
        /// "L" plus the first 19 hex digits of a Guid, 20 characters in all. The same value also
        /// serves as the store's area code and as the device template's id, which is how the device
        /// row links to its template.
        /// </summary>
        public string License { get; } = "L" + Guid.NewGuid().ToString("N").Substring(0, 19);
        public Guid Store { get; } = Guid.NewGuid();
        public string Device { get; } = Guid.NewGuid().ToString();
        public Guid Spot { get; } = Guid.NewGuid();
        public Guid Mailer { get; } = Guid.NewGuid();
        public Guid WeChatUser { get; } = Guid.NewGuid();
        /// <summary>
        /// Stored as both WeChat id columns of the second user, and sent as the touser query by
        /// WeChatMessagesAsync, so only this user's messages come back.
        /// </summary>
        public string OpenId { get; } = "o" + Guid.NewGuid().ToString("N");

        public static async Task<PushSite> CreateAsync(InspectionHost host)
        {
            var site = new PushSite();
            // One org shared by the store link and both users, so both users belong to the store's
            // org.
            var org = Guid.NewGuid();
            await site.AddAsync(host,
                new TPNT_Store { C_ID = site.Store, C_LicenseCode = site.License, C_Name = "门店" + site.License, C_AreaCode = site.License, C_Logo = "logo.png", C_Status = "1", D_CreateOn = DateTime.Now },
                new TPNT_StoreOrg { C_StoreCode = site.Store.ToString(), C_OrgCode = org, D_CreateOn = DateTime.Now },
                new TDEV_DevStore { C_ID = site.Device, C_StoreCode = site.Store.ToString(), C_DevTempCode = site.License, C_Name = "冷水机", C_NumberCode = "D-9", C_Url = "dev.png", C_Status = "1", D_CreateOn = DateTime.Today },
                new TDEV_DeviceTemplate { C_ID = site.License, C_Name = "模板", C_Manufacturer = "厂家", C_ImagePath = "tpl.png" },
                new TISP_Spot { C_Code = site.Spot, C_StoreCode = site.Store.ToString(), C_Name = "机房点", C_Number = "P-1", C_QRCode = "qr", C_Status = "1", D_CreateOn = DateTime.Now },
                new TDEV_DevSpot { C_ID = Guid.NewGuid().ToString(), C_DevStoreCode = site.Device, C_SpotCode = site.Spot.ToString(), D_CreateOn = DateTime.Now },
                new TSYS_User { C_UserID = site.Mailer, C_Name = "李工", C_Mobile = "138", C_Email = "li@mail.example", C_OrgCode = org, C_Status = "1", D_CreateOn = DateTime.Now },
                new TSYS_User { C_UserID = site.WeChatUser, C_Name = "王工", C_Mobile = "139", C_WxopenID = site.OpenId, C_WechatID = site.OpenId, C_OrgCode = org, C_Status = "1", D_CreateOn = DateTime.Now });
            return site;
        }

        public async Task AddAsync(InspectionHost host, params object[] rows)
        {
            // Each call opens its own session with no user and disposes it after the save, so rows
            // from one call are committed before the next call starts.
            using var s = host.SignIn();
            var db = s.Get<InspectionDbContext>();
            db.AddRange(rows);
            await db.SaveChangesAsync();
        }

        /// <summary>
        /// Returns an unsaved push-recipient row for the fixture's device. The caller picks the
        /// user and the message and push type codes, and must save the row with AddAsync.
        /// </summary>
        public TMTN_PushMsgTo To(Guid user, string msgType, string pushType) => new TMTN_PushMsgTo
        {
            C_ID = Guid.NewGuid().ToString(), C_DevStoreCode = Device, C_PushPersonCode = user.ToString(), C_MsgTypeCode = msgType, C_PushTypeCode = pushType, D_CreateOn = DateTime.Now,
        };

        /// <summary>
        /// Assert.ThrowsAsync&lt;Exception&gt; accepts only the exact Exception type, not
        /// subclasses, and the message must then match exactly.
        /// </summary>
        public static async Task Fails(string message, Func<Task> action) => Assert.Equal(message, (await Assert.ThrowsAsync<Exception>(action)).Message);

        /// <summary>The template messages the WeChat stand-in got for this site's WeChat user.</summary>
        public async Task<JArray> WeChatMessagesAsync(InspectionHost host)
        {
            // The base address is read from the WeChat:BaseAddress configuration key; if that key
            // is missing, new Uri(null) throws.
            using var http = new HttpClient { BaseAddress = new Uri(host.Services.GetRequiredService<IConfiguration>()["WeChat:BaseAddress"]) };
            return JArray.Parse(await http.GetStringAsync("messages?touser=" + OpenId));
        }
    }
}
