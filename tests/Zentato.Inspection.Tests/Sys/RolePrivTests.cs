/*
 * Integration tests for roles, user-role and role-privilege assignment, role-to-handheld links and
 * the privilege tree, built on the shared InspectionHost and the Seed helpers. Role queries are
 * scoped by the session's licence unless its licence type is "SYSTEM". CreateRolePrivsAsync and
 * the role-hand CreateAsync replace a role's whole set with the given list, while the role-hand
 * CreateOneAsync adds a single link. Privilege deletion is guarded: a privilege with children, or
 * one linked from a licence type, cannot be deleted. Failures are plain Exceptions whose messages
 * are compared exactly.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Service;
using Zentato.Inspection.Service.SYS.Interface;

namespace Zentato.Inspection.Tests.Sys
{
    [Collection(InspectionCollection.Name)]
    public class RolePrivTests
    {
        private readonly InspectionHost _host;

        public RolePrivTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageRoles()
        {
            using var s = _host.SignIn();
            var roles = s.Get<ITsysRoleService>();
            // Seed.Licence returns a licence whose name, type and organisation come back joined
            // onto every role listed below.
            var licence = await Seed.Licence(s);

            // Roles made by both create paths, CreateAsync from a create model and CreateOneAsync
            // from a view model, are listed together for the licence.
            await roles.CreateAsync(new TsysRoleCreateViewModel { C_LicenseCode = licence.C_Code, C_Name = "管理员" });
            await roles.CreateOneAsync(new TsysRoleViewModel { C_LicenseCode = licence.C_Code, C_Name = "巡检员" });
            // The second argument filters by status: "1" gives only active roles, and null, used
            // further down, gives all of them.
            var listed = (await roles.GetBylicenseCodeAsync(licence.C_Code, "1")).ToList();
            Assert.Equal(new[] { "巡检员", "管理员" }.ToHashSet(), listed.Select(r => r.C_Name).ToHashSet());
            // Each listed role carries joined licence data: the licence name, type code, type name
            // and organisation name. The expected strings are the values Seed.Licence writes.
            Assert.All(listed, r => Assert.Equal(("授权", licence.C_TypeCode, "类型", "总部"), (r.LicenseName, r.LicenseTypeCode, r.LicenseTypeName, r.OrgName)));
            var id = listed.Single(r => r.C_Name == "巡检员").C_Code;

            await roles.UpdateAsync(id, new TsysRoleUpdateViewModel { C_LicenseCode = licence.C_Code, C_Name = "巡检员", C_Description = "现场", C_Status = "1" });
            Assert.Equal("现场", (await roles.GetByIdAsync(id)).C_Description);
            // Deleting a role is a soft delete: after it the active list holds one role and the
            // unfiltered list still holds two.
            await roles.DeleteAsync(id);
            Assert.Equal("0", (await roles.GetByIdAsync(id)).C_Status);
            Assert.Single(await roles.GetBylicenseCodeAsync(licence.C_Code, "1"));
            Assert.Equal(2, (await roles.GetBylicenseCodeAsync(licence.C_Code, null)).Count());
            // For an unknown id, delete and update throw with different messages.
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => roles.DeleteAsync(Guid.NewGuid()))).Message);
            Assert.Equal("没有数据", (await Assert.ThrowsAsync<Exception>(() => roles.UpdateAsync(Guid.NewGuid(), new TsysRoleUpdateViewModel()))).Message);
        }

        [Fact]
        public async Task RolesAreScopedByLicence()
        {
            var mine = Seed.Unique("L");
            var other = Seed.Unique("L");
            using var s = _host.SignIn(licence: mine, licenseType: "OWNER");
            // Both roles are seeded from the same OWNER session, but GetAllAsync in that session
            // returns only the one under the session's own licence.
            var own = await Seed.Role(s, mine);
            var foreign = await Seed.Role(s, other);

            var seen = (await s.Get<ITsysRoleService>().GetAllAsync()).Select(r => r.C_Code).ToList();
            Assert.Contains(own, seen);
            Assert.DoesNotContain(foreign, seen);

            // A "SYSTEM" session with the same licence sees roles from both licences.
            using var system = _host.SignIn(licence: mine, licenseType: "SYSTEM");
            seen = (await system.Get<ITsysRoleService>().GetAllAsync()).Select(r => r.C_Code).ToList();
            Assert.Contains(own, seen);
            Assert.Contains(foreign, seen);
        }

        [Fact]
        public async Task AssignRolesToUser()
        {
            using var s = _host.SignIn();
            var userRoles = s.Get<ITsysUserRoleService>();
            var first = await Seed.Role(s, "L1", Seed.Unique("甲"));
            var second = await Seed.Role(s, "L1", Seed.Unique("乙"));
            // The user is created through Seed.User with the first role.
            var user = (await Seed.User(s, null, null, first)).C_UserID;

            // After adding the second role with CreateOneAsync, the user's role list is expected
            // to hold exactly one entry, and that entry is the second role.
            await userRoles.CreateOneAsync(new TsysUserRoleViewModel { C_UserCode = user, C_RoleCode = second });
            Assert.Equal(second, (await userRoles.GetUserRolesByUserIdAsync(user)).Single().C_RoleCode);
            // CreateRolesAsync with both role codes leaves the user with two role entries.
            await userRoles.CreateRolesAsync(new TsysUserRoleCreateModel { C_UserCode = user, RoleCodeList = new[] { second, first } });
            Assert.Equal(2, (await userRoles.GetUserRolesByUserIdAsync(user)).Count());
            // Here GetByIdAsync and DeleteAsync take the user id, not a row id. GetByIdAsync
            // returns one of the user's roles, and DeleteAsync removes that role's row, as the
            // next check on one.C_RoleCode shows.
            var one = await userRoles.GetByIdAsync(user);
            Assert.Equal(user, one.C_UserCode);

            await userRoles.DeleteAsync(user);
            Assert.DoesNotContain(await userRoles.GetUserRolesByUserIdAsync(user), r => r.C_RoleCode == one.C_RoleCode);
            Assert.Equal("没有数据", (await Assert.ThrowsAsync<Exception>(() => userRoles.DeleteAsync(Guid.NewGuid()))).Message);
        }

        [Fact]
        public async Task AssignPrivilegesToRole()
        {
            using var s = _host.SignIn();
            var userRoles = s.Get<ITsysUserRoleService>();
            var role = await Seed.Role(s, "L1", Seed.Unique("角色"));

            await userRoles.CreateRolePrivsAsync(new TsysRolePrivCreateModel { C_RoleCode = role, PrivCodeList = new[] { "P1", "P2" } });
            Assert.Equal(new[] { "P1", "P2" }, (await userRoles.GetRolePrivsByRoleIdAsync(role.ToString())).Select(p => p.C_PrivilegeCode));
            // The second call replaces the role's privilege set: "P1" is gone, and "P2" and "P3"
            // come back in the order given.
            await userRoles.CreateRolePrivsAsync(new TsysRolePrivCreateModel { C_RoleCode = role, PrivCodeList = new[] { "P2", "P3" } });
            Assert.Equal(new[] { "P2", "P3" }, (await userRoles.GetRolePrivsByRoleIdAsync(role.ToString())).Select(p => p.C_PrivilegeCode));
        }

        [Fact]
        public async Task AssignHandsToRole()
        {
            using var s = _host.SignIn();
            var hands = s.Get<ITsysRoleHandServices>();
            var role = await Seed.Role(s, "L1", Seed.Unique("角色"));
            var first = (await Seed.Add(s, new TDEV_Hand { C_ID = Guid.NewGuid(), C_Name = "一号机", C_QRCode = "q", D_ProdDate = DateTime.Today })).C_ID;
            var second = (await Seed.Add(s, new TDEV_Hand { C_ID = Guid.NewGuid(), C_Name = "二号机", C_QRCode = "q", D_ProdDate = DateTime.Today })).C_ID;

            // CreateAsync replaces the role's set of handheld devices, so after the second call
            // with only the second device the list holds one entry. Each listed entry carries the
            // hand name and role name joined from their own tables.
            await hands.CreateAsync(new AddRoleHandModel { C_RoleCode = role, HandList = new() { first, second } });
            Assert.Equal(2, (await hands.GetRoleHandListAsync(role)).Count());
            await hands.CreateAsync(new AddRoleHandModel { C_RoleCode = role, HandList = new() { second } });
            var listed = (await hands.GetRoleHandListAsync(role)).Single();
            Assert.Equal(("二号机", (await s.Get<ITsysRoleService>().GetByIdAsync(role)).C_Name), (listed.C_HandName, listed.C_RoleName));
            // CreateOneAsync adds one link and leaves existing links in place, bringing the count
            // back to two.
            await hands.CreateOneAsync(new TSYSRoleHandViewModel { C_RoleCode = role, C_HandCode = first });
            Assert.Equal(2, (await hands.GetRoleHandListAsync(role)).Count());

            // DeleteRoleHandAsync takes the hand first and the role second, and removes only that
            // pair. GetByIdAsync takes a role id and returns the link that remains. Deleting the
            // same pair again throws, and DeleteAsync on the role removes every link it has left.
            await hands.DeleteRoleHandAsync(first, role);
            Assert.Equal(second, (await hands.GetByIdAsync(role)).C_HandCode);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => hands.DeleteRoleHandAsync(first, role))).Message);
            await hands.DeleteAsync(role);
            Assert.Empty(await hands.GetRoleHandListAsync(role));
        }

        [Fact]
        public async Task ManagePrivilegeTree()
        {
            using var s = _host.SignIn();
            var privs = s.Get<ITsysPrivService>();
            var root = Seed.Unique("P");
            var module = Seed.Unique("M");
            // The root's C_Module refers to this code-detail row, and the tree query later shows
            // that row's name as C_ModuleName.
            await Seed.Add(s, new TBDM_CodeDetail { C_Code = module, C_Name = "巡检模块", C_Status = "1", D_CreateOn = DateTime.Now });
            await privs.CreateOneAsync(new TsysPrivViewModel { C_Code = root, C_Name = root, C_Module = module, I_Sort = 1 });
            await privs.CreateOneAsync(new TsysPrivViewModel { C_Code = root + "A", C_ParentCode = root, C_Name = "点检", I_Sort = 1 });
            await privs.CreateOneAsync(new TsysPrivViewModel { C_Code = root + "B", C_ParentCode = root, C_Name = "维保", I_Sort = 2 });
            // A privilege needs a code, and the code must not already exist. Each check throws
            // with its own message.
            Assert.Equal("请输入编号！", (await Assert.ThrowsAsync<Exception>(() => privs.CreateOneAsync(new TsysPrivViewModel { C_Name = "无" }))).Message);
            Assert.Equal("编号已存在！", (await Assert.ThrowsAsync<Exception>(() => privs.CreateOneAsync(new TsysPrivViewModel { C_Code = root }))).Message);

            // Searching by the root's name and status "1" returns the root alone at the top, with
            // its children nested in I_Sort order. Searching by C_ParentCode returns the two
            // children as a flat list.
            var tree = (await privs.GetPrivTree(new TsysPrivSearch { C_Name = root, C_Status = "1" })).Single();
            Assert.Equal("巡检模块", tree.C_ModuleName);
            Assert.Equal(new[] { "点检", "维保" }, tree.Children.Select(c => c.C_Name));
            Assert.Equal(2, (await privs.GetPrivTree(new TsysPrivSearch { C_ParentCode = root })).Count);

            await privs.UpdateOneAsync(root + "A", new TsysPrivViewModel { C_Code = root + "A", C_ParentCode = root, C_Name = "巡检", C_Status = "1" });
            Assert.Equal("巡检", (await privs.GetByIdAsync(root + "A")).C_Name);
            // UpdateStatusAsync takes only the code and here moves the status from "1" to "0". The
            // active tree then lists one child.
            await privs.UpdateStatusAsync(root + "A");
            Assert.Equal("0", (await privs.GetByIdAsync(root + "A")).C_Status);
            Assert.Single((await privs.GetPrivTree(new TsysPrivSearch { C_Name = root, C_Status = "1" })).Single().Children);

            // a privilege with children, or tied to a licence type, is not deleted
            Assert.Equal("该数据下存在子级，删除失败！", (await Assert.ThrowsAsync<Exception>(() => privs.DeleteAsync(root))).Message);
            // This licence-type row links to the second child; that link is what blocks the delete
            // below.
            await Seed.Add(s, new TSYS_LicenseTypePriv { C_LicenseTypeCode = Seed.Unique("T"), C_PrivilegeCode = root + "B", D_CreateOn = DateTime.Now });
            Assert.Equal("该关联其它表，删除失败！", (await Assert.ThrowsAsync<Exception>(() => privs.DeleteAsync(root + "B"))).Message);
            // The first child has no children and no links, so it is removed outright:
            // GetByIdAsync returns null, and deleting it again throws.
            await privs.DeleteAsync(root + "A");
            Assert.Null(await privs.GetByIdAsync(root + "A"));
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => privs.DeleteAsync(root + "A"))).Message);
        }
    }
}
