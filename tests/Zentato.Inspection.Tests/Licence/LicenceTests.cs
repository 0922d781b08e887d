/*
 * Covers licences, licence types, the privileges a type grants and the large-screen templates
 * linked to a licence, through scopes of the shared host whose claims decide what each call sees
 * or may change. CreateLicence is the common setup, creating a type "T" licence and finding it
 * again by its unique name. Tests open several SignIn scopes in turn, writing in one and checking
 * in another with different licence, licence type or user name claims. Privilege and template rows
 * are seeded directly through InspectionDbContext before the services use them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Service;
using Zentato.Inspection.Service.SYS.Interface;

namespace Zentato.Inspection.Tests.Licence
{
    [Collection(InspectionCollection.Name)]
    public class LicenceTests
    {
        private readonly InspectionHost _host;

        public LicenceTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Appends a hyphen-free Guid, so Unique("TYPE") gives "TYPE" followed by 32 hex digits,
        /// keeping names and codes apart across tests sharing one database.
        /// </summary>
        private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Creates a licence valid for one year from today and reads it back by name; Single fails
        /// on zero or several matches, which is why callers pass unique names. The returned model
        /// carries the C_ID and C_Code the tests need.
        /// </summary>
        private static async Task<TsysLicenseViewModel> CreateLicence(ITsysLicenseService service, string name)
        {
            await service.CreateOneAsync(new TsysLicenseViewModel { C_TypeCode = "T", C_Name = name, D_StartDate = DateTime.Today, D_EndDate = DateTime.Today.AddYears(1) });
            return (await service.GetConditionAsync(new TsysLicenseSearchModel { C_Name = name })).Single();
        }

        [Fact]
        public async Task ManageLicences()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITsysLicenseService>();
            var name = Unique("客户");

            var created = await CreateLicence(service, name);
            // No C_Code was supplied on create; it is expected to be generated with the type code
            // "T" as prefix, and the licence to start active.
            Assert.StartsWith("T", created.C_Code);
            Assert.Equal("1", created.C_Status);

            await service.UpdateAsync(created.C_ID, new TsysLicenseUpdateModel { C_TypeCode = "T", C_Code = created.C_Code, C_Name = name, C_Remark = "续期", C_Status = "1", D_StartDate = DateTime.Today, D_EndDate = DateTime.Today.AddYears(2) });
            var updated = await service.GetByIdAsync(created.C_ID);
            Assert.Equal("续期", updated.C_Remark);
            Assert.Equal(DateTime.Today.AddYears(2), updated.D_EndDate);
            Assert.Contains(await service.GetAllAsync(), l => l.C_ID == created.C_ID);

            // Delete is expected to set C_Status to "0" and keep the row, so the search limited to
            // status "1" finds nothing and sets TotalCount to 0.
            await service.DeleteAsync(created.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(created.C_ID)).C_Status);
            var search = new TsysLicenseSearchModel { C_Name = name, C_Status = "1" };
            Assert.Empty(await service.GetConditionAsync(search));
            Assert.Equal(0, search.TotalCount);
            await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()));
            await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Guid.NewGuid(), new TsysLicenseUpdateModel()));
        }

        [Fact]
        public async Task OnlyASystemCallerSeesEveryLicence()
        {
            TsysLicenseViewModel mine, other;
            using (var s = _host.SignIn())
            {
                var service = s.Get<ITsysLicenseService>();
                mine = await CreateLicence(service, Unique("甲"));
                other = await CreateLicence(service, Unique("乙"));
            }
            // A caller whose licence and licence type claims are both "SYSTEM" is expected to see
            // every licence, both created above included.
            using (var s = _host.SignIn(licence: "SYSTEM", licenseType: "SYSTEM"))
            {
                var all = await s.Get<ITsysLicenseService>().GetAllByOrgTypeAsync();
                Assert.Contains(all, l => l.C_ID == mine.C_ID);
                Assert.Contains(all, l => l.C_ID == other.C_ID);
            }
            // A caller whose licence claim is mine's code and whose type is "T" is expected to see
            // only that licence.
            using (var s = _host.SignIn(licence: mine.C_Code, licenseType: "T"))
            {
                Assert.Equal(mine.C_ID, (await s.Get<ITsysLicenseService>().GetAllByOrgTypeAsync()).Single().C_ID);
            }
        }

        [Fact]
        public async Task ManageLicenceTypes()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITsysLicenseService>();
            var code = Unique("TYPE");

            // A second create with the same C_Code throws with a fixed message, whatever the other
            // fields hold.
            await service.CreateLicenseTypeOneAsync(new TSYS_LicenseType { C_Code = code, C_Name = "标准版", I_MaxMemberQty = 10 });
            var error = await Assert.ThrowsAsync<Exception>(() => service.CreateLicenseTypeOneAsync(new TSYS_LicenseType { C_Code = code, C_Name = "重复" }));
            Assert.Equal("编号已存在", error.Message);

            await service.UpdateLicenseTypeAsync(code, new TSYS_LicenseType { C_Name = "高级版", I_MaxMemberQty = 50, I_MaxSpotQty = 500, I_MaxFileSize = 20, I_Sort = 2, C_Remark = "升级" });
            var type = (await service.GetALLLicenseType()).Single(t => t.C_Code == code);
            Assert.Equal(("高级版", 50, 500, 20, "升级"), (type.C_Name, type.I_MaxMemberQty, type.I_MaxSpotQty, type.I_MaxFileSize, type.C_Remark));
            await Assert.ThrowsAsync<Exception>(() => service.UpdateLicenseTypeAsync(Unique("NONE"), new TSYS_LicenseType()));
        }

        [Fact]
        public async Task LicenceTypePrivileges()
        {
            var type = Unique("TYPE");
            // The three privileges form a chain through C_ParentCode: menu is the root, page its
            // child, button the page's child.
            var (menu, page, button) = (Unique("M"), Unique("P"), Unique("B"));
            using (var s = _host.SignIn())
            {
                var db = s.Get<InspectionDbContext>();
                db.AddRange(new TSYS_Priv { C_Code = menu, C_Name = "菜单", C_Status = "1", I_Sort = 1 },
                    new TSYS_Priv { C_Code = page, C_ParentCode = menu, C_Name = "页面", C_Status = "1", I_Sort = 1 },
                    new TSYS_Priv { C_Code = button, C_ParentCode = page, C_Name = "按钮", C_Status = "1", I_Sort = 1 });
                await db.SaveChangesAsync();
            }
            using (var s = _host.SignIn(licenseType: "SYSTEM"))
            {
                var service = s.Get<ITsysLicenseService>();
                await service.CreateLicensePrivByType(type, new[] { menu, page, button });
                // Granting again for the same type replaces the earlier set, leaving menu and
                // page; the expected list is in code order, so the read must return that order.
                await service.CreateLicensePrivByType(type, new[] { menu, page });
                Assert.Equal(new[] { menu, page }.OrderBy(c => c), (await service.GetLicensePrivsByTypeIdAsync(type)).Select(p => p.C_PrivilegeCode));
            }
            using (var s = _host.SignIn(licenseType: type))
            {
                var service = s.Get<ITsysLicenseService>();
                // With null, the tree is built for the caller's own licence type claim and holds
                // only granted privileges, so button is missing under page.
                var tree = await service.GetLicensePrivByType(null);
                Assert.Equal(type, tree.LicenseTypeCode);
                var root = tree.LicenseTypePrivS.Single();
                Assert.Equal(menu, root.C_Code);
                Assert.Equal(page, root.Children.Single().C_Code);
                Assert.Empty(root.Children.Single().Children);
                Assert.Equal(menu, (await service.GetLicensePrivByType(type)).LicenseTypePrivS.Single().C_Code);

                // A caller whose type is not "SYSTEM" may not grant to the "SYSTEM" type; the call
                // throws and adds nothing.
                var error = await Assert.ThrowsAsync<Exception>(() => service.CreateLicensePrivByType("SYSTEM", new[] { menu }));
                Assert.Equal("禁止设置管理员权限", error.Message);
                Assert.DoesNotContain(await service.GetLicensePrivsByTypeIdAsync("SYSTEM"), p => p.C_PrivilegeCode == menu);
                // Granting to its own type is allowed and again replaces the set, leaving only
                // button.
                await service.CreateLicensePrivByType(type, new[] { button });
                Assert.Equal(button, (await service.GetLicensePrivsByTypeIdAsync(type)).Single().C_PrivilegeCode);
            }
        }

        [Fact]
        public async Task LicenceLargeScreenTemplates()
        {
            var (first, second) = (Unique("S"), Unique("S"));
            // This user name claim is expected as C_Creator on every template link.
            using var s = _host.SignIn(userName: "管理员");
            var db = s.Get<InspectionDbContext>();
            db.AddRange(new TLGS_LargeScreenTemplate { C_ID = first, C_Name = "运维大屏" }, new TLGS_LargeScreenTemplate { C_ID = second, C_Name = "巡检大屏" });
            await db.SaveChangesAsync();
            var licence = await CreateLicence(s.Get<ITsysLicenseService>(), Unique("客户"));
            var service = s.Get<ILicenseLargeScreenTemplateService>();

            await service.CreateAsync(new AddLicenseLargeScreenTemplateModel { C_LicenseCode = licence.C_Code, LargeScreenTemplateList = new() { first, second } });
            var list = (await service.GetLicenseLargeScreenTemplateListAsync(licence.C_Code)).ToList();
            Assert.Equal(new[] { "运维大屏", "巡检大屏" }.OrderBy(n => n), list.Select(t => t.C_LargeScreenTemplateName).OrderBy(n => n));
            Assert.All(list, t => Assert.Equal((licence.C_Name, "管理员"), (t.C_LicenseName, t.C_Creator)));

            // CreateAsync with a list replaces the licence's links, leaving only the second;
            // CreateOneAsync then adds a single link, bringing the count back to two.
            await service.CreateAsync(new AddLicenseLargeScreenTemplateModel { C_LicenseCode = licence.C_Code, LargeScreenTemplateList = new() { second } });
            Assert.Equal(second, (await service.GetLicenseLargeScreenTemplateListAsync(licence.C_Code)).Single().C_LargeScreenTemplateCode);
            await service.CreateOneAsync(new LicenseLargeScreenTemplateModel { C_LicenseCode = licence.C_Code, C_LargeScreenTemplateCode = first });
            Assert.Equal(2, (await service.GetLicenseLargeScreenTemplateListAsync(licence.C_Code)).Count());

            // Removing the link by licence code and template code leaves the first; removing it
            // again throws with a fixed message.
            await service.DeleteLicenseLargeScreenTemplateAsync(licence.C_Code, second);
            Assert.Equal(first, (await service.GetLicenseLargeScreenTemplateListAsync(licence.C_Code)).Single().C_LargeScreenTemplateCode);
            var error = await Assert.ThrowsAsync<Exception>(() => service.DeleteLicenseLargeScreenTemplateAsync(licence.C_Code, second));
            Assert.Equal("没有此数据", error.Message);
        }
    }
}
