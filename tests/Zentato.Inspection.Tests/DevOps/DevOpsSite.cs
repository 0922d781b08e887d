/*
 * Builds a fresh set of linked rows for tests that share one database: a store, a spot in it, a
 * device in that store linked to the spot, and a user, each keyed by a new Guid. CreateAsync saves
 * them all through a session signed in as that user. Order then builds unsaved dev-ops orders that
 * point at the spot and the user.
 */
using System;
using System.Threading.Tasks;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Tests.DevOps
{
    /// <summary>
    /// A store with a maintenance spot bound to a device, and a named user: the rows dev-ops orders hang on.
    /// </summary>
    public class DevOpsSite
    {
        public string Store { get; } = Guid.NewGuid().ToString();
        public Guid Spot { get; } = Guid.NewGuid();
        /// <summary>
        /// Spot is a Guid on the spot row but text on the device link and on orders, so SpotCode
        /// supplies the string form.
        /// </summary>
        public string SpotCode => Spot.ToString();
        public string Device { get; } = Guid.NewGuid().ToString();
        public Guid User { get; } = Guid.NewGuid();
        /// <summary>
        /// The licence code is the first 20 of the 32 hex characters of a dash-free Guid.
        /// </summary>
        public string License { get; } = Guid.NewGuid().ToString("N").Substring(0, 20);

        public static async Task<DevOpsSite> CreateAsync(InspectionHost host)
        {
            var site = new DevOpsSite();
            using var session = host.SignIn(site.User);
            var db = session.Get<InspectionDbContext>();
            // Store is kept as a string and parsed back for the store's Guid key, while the spot
            // and device rows refer to it as text.
            db.Add(new TPNT_Store { C_ID = Guid.Parse(site.Store), C_LicenseCode = site.License, C_Name = "门店" + site.Store, C_Logo = "logo.png", C_Status = "1", D_CreateOn = DateTime.Now });
            db.Add(new TISP_Spot { C_Code = site.Spot, C_StoreCode = site.Store, C_Name = "维保点", C_Number = "S1", C_Status = "1", D_CreateOn = DateTime.Now });
            db.Add(new TDEV_DevStore { C_ID = site.Device, C_StoreCode = site.Store, C_DevTempCode = "T1", C_Name = "空压机", C_NumberCode = "D-1", C_Url = "dev.png", C_Status = "1", D_CreateOn = DateTime.Today });
            db.Add(new TDEV_DevSpot { C_ID = Guid.NewGuid().ToString(), C_DevStoreCode = site.Device, C_SpotCode = site.SpotCode, D_CreateOn = DateTime.Now });
            db.Add(new TSYS_User { C_UserID = site.User, C_Name = "张工", C_Mobile = "139", C_Status = "1", D_CreateOn = DateTime.Now });
            await db.SaveChangesAsync();
            return site;
        }

        /// <summary>
        /// A dev-ops order of this site's spot, written as it stands (any date, any status).
        /// </summary>
        public TMTN_DevOps Order(string status, DateTime createOn, string name = "保养") => new TMTN_DevOps
        {
            C_ID = Guid.NewGuid().ToString(), C_Name = name, C_SpotCode = SpotCode, C_Status = status,
            C_CreateBy = User, D_CreateOn = createOn, C_ExamineOn = createOn,
        };
    }
}
