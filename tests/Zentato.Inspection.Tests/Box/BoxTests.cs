/*
 * Tests the box service: create, search, edit and delete of boxes, rules on box numbers, calls
 * made from a licensed session, and copying a box together with its data points. Box() and Edit()
 * build the create and update models. Each test uses a Guid string as store code, and every box
 * search filters on that store, so counts include only the boxes the test made. A box's QR image
 * path is derived from its id and the file is written under wwwroot. CopyBoxWithItsDataPoints also
 * uses the data point service, linking points to a box by its C_ID.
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
    [Collection(InspectionCollection.Name)]
    public class BoxTests
    {
        /// <summary>
        /// Fixed id the service writes to C_LastUpdatedBy when the session signs in with a licence
        /// instead of a user.
        /// </summary>
        private static readonly Guid SystemUser = Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
        private readonly InspectionHost _host;

        public BoxTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Thirty-two hex digits without hyphens. It serves as store code, box number suffix or an
        /// id that matches no row.
        /// </summary>
        private static string Unique() => Guid.NewGuid().ToString("N");

        /// <summary>
        /// The default template code "t" matches no created template, yet creation still succeeds
        /// in the tests below.
        /// </summary>
        private static TdevBoxViewModel Box(string store, string boxNo, string template = "t") => new TdevBoxViewModel
        {
            C_Name = "网关" + boxNo, C_BoxNo = boxNo, C_MachineCode = "M1", D_ProdDate = DateTime.Today, C_BoxTempCode = template, C_StoreCode = store, C_RunStatus = "1",
        };

        /// <summary>
        /// Copies every field of an existing box except the number and the remark, and forces run
        /// status and status to "1". The QR path goes back unchanged.
        /// </summary>
        private static TdevBoxUpdateModel Edit(TdevBoxViewModel box, string boxNo, string remark) => new TdevBoxUpdateModel
        {
            C_Name = box.C_Name, C_BoxNo = boxNo, C_QRCode = box.C_QRCode, C_MachineCode = box.C_MachineCode, D_ProdDate = box.D_ProdDate,
            C_BoxTempCode = box.C_BoxTempCode, C_StoreCode = box.C_StoreCode, C_RunStatus = "1", C_Status = "1", C_Remark = remark,
        };

        [Fact]
        public async Task ManageBoxes()
        {
            var user = Guid.NewGuid();
            using var session = _host.SignIn(user);
            var templates = session.Get<ITdevBoxTemplateService>();
            var service = session.Get<ITdevBoxService>();
            var store = Unique();
            var templateName = "模板" + Unique();
            // The template is created first so the box can reference its id. The unique name
            // search then retrieves that id.
            await templates.CreateOneAsync(new TdevBoxTemplateViewModel { C_Name = templateName, C_Marker = "m", C_ImagePath = "img/box.png" });
            var template = (await templates.GetConditionAsync(new TdevBoxTemplateSearchModel { C_Name = templateName })).Single();

            await service.CreateOneAsync(Box(store, "A" + store, template.C_ID));
            var search = new TdevBoxSearchModel { C_StoreCode = store };
            var box = (await service.GetConditionAsync(search)).Single();
            Assert.Equal(1, search.TotalCount);
            // The search joins the template, so C_BoxTempName and C_ImagePath come from the
            // template referenced by C_BoxTempCode.
            Assert.Equal((user, "1", templateName, "img/box.png"), (box.C_CreateBy, box.C_Status, box.C_BoxTempName, box.C_ImagePath));
            // The QR path is built from the box id. For example, id "abc" gives "qrcode/abc.png",
            // and the file lives at wwwroot/qrcode/abc.png.
            Assert.Equal($"qrcode/{box.C_ID}.png", box.C_QRCode);
            Assert.True(File.Exists(Path.Combine("wwwroot", box.C_QRCode)));

            await service.UpdateAsync(box.C_ID, Edit(box, "B" + store, "改"));
            // GetConditionByIdAsync returns the joined view, and GetByIdAsync reads the same
            // stored remark from the plain record.
            var edited = await service.GetConditionByIdAsync(box.C_ID);
            Assert.Equal(("B" + store, "改", user), (edited.C_BoxNo, edited.C_Remark, edited.C_LastUpdatedBy));
            Assert.Equal("改", (await service.GetByIdAsync(box.C_ID)).C_Remark);

            // Delete is soft. GetByIdAsync still finds the row with status "0", the default search
            // drops it, and a status "0" search returns it.
            await service.DeleteAsync(box.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(box.C_ID)).C_Status);
            Assert.Empty(await service.GetConditionAsync(new TdevBoxSearchModel { C_StoreCode = store }));
            Assert.Single(await service.GetConditionAsync(new TdevBoxSearchModel { C_StoreCode = store, C_Status = "0" }));
        }

        [Fact]
        public async Task GatewayNumberIsUniqueAndUnknownBoxesAreRefused()
        {
            var store = Unique();
            // The session uses only a licence made unique by the store code, with no user id.
            using var session = _host.SignIn(licence: "L" + store);
            var service = session.Get<ITdevBoxService>();
            await service.CreateOneAsync(Box(store, "A" + store));
            await service.CreateOneAsync(Box(store, "B" + store));
            var boxes = (await service.GetConditionAsync(new TdevBoxSearchModel { C_StoreCode = store })).ToList();
            var a = boxes.Single(b => b.C_BoxNo == "A" + store);

            // A repeated number is refused on create, and so is an update that moves A onto B's
            // number. The count staying at 2 shows the failed create added no row.
            var error = await Assert.ThrowsAsync<Exception>(() => service.CreateOneAsync(Box(store, "A" + store)));
            Assert.Equal("网关编号已存在！", error.Message);
            error = await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(a.C_ID, Edit(a, "B" + store, "x")));
            Assert.Equal("网关编号已存在！", error.Message);
            Assert.Equal(2, (await service.GetConditionAsync(new TdevBoxSearchModel { C_StoreCode = store })).Count());

            // its own number is no clash; a licensed caller is stamped as the system user
            await service.UpdateAsync(a.C_ID, Edit(a, "A" + store, "y"));
            Assert.Equal(SystemUser, (await service.GetByIdAsync(a.C_ID)).C_LastUpdatedBy);

            // For an unknown id, GetConditionByIdAsync returns null, whereas update, delete and
            // copy throw.
            Assert.Null(await service.GetConditionByIdAsync(Unique()));
            // A fresh box number is used so the update can fail only because the id is unknown,
            // not because the number is a duplicate.
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Unique(), Edit(a, Unique(), "")))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Unique()))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.CopyCreateAsync(Unique()))).Message);
        }

        [Fact]
        public async Task CopyBoxWithItsDataPoints()
        {
            var store = Unique();
            // Signs in with the fixture's defaults.
            using var session = _host.SignIn();
            var service = session.Get<ITdevBoxService>();
            var points = session.Get<ITdevBoxDevSpotService>();
            await service.CreateOneAsync(Box(store, "A" + store));
            var box = (await service.GetConditionAsync(new TdevBoxSearchModel { C_StoreCode = store })).Single();
            // Data points link to the box through its C_ID passed as C_BoxCode.
            foreach (var name in new[] { "温度", "湿度" })
                await points.CreateOneAsync(new TdevBoxDevSpotViewModel { C_ChineseName = name, C_GroupName = "g", C_BoxCode = box.C_ID });

            // The copy gets a new id and its own QR image. It also keeps the same box number, so
            // copying skips the duplicate number check that CreateOneAsync enforces.
            await service.CopyCreateAsync(box.C_ID);

            // The store holds exactly two boxes, so excluding the original's id leaves only the
            // copy.
            var copy = (await service.GetConditionAsync(new TdevBoxSearchModel { C_StoreCode = store })).Single(b => b.C_ID != box.C_ID);
            // The copy's name is the original name with the "-拷贝" suffix appended.
            Assert.Equal((box.C_Name + "-拷贝", box.C_BoxNo), (copy.C_Name, copy.C_BoxNo));
            Assert.Equal($"qrcode/{copy.C_ID}.png", copy.C_QRCode);
            Assert.True(File.Exists(Path.Combine("wwwroot", copy.C_QRCode)));
            foreach (var code in new[] { box.C_ID, copy.C_ID })
            {
                var list = await points.GetConditionAsync(new TdevBoxDevSpotSearchModel { C_BoxCode = code });
                // Both sequences are sorted because the order of the point search is not under
                // test. Only the same two names must appear under the original and under the copy.
                Assert.Equal(new[] { "温度", "湿度" }.OrderBy(n => n), list.Select(p => p.C_ChineseName).OrderBy(n => n));
            }
        }
    }
}
