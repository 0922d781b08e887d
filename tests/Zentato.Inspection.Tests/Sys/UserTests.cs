/*
 * Tests the user service end to end against one shared host. Each test signs in a session, seeds
 * the rows it needs through the Seed helpers, then resolves ITsysUserService from that session and
 * checks what it returns or throws. The signed-in identity and licence feed into results, such as
 * the licence a new user gets and which user the openid calls act on. The host's configuration is
 * shared, so the reset test restores the default password in a finally block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Service;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Service.SYS.Interface;

namespace Zentato.Inspection.Tests.Sys
{
    /// <summary>
    /// The collection attribute makes every test here share one InspectionHost and keeps them from
    /// running in parallel with other classes in the same collection.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class UserTests
    {
        private readonly InspectionHost _host;

        /// <summary>
        /// xUnit builds a new UserTests for each test but injects the same collection fixture each
        /// time, so _host carries state across tests.
        /// </summary>
        public UserTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Follows one user through creation, lookups, update and deletion. The store is linked to
        /// the organisation, and GetByStoreCodeAsync finds the user through that link.
        /// </summary>
        [Fact]
        public async Task ManageUsers()
        {
            // A fresh admin id per run keeps this session's identity apart from other tests.
            var admin = Guid.NewGuid();
            using var s = _host.SignIn(admin, Seed.Unique("L"));
            var users = s.Get<ITsysUserService>();
            var org = await Seed.Add(s, new TSYS_Org { C_Code = Guid.NewGuid(), C_Name = Seed.Unique("组织"), C_Status = "1", D_CreateOn = DateTime.Now });
            var store = Seed.Unique("S");
            await Seed.Add(s, new TPNT_StoreOrg { C_StoreCode = store, C_OrgCode = org.C_Code, C_Type = "1", D_CreateOn = DateTime.Now });
            var first = await Seed.Role(s, "L1", Seed.Unique("甲"));
            var second = await Seed.Role(s, "L1", Seed.Unique("乙"));

            var user = await Seed.User(s, org.C_Code, null, first);
            // The new user's licence code is checked against the signed-in claims (the Linsence
            // claim).
            Assert.Equal(s.Get<Zentato.Inspection.Common.Accessor.Interface.IClaimsAccessor>().Linsence, user.C_LicenseCode);
            Assert.Equal(Seed.Md5("123456"), user.C_Password);
            Assert.InRange(user.C_IDNum.Length, 1, 50);
            // A second seeded user must get a different C_IDNum, so ID numbers are not fixed
            // values.
            Assert.NotEqual(user.C_IDNum, (await Seed.User(s)).C_IDNum);
            Assert.Equal(first, (await users.GetByIdAsync(user.C_UserID)).UserRole);
            Assert.Contains(await users.GetAllAsync(), u => u.C_UserID == user.C_UserID);
            Assert.Equal(user.C_UserID, (await users.GetByStoreCodeAsync(store)).Single().C_UserID);

            // The update replaces the role list and sets the licence to L1; afterwards
            // detail.Roles holds only the second role.
            await users.UpdateUserAsync(user.C_UserID, new TsysUserUpdateViewModel
            {
                C_Name = user.C_Name, C_Mobile = user.C_Mobile, C_OrgCode = org.C_Code, C_LicenseCode = "L1", C_Status = "1", RoleCodeList = new[] { second },
            });
            var detail = await users.GetByUserIdAsync(user.C_UserID);
            Assert.Equal(org.C_Name, detail.OrgName);
            Assert.Equal("L1", detail.C_LicenseCode);
            Assert.Equal(second, detail.Roles.Single().RoleId);
            // Only the first eight characters of the name are sent, so the search must match
            // partial names; Substring throws if the seeded name is shorter. With pagination on,
            // the call writes the match count back into byName.TotalCount.
            var byName = new TsysUserSearchByNameModel { C_Name = user.C_Name.Substring(0, 8), G_OrganizeCode = org.C_Code, IsPagination = true, PageIndex = 1, PageSize = 5 };
            Assert.Equal(user.C_UserID, (await users.GetByNameAsync(byName)).Single().C_UserID);
            Assert.Equal(1, byName.TotalCount);
            var search = new TsysUserSearchModel { C_Name = user.C_Name, G_OrganizeCode = org.C_Code, IsPagination = true, PageIndex = 1, PageSize = 5 };
            Assert.Single(await users.GetByAsync(search));

            // Deletion keeps the row and sets C_Status to "0": the search and store lookups stop
            // returning the user, while GetByUserIdAsync still finds it.
            await users.DeleteAsync(user.C_UserID);
            Assert.Empty(await users.GetByAsync(search));
            Assert.Empty(await users.GetByStoreCodeAsync(store));
            Assert.Equal("0", (await users.GetByUserIdAsync(user.C_UserID)).C_Status);
        }

        [Fact]
        public async Task UserRefusals()
        {
            // Signed in under licence L1 only; none of these refusals needs a seeded organisation
            // or role.
            using var s = _host.SignIn(licence: "L1");
            var users = s.Get<ITsysUserService>();
            var user = await Seed.User(s);

            // Reuses the seeded user's mobile, so the create is refused. ThrowsAsync matches the
            // exact Exception type, not derived types.
            var error = await Assert.ThrowsAsync<Exception>(() => users.CreateOneAsync(new TsysUserCreateViewModel { C_Name = "重复", C_Mobile = user.C_Mobile, RoleCodeList = new Guid[0] }));
            Assert.Equal("手机号已存在", error.Message);
            // A random Guid names no user; delete, update and reset all throw for it, but only
            // delete's message is checked.
            error = await Assert.ThrowsAsync<Exception>(() => users.DeleteAsync(Guid.NewGuid()));
            Assert.Equal("没有此用户", error.Message);
            await Assert.ThrowsAsync<Exception>(() => users.UpdateUserAsync(Guid.NewGuid(), new TsysUserUpdateViewModel()));
            await Assert.ThrowsAsync<Exception>(() => users.ResetPasswordAsync(Guid.NewGuid()));
        }

        /// <summary>
        /// Builds everything the login detail draws on: an org-type code, an org of that type, a
        /// licence, a role with a parent and child APP privilege, and a handheld device bound to
        /// the role.
        /// </summary>
        [Fact]
        public async Task LogInAndLoadUserDetail()
        {
            using var s = _host.SignIn();
            var users = s.Get<ITsysUserService>();
            var orgType = Seed.Unique("OT");
            await Seed.Add(s, new TBDM_CodeDetail { C_Code = orgType, C_MainCode = "ORG_TYPE", C_Name = "业主", C_Status = "1", D_CreateOn = DateTime.Now });
            var org = await Seed.Add(s, new TSYS_Org { C_Code = Guid.NewGuid(), C_Name = "组织", C_Type = orgType, C_Status = "1", D_CreateOn = DateTime.Now });
            var licence = await Seed.Licence(s);
            var role = await Seed.Role(s, licence.C_Code, "巡检员");
            var menu = Seed.Unique("P");
            var privs = s.Get<ITsysPrivService>();
            await privs.CreateOneAsync(new TsysPrivViewModel { C_Code = menu, C_Name = "菜单", C_Module = "APP" });
            // The child points at menu through C_ParentCode, which is why the detail nests it
            // under the menu entry's Children.
            await privs.CreateOneAsync(new TsysPrivViewModel { C_Code = menu + "1", C_ParentCode = menu, C_Name = "巡检", C_Module = "APP" });
            await s.Get<ITsysUserRoleService>().CreateRolePrivsAsync(new TsysRolePrivCreateModel { C_RoleCode = role, PrivCodeList = new[] { menu, menu + "1" } });
            var hand = await Seed.Add(s, new TDEV_Hand { C_ID = Guid.NewGuid(), C_Name = "手持机", C_QRCode = "q", D_ProdDate = DateTime.Today, D_CreateOn = DateTime.Now });
            await s.Get<ITsysRoleHandServices>().CreateAsync(new AddRoleHandModel { C_RoleCode = role, HandList = new() { hand.C_ID } });
            var user = await Seed.User(s, org.C_Code, licence.C_Code, role);
            // The digest is sent in upper case and the login below still succeeds, so the
            // comparison ignores the case of the hex digits.
            var login = new LoginModel { Mobile = user.C_Mobile, Password = Seed.Md5("123456").ToUpper() };

            Assert.Equal(user.C_UserID, (await users.LoginByAsync(login)).C_UserID);
            // A wrong password gives null rather than an exception.
            Assert.Null(await users.LoginByAsync(new LoginModel { Mobile = user.C_Mobile, Password = Seed.Md5("654321") }));
            Assert.Equal(user.C_UserID, users.GetUser(new TsysUserSearchModel { C_Mobile = user.C_Mobile }).C_UserID);

            var detail = await users.GetUserDetailByAsync(login);
            // RoleIds and RoleNames come back as strings; with one role they are that role's id
            // text and name.
            Assert.Equal(role.ToString(), detail.RoleIds);
            Assert.Equal("巡检员", detail.RoleNames);
            Assert.Equal(licence.C_TypeCode, detail.LicenseTypeCode);
            // The expected name assumes the type of the licence made by Seed.Licence carries this
            // name.
            Assert.Equal("类型", detail.LicenseTypeName);
            Assert.Equal((orgType, "业主"), (detail.OrgTypeCode, detail.OrgTypeName));
            Assert.Equal("巡检", detail.RoleTypePrivS.Single(p => p.C_Code == menu).Children.Single().C_Name);
            Assert.Equal("手持机", detail.RoleHandList.Single().C_HandName);
            // Asking for the PC module leaves out the APP privileges and gives an empty list, not
            // null. A bad password makes the synchronous GetUserDetail return null.
            Assert.Empty(users.GetUserDetail(new LoginModel { Mobile = user.C_Mobile, Password = login.Password, PrivModule = "PC" }).RoleTypePrivS);
            Assert.Null(users.GetUserDetail(new LoginModel { Mobile = user.C_Mobile, Password = "x" }));
        }

        [Fact]
        public async Task ChangeAndResetPassword()
        {
            using var s = _host.SignIn();
            var users = s.Get<ITsysUserService>();
            var user = await Seed.User(s);
            // Set as the new password first, so that the next change leaves it.
            const string watched = "e14fcd72fc01736928c70c08a0328de5";

            // The mismatch between the two new entries is reported even though the old password is
            // right.
            var error = await Assert.ThrowsAsync<Exception>(() => users.ChangePasswordAsync(user.C_UserID, new ChangePasswordModel { OldPassWord = Seed.Md5("123456"), NewPassWordFrist = "a", NewPassWordTwo = "b" }));
            Assert.Equal("两次输入新密码不一致", error.Message);
            error = await Assert.ThrowsAsync<Exception>(() => users.ChangePasswordAsync(user.C_UserID, new ChangePasswordModel { OldPassWord = "x", NewPassWordFrist = "a", NewPassWordTwo = "a" }));
            Assert.Equal("旧密码不正确", error.Message);

            // The old password is upper-cased here as well, so the old-password check also ignores
            // case.
            await users.ChangePasswordAsync(user.C_UserID, new ChangePasswordModel { OldPassWord = Seed.Md5("123456").ToUpper(), NewPassWordFrist = watched, NewPassWordTwo = watched });
            // leaving the watched password mails the administrator through the SMTP server of the settings
            var changed = Seed.Md5("新密码");
            await users.ChangePasswordAsync(user.C_UserID, new ChangePasswordModel { OldPassWord = watched, NewPassWordFrist = changed, NewPassWordTwo = changed });
            Assert.NotNull(await users.LoginByAsync(new LoginModel { Mobile = user.C_Mobile, Password = changed }));

            await users.UpdateUserOpenIdAsync(user.C_UserID, "gzh");
            // Besides restoring the default password, reset sets C_WechatID to an empty string;
            // logout in BindWeChat sets it to null instead.
            await users.ResetPasswordAsync(user.C_UserID);
            Assert.Equal(Seed.Md5("123456"), (await users.GetByIdAsync(user.C_UserID)).C_Password);
            Assert.Equal("", (await users.GetByIdAsync(user.C_UserID)).C_WechatID);
            // the password a reset sets is the one of the settings
            var settings = s.Get<IConfiguration>();
            // This writes to configuration shared with the service and other tests. The finally
            // puts back "123456", which other tests expect through Md5("123456"), even if the
            // reset throws.
            settings["User:DefaultPassword"] = "初始密码";
            try
            {
                await users.ResetPasswordAsync(user.C_UserID);
            }
            finally
            {
                settings["User:DefaultPassword"] = "123456";
            }
            Assert.Equal(Seed.Md5("初始密码"), (await users.GetByIdAsync(user.C_UserID)).C_Password);
        }

        [Fact]
        public async Task BindWeChat()
        {
            // The admin session seeds the user. A second session signed in as that user makes the
            // openid calls act on the caller's own record.
            using var admin = _host.SignIn();
            var user = await Seed.User(admin);
            using var s = _host.SignIn(user.C_UserID);
            var users = s.Get<ITsysUserService>();
            var openId = Seed.Unique("wx");

            // IsNeedAuth is true until SetOpenId stores an openid, and true again after logout.
            Assert.True(await users.IsNeedAuth());
            Assert.True(await users.SetOpenId(openId));
            Assert.False(await users.IsNeedAuth());
            Assert.Equal(user.C_UserID, users.GetUser(new TsysUserSearchModel { WxOpenId = openId }).C_UserID);
            await users.UpdateUserOpenIdAsync(user.C_UserID, "gzh");
            Assert.Equal("gzh", (await users.GetByIdAsync(user.C_UserID)).C_WechatID);
            await users.LogOutByAsync();
            Assert.Null((await users.GetByIdAsync(user.C_UserID)).C_WechatID);
            Assert.True(await users.IsNeedAuth());   // logged out, the mini program asks for the openid again

            // A session with a fresh identity matches no user, so both calls throw, each with its
            // own message.
            using var stranger = _host.SignIn();
            Assert.Equal("获取用户失败", (await Assert.ThrowsAsync<Exception>(() => stranger.Get<ITsysUserService>().IsNeedAuth())).Message);
            Assert.Equal("退出失败", (await Assert.ThrowsAsync<Exception>(() => stranger.Get<ITsysUserService>().LogOutByAsync())).Message);
        }

        [Fact]
        public async Task LookUpByMobile()
        {
            using var s = _host.SignIn();
            var users = s.Get<ITsysUserService>();
            var role = await Seed.Role(s, "L1", Seed.Unique("角色"));
            // The user is created with no org or licence but with a role seeded under L1.
            var user = await Seed.User(s, null, null, role);

            Assert.Equal(role, (await users.GetByMobileAsync(user.C_Mobile)).UserRole);
            Assert.True(await users.IsExistByMobileAsync(user.C_Mobile));
            // An unknown mobile gives false from the existence check and null from the lookup, not
            // an exception.
            Assert.False(await users.IsExistByMobileAsync(Seed.Unique("m")));
            Assert.Null(await users.GetByMobileAsync(Seed.Unique("m")));
        }
    }
}
