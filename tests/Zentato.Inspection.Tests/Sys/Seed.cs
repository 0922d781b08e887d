using System;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Common;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Service.SYS.Interface;

namespace Zentato.Inspection.Tests.Sys
{
    /// <summary>
    /// Unique data for the SYS tests: rows of other parts written straight to the context, users and roles through their services.
    /// </summary>
    internal static class Seed
    {
        /// <summary>
        /// The prefix plus the first 12 hex digits of a new GUID. For example, "L" gives 13
        /// characters, and "" gives just the 12 digits.
        /// </summary>
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 12);

        public static string Md5(string text) => EncryptUtil.Encrypt(text).ToLower();

        /// <summary>
        /// Saves one row straight to the context and returns it, so callers can read its keys.
        /// </summary>
        public static async Task<T> Add<T>(SignedIn s, T row) where T : class
        {
            var db = s.Get<InspectionDbContext>();
            db.Add(row);
            await db.SaveChangesAsync();
            return row;
        }

        /// <summary>A licence of a new licence type, with its root organisation.</summary>
        public static async Task<TSYS_License> Licence(SignedIn s, string orgType = "ORG_TYPE_001")
        {
            // Rows are added in dependency order: the licence points to the type's code, and the
            // organisation points to the licence's code.
            var type = await Add(s, new TSYS_LicenseType { C_Code = Unique("T"), C_Name = "类型", C_Status = "1", D_CreateOn = DateTime.Now });
            var licence = await Add(s, new TSYS_License { C_ID = Guid.NewGuid(), C_Code = Unique("L"), C_Name = "授权", C_TypeCode = type.C_Code, C_Status = "1", D_CreateOn = DateTime.Now });
            await Add(s, new TSYS_Org { C_Code = Guid.NewGuid(), C_LicenseCode = licence.C_Code, C_Name = "总部", C_Type = orgType, C_Level = Unique(""), C_Status = "1", D_CreateOn = DateTime.Now });
            return licence;
        }

        /// <summary>
        /// Reads the role back by name under the licence, deleted ones included. The name must be
        /// unique within the licence or Single() throws, which is why callers pass Seed.Unique
        /// names.
        /// </summary>
        public static async Task<Guid> Role(SignedIn s, string licence, string name = "角色")
        {
            var roles = s.Get<ITsysRoleService>();
            await roles.CreateAsync(new TsysRoleCreateViewModel { C_LicenseCode = licence, C_Name = name });
            return (await roles.GetBylicenseCodeAsync(licence, null)).Single(r => r.C_Name == name).C_Code;
        }

        public static async Task<TsysUserViewModel> User(SignedIn s, Guid? org = null, string licence = null, params Guid[] roles)
        {
            var users = s.Get<ITsysUserService>();
            // If no roles are given, the user gets a new role under licence "L1".
            if (roles.Length == 0) roles = new[] { await Role(s, "L1", Unique("角色")) };
            // The unique mobile is also the key used to read the created user back.
            var mobile = Unique("m");
            await users.CreateOneAsync(new TsysUserCreateViewModel { C_Name = Unique("用户"), C_Mobile = mobile, C_OrgCode = org, C_LicenseCode = licence, C_Email = "u@mail.example", RoleCodeList = roles });
            return await users.GetByMobileAsync(mobile);
        }
    }
}
