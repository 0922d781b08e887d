/*
 * Exercises the box template service and the box data point service through a session signed in on
 * the shared InspectionHost. Each test tags its records with a fresh Guid-based name or box code,
 * so searches on that value see only its own rows. The tests then check paging, audit stamping
 * with the signed-in user, edits, soft deletes and the exception messages for unknown ids. The
 * steps inside each test depend on their order, because later searches count the rows that earlier
 * creates and deletes left behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Box
{
    /// <summary>
    /// Tests in one xunit collection share a single InspectionHost fixture and are not run in
    /// parallel with each other.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class BoxTemplateSpotTests
    {
        private readonly InspectionHost _host;

        public BoxTemplateSpotTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageBoxTemplates()
        {
            var user = Guid.NewGuid();
            using var session = _host.SignIn(user);
            var service = session.Get<ITdevBoxTemplateService>();
            // The Guid suffix makes the name unique, so the name search below matches only the two
            // templates created here.
            var name = "模板" + Guid.NewGuid().ToString("N");
            await service.CreateOneAsync(new TdevBoxTemplateViewModel { C_Name = name + "B", C_Marker = "m", I_Sort = 2 });
            await service.CreateOneAsync(new TdevBoxTemplateViewModel { C_Name = name + "A", C_Marker = "m", I_Sort = 1 });

            // With two matches and PageSize 1, Single() proves that a page holds one row while
            // TotalCount still reports 2. The row returned is "A", which has I_Sort 1 but was
            // inserted second, so results are ordered by I_Sort ascending.
            var search = new TdevBoxTemplateSearchModel { C_Name = name, PageSize = 1 };
            var first = (await service.GetConditionAsync(search)).Single();
            Assert.Equal((2, name + "A", user, "1"), (search.TotalCount, first.C_Name, first.C_CreateBy, first.C_Status));
            // Creating a template writes a QR image under wwwroot, and C_QRCode stores its path
            // relative to that folder.
            Assert.True(File.Exists(Path.Combine("wwwroot", first.C_QRCode)));

            // C_QRCode is passed back unchanged, and C_Marker is the only field that differs from
            // the stored row.
            await service.UpdateAsync(first.C_ID, new TdevBoxTemplateUpdateModel { C_Name = name + "A", C_QRCode = first.C_QRCode, C_Marker = "新", I_Sort = 1, C_Status = "1" });
            var edited = await service.GetByIdAsync(first.C_ID);
            Assert.Equal(("新", user), (edited.C_Marker, edited.C_LastUpdatedBy));

            // Delete is soft. The default name search then returns only "B", but a search with
            // C_Status "0" still finds the deleted row.
            await service.DeleteAsync(first.C_ID);
            Assert.Equal(name + "B", (await service.GetConditionAsync(new TdevBoxTemplateSearchModel { C_Name = name })).Single().C_Name);
            Assert.Equal(first.C_ID, (await service.GetConditionAsync(new TdevBoxTemplateSearchModel { C_Name = name, C_Status = "0" })).Single().C_ID);

            // Unknown ids raise a plain Exception, and update and delete use different messages,
            // so each assertion must match its message exactly.
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync("x", new TdevBoxTemplateUpdateModel()))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync("x"))).Message);
        }

        [Fact]
        public async Task ManageBoxDataPoints()
        {
            var user = Guid.NewGuid();
            using var session = _host.SignIn(user);
            var service = session.Get<ITdevBoxDevSpotService>();
            var box = Guid.NewGuid().ToString();
            // Local factory in which only the Chinese name and the box code vary.
            TdevBoxDevSpotViewModel Point(string name, string boxCode) => new TdevBoxDevSpotViewModel { C_ChineseName = name, C_GroupName = "g", C_BoxCode = boxCode };
            await service.CreateOneAsync(Point("温度", box));
            await service.CreateOneAsync(Point("湿度", box));
            // Same Chinese name in a different box. It is accepted and left out of the search
            // below, which shows the name check is per box.
            await service.CreateOneAsync(Point("温度", Guid.NewGuid().ToString()));

            var search = new TdevBoxDevSpotSearchModel { C_BoxCode = box };
            var points = (await service.GetConditionAsync(search)).ToList();
            Assert.Equal(2, search.TotalCount);
            var temperature = points.Single(p => p.C_ChineseName == "温度");
            Assert.Equal((user, "1"), (temperature.C_CreateBy, temperature.C_Status));
            // The service fills in a non-empty C_DevSpotCode on create.
            Assert.False(string.IsNullOrEmpty(temperature.C_DevSpotCode));

            // a Chinese name is unique within its box
            Assert.Equal("中文名已被占用", (await Assert.ThrowsAsync<Exception>(() => service.CreateOneAsync(Point("温度", box)))).Message);
            // Renaming the temperature point to the humidity point's name in the same box fails
            // with the same message that create uses.
            var edit = new TdevBoxDevSpotUpdateModel { C_ChineseName = "湿度", C_GroupName = "g", C_BoxCode = box, C_DevSpotCode = temperature.C_DevSpotCode, C_Status = "1" };
            Assert.Equal("中文名已被占用", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(temperature.C_ID, edit))).Message);

            // Putting the point's own name back is accepted, so the duplicate check ignores the
            // row being updated.
            edit.C_ChineseName = "温度";
            edit.C_EnglishName = "temperature";
            await service.UpdateAsync(temperature.C_ID, edit);
            Assert.Equal(("temperature", user), ((await service.GetByIdAsync(temperature.C_ID)).C_EnglishName, (await service.GetByIdAsync(temperature.C_ID)).C_LastUpdatedBy));

            await service.DeleteAsync(temperature.C_ID);
            Assert.Equal("湿度", (await service.GetConditionAsync(new TdevBoxDevSpotSearchModel { C_BoxCode = box })).Single().C_ChineseName);
            // After the delete, the default search leaves the deleted point out, but C_Status "2"
            // returns both the deleted point and the live one, so that value applies no status
            // filter.
            Assert.Equal(2, (await service.GetConditionAsync(new TdevBoxDevSpotSearchModel { C_BoxCode = box, C_Status = "2" })).Count());
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync("x", edit))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync("x"))).Message);
        }
    }
}
