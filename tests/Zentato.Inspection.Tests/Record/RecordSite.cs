/*
 * Seeds a store with the rows that inspection records refer to, and writes records straight to the
 * database so tests can choose each item's status and timestamp. All ids are fresh Guids per
 * instance. CreateAsync saves the fixture once, after which RecordAsync can be called any number
 * of times for either spot.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Tests.Record
{
    /// <summary>
    /// A store with two inspection spots (A bound to a device and assigned to the inspector, B not), two contents
    /// and a named inspector: the rows inspection records hang on.
    /// </summary>
    public class RecordSite
    {
        /// <summary>
        /// Kept as a string because most tables store the store code as text; it is parsed back
        /// only for the store row's own C_ID.
        /// </summary>
        public string Store { get; } = Guid.NewGuid().ToString();
        public Guid SpotA { get; } = Guid.NewGuid();
        public Guid SpotB { get; } = Guid.NewGuid();
        /// <summary>
        /// Computed on each read, but stable because SpotA never changes; RecordItemTests looks
        /// spot A up by this value.
        /// </summary>
        public string QRCodeA => "QR-" + SpotA;
        public Guid Extinguisher { get; } = Guid.NewGuid();
        public Guid Hydrant { get; } = Guid.NewGuid();
        public string Device { get; } = Guid.NewGuid().ToString();
        public Guid User { get; } = Guid.NewGuid();

        public static async Task<RecordSite> CreateAsync(InspectionHost host)
        {
            var site = new RecordSite();
            using var session = host.SignIn(site.User);
            var db = session.Get<InspectionDbContext>();
            // The licence code is the fixed "L", unlike PushSite's unique licence.
            db.Add(new TPNT_Store { C_ID = Guid.Parse(site.Store), C_LicenseCode = "L", C_Name = "一号店", C_Logo = "logo.png", C_Status = "1", D_CreateOn = DateTime.Now });
            // Only spot A has map coordinates, so a map-only spot query returns A alone.
            db.Add(new TISP_Spot { C_Code = site.SpotA, C_StoreCode = site.Store, C_Name = "配电房", C_Number = "A1", C_QRCode = site.QRCodeA, F_Map_X = 1, F_Map_Y = 2, C_Status = "1", D_CreateOn = DateTime.Now });
            db.Add(new TISP_Spot { C_Code = site.SpotB, C_StoreCode = site.Store, C_Name = "仓库", C_Number = "B1", C_QRCode = "QR-" + site.SpotB, C_Status = "1", D_CreateOn = DateTime.Now });
            // I_Sort puts the extinguisher before the hydrant wherever contents are listed in sort
            // order.
            db.Add(new TISP_Content { C_ID = site.Extinguisher, C_StoreCode = site.Store, C_Name = "灭火器", C_AlarmLevel = "1", I_Sort = 1, C_Status = "1", D_CreateOn = DateTime.Now });
            db.Add(new TISP_Content { C_ID = site.Hydrant, C_StoreCode = site.Store, C_Name = "消防栓", C_AlarmLevel = "2", I_Sort = 2, C_Status = "1", D_CreateOn = DateTime.Now });
            db.Add(new TDEV_DevStore { C_ID = site.Device, C_StoreCode = site.Store, C_DevTempCode = "T1", C_Name = "消防泵", C_NumberCode = "D-1", C_Status = "1", D_CreateOn = DateTime.Now });
            // The device and the inspector are bound to spot A only; spot B has neither.
            db.Add(new TDEV_DevSpot { C_ID = Guid.NewGuid().ToString(), C_DevStoreCode = site.Device, C_SpotCode = site.SpotA.ToString(), D_CreateOn = DateTime.Now });
            db.Add(new TISP_SpotUser { C_ID = Guid.NewGuid(), C_SpotCode = site.SpotA, C_UserCode = site.User, D_CreateOn = DateTime.Now });
            db.Add(new TSYS_User { C_UserID = site.User, C_Name = "李巡检", C_Status = "1", D_CreateOn = DateTime.Now });
            await db.SaveChangesAsync();
            return site;
        }

        /// <summary>
        /// A record of a spot written as it stands, with items (content, status) made at the same time; returns the item ids.
        /// </summary>
        public async Task<(Guid Record, Guid[] Items)> RecordAsync(InspectionHost host, Guid spot, DateTime on, params (Guid Content, string Status)[] items)
        {
            using var session = host.SignIn(User);
            var db = session.Get<InspectionDbContext>();
            // A record gets status "2" if any item is "0", otherwise "1". For example, items ("0",
            // "1") give "2", and an empty item list gives "1".
            var record = new TISP_Record { C_SpotCode = spot, C_CreateBy = User, D_CreateOn = on, C_Status = items.Any(i => i.Status == "0") ? "2" : "1" };
            var rows = items.Select(i => new TISP_RecordItem { C_RecordCode = record.C_ID, C_ContentCode = i.Content, C_Status = i.Status, C_CreateBy = User, D_CreateOn = on }).ToArray();
            db.Add(record);
            db.AddRange(rows);
            await db.SaveChangesAsync();
            // Item ids are returned in the same order as the items argument, so callers index them
            // by position.
            return (record.C_ID, rows.Select(r => r.C_ID).ToArray());
        }
    }
}
