/*
 * Runs the AI box template service against the shared host. The tests cover templates and boxes
 * being created, updated and deleted, camera bindings on a box, moving a box between stores, and
 * the exception raised for unknown ids. Names get a Guid suffix, so a page search by name finds
 * only the test's own row. Deletes are checked as status changes: the row stays readable by id
 * with CStatus 0 and drops out of page searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Service.TAIC.Interface;

namespace Zentato.Inspection.Tests.Screen
{
    [Collection(InspectionCollection.Name)]
    public class AiBoxTests
    {
        private readonly InspectionHost _host;

        public AiBoxTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// AddAiBox returns only a bool, so the box is read back by a page search on store and the
        /// unique name. The search must find exactly one row, and the returned model carries the
        /// service-generated CId.
        /// </summary>
        private static async Task<AiBoxModel> Box(ITaicAIBoxTemplateService service, string store, string template = "T")
        {
            var name = "盒子" + Guid.NewGuid().ToString("N");
            Assert.True(await service.AddAiBox(new AiBoxModel { CName = name, CAiboxNo = "B1", CMachineCode = "M1", CAiboxTemplateCode = template, CStoreCode = store, DProdDate = DateTime.Today, CStatus = 1 }));
            return (await service.GetAiBoxPage(new AiBoxSearchModel { CStoreCode = store, Name = name })).Single();
        }

        [Fact]
        public async Task ManageTemplates()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITaicAIBoxTemplateService>();
            var name = "AI模板" + Guid.NewGuid().ToString("N");
            var search = new TaicTemplateSearchModel { Name = name };

            Assert.True(await service.CreateOneAsync(new TaicTemplateModel { CName = name, CMarker = "海康", CStatus = 1 }));
            var template = (await service.GetTemplatePage(search)).Single();
            // TotalCount is written back into the search model. The QR code path is built from the
            // new id, and the creator is the signed-in user as a string.
            Assert.Equal((1, "qrcode/" + template.CId + ".png", user.ToString()), (search.TotalCount, template.CQrcode, template.CCreateBy));

            template.CManufacturer = "杭州";
            Assert.True(await service.UpdateTemplate(template.CId, template));
            Assert.Equal("杭州", (await service.GetTemplate(template.CId)).CManufacturer);

            // The template is soft deleted: GetTemplate still returns it with CStatus 0, while the
            // page search excludes it.
            Assert.True(await service.DeleteAsync(template.CId));
            Assert.Equal(0, (await service.GetTemplate(template.CId)).CStatus);
            Assert.Empty(await service.GetTemplatePage(search));
        }

        [Fact]
        public async Task ManageBoxes()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITaicAIBoxTemplateService>();
            var store = Guid.NewGuid().ToString();
            var templateName = "AI模板" + Guid.NewGuid().ToString("N");
            await service.CreateOneAsync(new TaicTemplateModel { CName = templateName, CMarker = "海康", CStatus = 1 });
            var template = (await service.GetTemplatePage(new TaicTemplateSearchModel { Name = templateName })).Single();

            var box = await Box(service, store, template.CId);
            // The box model reports the template's name, looked up from the template id it was
            // created with.
            Assert.Equal(("qrcode/" + box.CId + ".png", templateName), (box.CQrcode, box.CAIBoxTemplateName));
            box.CCfgUrl = "http://localhost/cfg";
            Assert.True(await service.UpdateAiBox(box.CId, box));
            Assert.Equal("http://localhost/cfg", (await service.GetAiBox(box.CId)).CCfgUrl);
            // Clearing DProdDate and updating stores null, so an update writes the null rather
            // than keeping the old date.
            box.DProdDate = null;
            Assert.True(await service.UpdateAiBox(box.CId, box));
            Assert.Null((await service.GetAiBox(box.CId)).DProdDate);

            // Same soft delete as templates: the box is still readable by id with status 0, and a
            // search for status 1 in its store is empty.
            Assert.True(await service.DelAiBox(box.CId));
            Assert.Equal(0, (await service.GetAiBox(box.CId)).CStatus);
            Assert.Empty(await service.GetAiBoxPage(new AiBoxSearchModel { CStoreCode = store, CStatus = 1 }));
        }

        [Fact]
        public async Task BindCamerasToABox()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITaicAIBoxTemplateService>();
            var box = Guid.NewGuid().ToString();
            // The result is cast to List, so the test depends on GetDevAibox returning that
            // concrete type.
            async Task<List<TaicDevAibox>> Bound() => (List<TaicDevAibox>)await service.GetDevAibox(box);

            Assert.True(await service.AddDevAIBox(new DevAiboxModel { CAiboxCode = box, CCameraCode = new List<string> { "c1", "c2" } }));
            // The second call leaves the binding set as c2 and c3: c1 is dropped and c2 is not
            // duplicated.
            Assert.True(await service.AddDevAIBox(new DevAiboxModel { CAiboxCode = box, CCameraCode = new List<string> { "c2", "c3" } }));
            var bound = await Bound();
            Assert.Equal(new[] { "c2", "c3" }, bound.Select(b => b.CCameraCode).OrderBy(c => c));

            // Bindings are deleted by their own row id, not by camera code.
            Assert.True(await service.DelDevAibox(bound.Single(b => b.CCameraCode == "c2").CId));
            Assert.Equal("c3", (await Bound()).Single().CCameraCode);
        }

        [Fact]
        public async Task MoveABoxToAnotherStore()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITaicAIBoxTemplateService>();
            string from = Guid.NewGuid().ToString(), to = Guid.NewGuid().ToString();
            var box = await Box(service, from);

            // One call both moves the box to the new store and records a migration row stamped
            // with the signed-in user.
            Assert.True(await service.AddAIBoxMigrate(new AddAIBoxMigrateModel { CName = "迁移", CAiboxCode = box.CId, CLastStoreCode = from, CCurrentStoreCode = to }));
            Assert.Equal(to, (await service.GetAiBox(box.CId)).CStoreCode);
            var migration = ((IEnumerable<TaicAiboxMigrate>)await service.GetAIBoxMigrate(box.CId)).Single();
            Assert.Equal((from, to, user.ToString()), (migration.CLastStoreCode, migration.CCurrentStoreCode, migration.CCreateBy));
        }

        [Fact]
        public async Task UnknownTemplatesAndBoxesAreRefused()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITaicAIBoxTemplateService>();
            var id = Guid.NewGuid().ToString();

            // Each of the five calls on an unknown id throws plain Exception with the same
            // message.
            foreach (var call in new Func<Task>[]
            {
                () => service.DeleteAsync(id), () => service.UpdateTemplate(id, new TaicTemplateModel()), () => service.DelAiBox(id),
                () => service.UpdateAiBox(id, new AiBoxModel()),
                () => service.AddAIBoxMigrate(new AddAIBoxMigrateModel { CName = "迁移", CAiboxCode = id, CLastStoreCode = "a", CCurrentStoreCode = "b" }),
            })
            {
                Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(call)).Message);
            }
            // A refused migration leaves no migration row for that id.
            Assert.Empty((IEnumerable<TaicAiboxMigrate>)await service.GetAIBoxMigrate(id));
        }
    }
}
