/*
 * Integration tests for the organisation, post, user-post, login log and app version services,
 * each resolved from a session signed in on the shared InspectionHost. Seed.Unique supplies
 * distinct licence, post and app codes, so tests can share one database. Several tests check how
 * the session's licence, licence type and organisation id scope what a query returns. OWNER
 * sessions see their own licence's tree, or the subtree of their organisation, while SYSTEM
 * sessions see every licence's organisations. Failures are plain Exceptions whose messages are
 * compared exactly, so any change to a message text breaks these tests.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Service;
using Zentato.Inspection.Service.Interface;
using Zentato.Inspection.Service.SYS.Interface;

namespace Zentato.Inspection.Tests.Sys
{
    [Collection(InspectionCollection.Name)]
    public class OrgPostLogVersionTests
    {
        private readonly InspectionHost _host;

        public OrgPostLogVersionTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageOrganisations()
        {
            // A fresh licence means the tree returned to this session holds only what this test
            // creates, which is why Single works below.
            var licence = Seed.Unique("L");
            using var s = _host.SignIn(licence: licence, licenseType: "OWNER");
            var orgs = s.Get<ITsysOrganizeService>();
            // Without a parent, CreateAsync needs both a licence code and a type. The third call
            // gives a parent code that matches no organisation and fails on the parent lookup.
            Assert.Equal("许可证编号不可以为空值", (await Assert.ThrowsAsync<Exception>(() => orgs.CreateAsync(new TsysOrganizeCreateViewModel { C_Type = "t", C_Name = "x" }))).Message);
            Assert.Equal("类型不可以为空值", (await Assert.ThrowsAsync<Exception>(() => orgs.CreateAsync(new TsysOrganizeCreateViewModel { C_LicenseCode = licence, C_Name = "x" }))).Message);
            Assert.Equal("没有父节点数据", (await Assert.ThrowsAsync<Exception>(() => orgs.CreateAsync(new TsysOrganizeCreateViewModel { C_ParentCode = Guid.NewGuid(), C_Name = "x" }))).Message);

            await orgs.CreateAsync(new TsysOrganizeCreateViewModel { C_LicenseCode = licence, C_Type = "ORG_TYPE_002", C_Name = "集团" });
            var root = (await orgs.GetListTreeAsync()).Single();
            // The root's C_Level is expected to equal its K_ID as a string, and its C_LName is
            // just its own name.
            Assert.Equal((root.K_ID.ToString(), "集团", "ORG_TYPE_002"), (root.C_Level, root.C_LName, root.C_Type));
            // A child created with only a parent code and a name takes its licence and type from
            // the parent. Its C_LName is the parent's path plus "/" and its own name: "集团" and
            // "一部" give "集团/一部". Its C_Level starts with the parent's level followed by ".".
            await orgs.CreateAsync(new TsysOrganizeCreateViewModel { C_ParentCode = root.C_Code, C_Name = "一部" });
            var child = (await orgs.GetListTreeAsync()).Single().Children.Single();
            Assert.Equal(("集团/一部", licence, "ORG_TYPE_002"), (child.C_LName, child.C_LicenseCode, child.C_Type));
            Assert.StartsWith(root.C_Level + ".", child.C_Level);

            await orgs.UpdateAsync(child.C_Code, new TsysOrganizeUpdateViewModel { C_Name = "二部", C_Type = "ORG_TYPE_002", C_Status = "1" });
            Assert.Equal("二部", (await orgs.GetByIdAsync(child.C_Code)).C_Name);
            // Deletion is soft and sets status "0". GetOrganizeListTreeAsync then leaves the child
            // out, while GetListTreeAsync still lists it, so the two tree queries differ on status
            // filtering.
            await orgs.DeleteAsync(child.C_Code);
            Assert.Equal("0", (await orgs.GetByIdAsync(child.C_Code)).C_Status);
            Assert.Empty((await orgs.GetOrganizeListTreeAsync()).Single().Children);
            Assert.Single((await orgs.GetListTreeAsync()).Single().Children);
            // For an unknown code, update and delete throw with different messages.
            Assert.Equal("没有此组织", (await Assert.ThrowsAsync<Exception>(() => orgs.UpdateAsync(Guid.NewGuid(), new TsysOrganizeUpdateViewModel()))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => orgs.DeleteAsync(Guid.NewGuid()))).Message);

            var code = Guid.NewGuid();
            // CreateOneAsync takes a view model with a caller-chosen C_Code, and the row can then
            // be read back by that code.
            await orgs.CreateOneAsync(new TsysOrganizeViewModel { C_Code = code, C_LicenseCode = licence, C_Name = "直建", C_Level = "x", C_Status = "1" });
            Assert.Equal("直建", (await orgs.GetByIdAsync(code)).C_Name);
        }

        [Fact]
        public async Task OrganisationTreesAreScopedByTheCaller()
        {
            var licence = Seed.Unique("L");
            var other = Seed.Unique("L");
            using var s = _host.SignIn(licence: licence, licenseType: "OWNER");
            var orgs = s.Get<ITsysOrganizeService>();
            // The two roots belong to different licences. The session holds only the first
            // licence, so GetListTreeAsync below returns just "甲", and Single depends on that
            // scoping.
            await orgs.CreateAsync(new TsysOrganizeCreateViewModel { C_LicenseCode = licence, C_Type = "ORG_TYPE_001", C_Name = "甲" });
            await orgs.CreateAsync(new TsysOrganizeCreateViewModel { C_LicenseCode = other, C_Type = "ORG_TYPE_003", C_Name = "乙" });
            var root = (await orgs.GetListTreeAsync()).Single();
            await orgs.CreateAsync(new TsysOrganizeCreateViewModel { C_ParentCode = root.C_Code, C_Name = "甲一" });
            var branch = (await orgs.GetListTreeAsync()).Single().Children.Single();
            // A third level is added so that GetByOrganizeCodeAsync on the branch can be checked
            // to return the branch with its child nested under it.
            await orgs.CreateAsync(new TsysOrganizeCreateViewModel { C_ParentCode = branch.C_Code, C_Name = "甲一组" });

            Assert.Equal("甲一组", (await orgs.GetByOrganizeCodeAsync(branch.C_Code)).Single().Children.Single().C_Name);
            // GetOrgsByAsync groups organisations. The three created under the session's licence
            // (root, branch and leaf) are all expected in OwnerOrgList, and SupplierOrgList is
            // expected to be empty. The count of 3 holds only because the licence is fresh.
            var grouped = await orgs.GetOrgsByAsync();
            Assert.Equal(3, grouped.OwnerOrgList.Count());
            Assert.Empty(grouped.SupplierOrgList);

            // A session whose organizeId is the branch gets a tree rooted at that branch, so its
            // single root is "甲一", not "甲".
            using var inBranch = _host.SignIn(licence: licence, licenseType: "OWNER", organizeId: branch.C_Code.ToString());
            Assert.Equal("甲一", (await inBranch.Get<ITsysOrganizeService>().GetListTreeAsync()).Single().C_Name);
            // With licence type "SYSTEM" neither the organisation id nor the licence narrows the
            // tree: it holds the top root and the other licence's root.
            using var system = _host.SignIn(licence: licence, licenseType: "SYSTEM", organizeId: branch.C_Code.ToString());
            var all = await system.Get<ITsysOrganizeService>().GetListTreeAsync();
            Assert.Contains(all, o => o.C_Code == root.C_Code);
            Assert.Contains(all, o => o.C_LicenseCode == other);
        }

        [Fact]
        public async Task ManagePosts()
        {
            using var s = _host.SignIn();
            var posts = s.Get<ITsysPostService>();
            var code = Seed.Unique("POST");

            // The post is created without a status and is expected to start with "1". It is picked
            // out of GetAllAsync by its unique code because other posts may exist.
            await posts.CreateOneAsync(new TsysPostViewModel { C_Code = code, C_Name = "班长" });
            var post = (await posts.GetAllAsync()).Single(p => p.C_Code == code);
            Assert.Equal("1", post.C_Status);
            await posts.UpdateAsync(post.G_ID, new TsysPostUpdateViewModel { C_Code = code, C_Name = "组长", C_Status = "1" });
            Assert.Equal("组长", (await posts.GetByIdAsync(post.G_ID)).C_Name);
            // Deleting a post is a soft delete. For an unknown id, delete and update throw with
            // different messages.
            await posts.DeleteAsync(post.G_ID);
            Assert.Equal("0", (await posts.GetByIdAsync(post.G_ID)).C_Status);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => posts.DeleteAsync(Guid.NewGuid()))).Message);
            Assert.Equal("没有数据", (await Assert.ThrowsAsync<Exception>(() => posts.UpdateAsync(Guid.NewGuid(), new TsysPostUpdateViewModel()))).Message);
        }

        [Fact]
        public async Task AssignPostToUser()
        {
            using var s = _host.SignIn();
            var userPosts = s.Get<ITsysUserPostService>();
            var user = Guid.NewGuid();
            var first = Guid.NewGuid();
            var second = Guid.NewGuid();

            await userPosts.CreateOneAsync(new TsysUserPostViewModel { G_UserCode = user, G_PostCode = first });
            var assigned = await userPosts.GetUserPostsByUserIdAsync(user);
            // A user holds one post assignment at a time: creating a second one removes the first
            // row, so GetByIdAsync on its id returns null.
            await userPosts.CreateOneAsync(new TsysUserPostViewModel { G_UserCode = user, G_PostCode = second });
            Assert.Null(await userPosts.GetByIdAsync(assigned.G_ID));
            // GetUserPostsByUserIdAsync returns a single assignment rather than a list, which is
            // why G_ID is read from it directly.
            var current = await userPosts.GetUserPostsByUserIdAsync(user);
            Assert.Equal(second, (await userPosts.GetByIdAsync(current.G_ID)).G_PostCode);

            // Deleting an assignment removes it outright: the user has none afterwards, and
            // deleting the same id again throws.
            await userPosts.DeleteAsync(current.G_ID);
            Assert.Null(await userPosts.GetUserPostsByUserIdAsync(user));
            Assert.Equal("没有数据", (await Assert.ThrowsAsync<Exception>(() => userPosts.DeleteAsync(current.G_ID))).Message);
        }

        [Fact]
        public async Task WriteAndQueryTheLoginLog()
        {
            using var admin = _host.SignIn();
            // The user is created with licence "L9" and this role, so the log rows written in the
            // user's own session can be checked for both.
            var role = await Seed.Role(admin, "L1", Seed.Unique("角色"));
            var user = await Seed.User(admin, null, "L9", role);
            // The session's user id and name are what the log service writes onto entries that do
            // not supply their own.
            using var s = _host.SignIn(user.C_UserID, userName: "王五");
            var log = s.Get<IsysLoginService>();
            var account = Seed.Unique("acct");

            // The first entry sets its own name, account and an earlier time. The second gives
            // only the operation text.
            await log.CreateOneAsync(new sysLoginViewModel { C_UserName = "王五", C_AccountNumber = account, C_OperationInfo = "登录系统!", D_CreateOn = DateTime.Now.AddMinutes(-1) });
            await log.CreateOneAsync(new sysLoginViewModel { C_OperationInfo = "退出系统!" });

            // Searching by the user's mobile is expected to find only the entry written without an
            // account number, and not the entry with the explicit account. The paged search also
            // sets TotalCount.
            var search = new LogInLogSearchModel { C_AccountNumber = user.C_Mobile, IsPagination = true, PageIndex = 1, PageSize = 10 };
            var logout = (await log.GetConditionAsync(search)).Single();
            Assert.Equal(1, search.TotalCount);
            // The licence, role and creator are expected to come from the signed-in user: the role
            // as its Guid's string form and C_CreateBy as the user id's string form.
            Assert.Equal(("王五", "L9", role.ToString(), user.C_UserID.ToString()), (logout.C_UserName, logout.C_LicenseCode, logout.C_Role, logout.C_CreateBy));
            var login = (await log.GetConditionAsync(new LogInLogSearchModel { C_AccountNumber = account })).Single();
            Assert.Equal("登录系统!", (await log.GetByIdAsync(login.C_ID)).C_OperationInfo);
            // Deleting a log entry removes it outright, so the account search comes back empty.
            await log.DeleteAsync(login.C_ID);
            Assert.Empty(await log.GetConditionAsync(new LogInLogSearchModel { C_AccountNumber = account }));
        }

        [Fact]
        public async Task ManageAppVersions()
        {
            using var s = _host.SignIn();
            var versions = s.Get<ITsysVersionService>();
            var app = Seed.Unique("APP");

            await versions.CreateOneAsync(new TsysVersionViewModel { C_AppCode = app, C_VersionCode = "1.0.0", C_DownloadURL = "/app/1.apk" });
            var search = new TsysVersionSearchModel { C_AppCode = app, IsPagination = true, PageIndex = 1, PageSize = 10 };
            // The paged search by app code sets TotalCount on the search model, just as the store
            // and log searches do.
            var version = (await versions.GetConditionAsync(search)).Single();
            Assert.Equal(1, search.TotalCount);
            await versions.UpdateAsync(version.C_ID, new TsysVersionUpdateModel { C_AppCode = app, C_VersionCode = "1.0.1", C_UpdateContent = "修复" });
            Assert.Equal("1.0.1", (await versions.GetByIdAsync(version.C_ID)).C_VersionCode);
            Assert.Contains(await versions.GetAllAsync(), v => v.C_ID == version.C_ID);

            // Deleting a version is a soft delete: status becomes "0" and the version drops out of
            // GetAllAsync and the app search. An unknown id gives a message different from the
            // post and organisation services.
            await versions.DeleteAsync(version.C_ID);
            Assert.Equal("0", (await versions.GetByIdAsync(version.C_ID)).C_Status);
            Assert.DoesNotContain(await versions.GetAllAsync(), v => v.C_ID == version.C_ID);
            Assert.Empty(await versions.GetConditionAsync(search));
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => versions.DeleteAsync(Guid.NewGuid()))).Message);
        }
    }
}
