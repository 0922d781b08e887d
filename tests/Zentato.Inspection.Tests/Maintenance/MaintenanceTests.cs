/*
 * Covers four maintenance services, templates, plans, plan contents and knowledge, through create,
 * search, update and delete, plus the errors each raises for ids it does not know. Templates,
 * plans and knowledge are soft-deleted: a deleted row stays readable by id with status "0" and
 * drops out of GetAllAsync and of the searches checked. Plan contents, by contrast, are removed
 * outright. Several services take the id either as a string or as a Guid, and the tests use both
 * overloads. Creating or updating a plan also writes its content rows, which are then read back
 * through the plan-content service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Maintenance
{
    [Collection(InspectionCollection.Name)]
    public class MaintenanceTests
    {
        private readonly InspectionHost _host;

        public MaintenanceTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageMaintenanceTemplates()
        {
            var user = Guid.NewGuid();
            using var session = _host.SignIn(user);
            var service = session.Get<ITdevMaintenanceTemplateService>();
            // Fresh device-template and store codes keep these templates apart from rows written
            // by other tests.
            var devTemp = Guid.NewGuid().ToString();
            var store = Guid.NewGuid().ToString();

            // Template A belongs to the test's own store and template B to the store code
            // "public".
            await service.CreateOneAsync(new TdevMaintenanceTemplateViewModel { C_Name = "保养A", C_DevTempCode = devTemp, C_StoreCode = store, C_Type = "1" });
            await service.CreateOneAsync(new TdevMaintenanceTemplateViewModel { C_Name = "保养B", C_DevTempCode = devTemp, C_StoreCode = "public", C_Type = "1" });
            // Without IsPublic the search matches only the given store, so only A comes back and
            // TotalCount is set to 1 on the search model.
            var own = new TdevMaintenanceTemplateSearchModel { C_DevTempCode = devTemp, C_StoreCode = store };
            var a = (await service.GetConditionAsync(own)).Single();
            Assert.Equal(1, own.TotalCount);
            // Here C_CreateBy is a Guid and is compared directly with the signed-in user id,
            // unlike messages, which store a string.
            Assert.Equal(user, a.C_CreateBy);
            Assert.Equal("1", a.C_Status);
            // IsPublic widens the match to the "public" store as well, so both templates come
            // back. The names are sorted descending because result order is not asserted.
            var withPublic = await service.GetConditionAsync(new TdevMaintenanceTemplateSearchModel { C_DevTempCode = devTemp, C_StoreCode = store, IsPublic = true });
            Assert.Equal(new[] { "保养B", "保养A" }, withPublic.Select(t => t.C_Name).OrderByDescending(n => n));

            // The update model replaces name, type and content and carries C_Status too.
            // Afterwards C_LastUpdatedBy holds the signed-in user.
            await service.UpdateAsync(a.C_ID, new TdevMaintenanceTemplateUpdateModel
            {
                C_Name = "保养A2", C_DevTempCode = devTemp, C_StoreCode = store, C_Type = "2", C_Content = "换油", C_Status = "1",
            });
            // GetByIdAsync on this service takes a Guid, so the string id from the search is
            // parsed first.
            var updated = await service.GetByIdAsync(Guid.Parse(a.C_ID));
            Assert.Equal(("保养A2", "换油", user), (updated.C_Name, updated.C_Content, updated.C_LastUpdatedBy.Value));
            Assert.Contains(await service.GetAllAsync(), t => t.C_ID == a.C_ID);

            // Both delete overloads are used: A by Guid, and B by the string id taken from the
            // earlier public search.
            await service.DeleteAsync(Guid.Parse(a.C_ID));
            var b = withPublic.Single(t => t.C_Name == "保养B");
            await service.DeleteAsync(b.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(Guid.Parse(b.C_ID))).C_Status);
            // After both soft deletes, nothing for this device template is left in GetAllAsync or
            // in a search for status "1".
            Assert.DoesNotContain(await service.GetAllAsync(), t => t.C_DevTempCode == devTemp);
            Assert.Empty(await service.GetConditionAsync(new TdevMaintenanceTemplateSearchModel { C_DevTempCode = devTemp, C_Status = "1" }));
        }

        [Fact]
        public async Task ManageMaintenancePlansWithTheirContents()
        {
            using var session = _host.SignIn();
            var plans = session.Get<ITdevMaintenancePlanService>();
            var contents = session.Get<ITdevMaintenancePlanContentService>();
            var devTemp = Guid.NewGuid().ToString();

            // Creating a plan also creates one content row per code in MaintenancePlanContentList,
            // each linked by the plan's id.
            await plans.CreateOneAsync(new TdevMaintenancePlanViewModel
            {
                C_Name = "月度计划", C_DevTempCode = devTemp, I_Cycle = "30", C_StoreCode = "public",
                MaintenancePlanContentList = new List<string> { "c1", "c2" },
            });
            // Single relies on the fresh device-template code matching only this plan.
            var plan = (await plans.GetConditionAsync(new TdevMaintenancePlanSearchModel { C_DevTempCode = devTemp })).Single();
            Assert.Equal("30", plan.I_Cycle);
            // The same search model is reused after the update to read the plan's contents again.
            var of = new TdevMaintenancePlanContentSearchModel { C_MaintenancePlanCode = plan.C_ID };
            Assert.Equal(new[] { "c1", "c2" }, (await contents.GetConditionAsync(of)).Select(c => c.C_DeviceTempOpsContentCode).OrderBy(c => c));

            // Update replaces the content list: c1 and c2 are gone afterwards and only c3 remains.
            await plans.UpdateAsync(plan.C_ID, new TdevMaintenancePlanUpdateModel
            {
                C_Name = "季度计划", C_DevTempCode = devTemp, I_Cycle = "90", C_StoreCode = "public", C_Status = "1",
                MaintenancePlanContentList = new List<string> { "c3" },
            });
            Assert.Equal(("季度计划", "90"), ((await plans.GetByIdAsync(Guid.Parse(plan.C_ID))).C_Name, (await plans.GetByIdAsync(Guid.Parse(plan.C_ID))).I_Cycle));
            Assert.Equal("c3", (await contents.GetConditionAsync(of)).Single().C_DeviceTempOpsContentCode);
            Assert.Contains(await plans.GetAllAsync(), p => p.C_ID == plan.C_ID);

            // Soft delete by string id: the row keeps status "0" and leaves both GetAllAsync and
            // the condition search.
            await plans.DeleteAsync(plan.C_ID);
            Assert.Equal("0", (await plans.GetByIdAsync(Guid.Parse(plan.C_ID))).C_Status);
            Assert.DoesNotContain(await plans.GetAllAsync(), p => p.C_ID == plan.C_ID);
            Assert.Empty(await plans.GetConditionAsync(new TdevMaintenancePlanSearchModel { C_DevTempCode = devTemp }));
            // Deleting the soft-deleted plan a second time, by Guid, completes without an
            // exception, unlike the unknown-id case in UnknownRowsAreRefused.
            await plans.DeleteAsync(Guid.Parse(plan.C_ID));
        }

        [Fact]
        public async Task ManagePlanContentsDeletesThem()
        {
            using var session = _host.SignIn();
            var service = session.Get<ITdevMaintenancePlanContentService>();
            var plan = Guid.NewGuid().ToString();

            // Both contents hang off a random plan id that has no plan row, and the create still
            // succeeds.
            await service.CreateOneAsync(new TdevMaintenancePlanContentViewModel { C_MaintenancePlanCode = plan, C_DeviceTempOpsContentCode = "x", I_Cycle = "7" });
            await service.CreateOneAsync(new TdevMaintenancePlanContentViewModel { C_MaintenancePlanCode = plan, C_DeviceTempOpsContentCode = "y", I_Cycle = "7" });
            var search = new TdevMaintenancePlanContentSearchModel { C_MaintenancePlanCode = plan };
            // Sorted by content code, so rows[0] is "x" and rows[1] is "y".
            var rows = (await service.GetConditionAsync(search)).OrderBy(c => c.C_DeviceTempOpsContentCode).ToList();
            Assert.Equal(2, search.TotalCount);

            // Changing "x" to "z" with cycle "14" edits the row in place, so the plan still has
            // two contents.
            await service.UpdateAsync(rows[0].C_ID, new TdevMaintenancePlanContentUpdateModel { C_MaintenancePlanCode = plan, C_DeviceTempOpsContentCode = "z", I_Cycle = "14" });
            Assert.Equal(("z", "14"), ((await service.GetByIdAsync(Guid.Parse(rows[0].C_ID))).C_DeviceTempOpsContentCode, (await service.GetByIdAsync(Guid.Parse(rows[0].C_ID))).I_Cycle));
            Assert.Equal(2, (await service.GetAllAsync()).Count(c => c.C_MaintenancePlanCode == plan));

            // Contents are removed outright: the search is empty afterwards, and GetByIdAsync
            // returns null rather than a row with status "0".
            await service.DeleteAsync(Guid.Parse(rows[0].C_ID));
            await service.DeleteAsync(rows[1].C_ID);
            Assert.Empty(await service.GetConditionAsync(search));
            Assert.Null(await service.GetByIdAsync(Guid.Parse(rows[1].C_ID)));
        }

        [Fact]
        public async Task ManageMaintenanceKnowledge()
        {
            using var session = _host.SignIn();
            var service = session.Get<ITdevMaintenanceKnowledgeService>();
            var devTemp = Guid.NewGuid().ToString();

            // C_Type is a char on knowledge entries, where templates use a string.
            await service.CreateOneAsync(new TdevMaintenanceKnowledgeViewModel { C_Name = "轴承过热", C_DevTempCode = devTemp, C_Type = '1', C_Content = "加润滑脂" });
            await service.CreateOneAsync(new TdevMaintenanceKnowledgeViewModel { C_Name = "皮带松动", C_DevTempCode = devTemp, C_Type = '1' });
            // C_Name matches on part of the name, so this search finds only the first entry.
            var search = new TdevMaintenanceKnowledgeSearchModel { C_DevTempCode = devTemp, C_Name = "轴承" };
            var item = (await service.GetConditionAsync(search)).Single();
            // A new entry gets status "1" and keeps the content given at creation.
            Assert.Equal(('1', "加润滑脂", "1"), (item.C_Type, item.C_Content, item.C_Status));

            await service.UpdateAsync(item.C_ID, new TdevMaintenanceKnowledgeUpdateModel { C_Name = "轴承过热", C_DevTempCode = devTemp, C_Type = '2', C_Content = "更换轴承", C_Status = "1" });
            Assert.Equal("更换轴承", (await service.GetByIdAsync(Guid.Parse(item.C_ID))).C_Content);
            Assert.Equal(2, (await service.GetAllAsync()).Count(k => k.C_DevTempCode == devTemp));

            // The first entry is deleted by string id, and the second, found by another partial
            // name, by Guid.
            await service.DeleteAsync(item.C_ID);
            var other = (await service.GetConditionAsync(new TdevMaintenanceKnowledgeSearchModel { C_DevTempCode = devTemp, C_Name = "皮带" })).Single();
            await service.DeleteAsync(Guid.Parse(other.C_ID));
            Assert.Equal("0", (await service.GetByIdAsync(Guid.Parse(other.C_ID))).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), k => k.C_DevTempCode == devTemp);
            Assert.Empty(await service.GetConditionAsync(new TdevMaintenanceKnowledgeSearchModel { C_DevTempCode = devTemp }));
        }

        [Fact]
        public async Task UnknownRowsAreRefused()
        {
            using var session = _host.SignIn();
            var templates = session.Get<ITdevMaintenanceTemplateService>();
            var plans = session.Get<ITdevMaintenancePlanService>();
            var contents = session.Get<ITdevMaintenancePlanContentService>();
            var knowledge = session.Get<ITdevMaintenanceKnowledgeService>();
            // A random id that no row in these tables uses.
            var id = Guid.NewGuid();

            // Every Guid delete overload fails with the same message text on all four services.
            foreach (var delete in new Func<Task>[] { () => templates.DeleteAsync(id), () => plans.DeleteAsync(id), () => contents.DeleteAsync(id), () => knowledge.DeleteAsync(id) })
                Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(delete)).Message);
            // The string delete and update overloads fail with a different not-found text. Empty
            // update models are enough to reach that error.
            foreach (var refused in new Func<Task>[]
            {
                () => templates.DeleteAsync(id.ToString()), () => plans.DeleteAsync(id.ToString()), () => contents.DeleteAsync(id.ToString()), () => knowledge.DeleteAsync(id.ToString()),
                () => templates.UpdateAsync(id.ToString(), new TdevMaintenanceTemplateUpdateModel()),
                () => plans.UpdateAsync(id.ToString(), new TdevMaintenancePlanUpdateModel()),
                () => contents.UpdateAsync(id.ToString(), new TdevMaintenancePlanContentUpdateModel()),
                () => knowledge.UpdateAsync(id.ToString(), new TdevMaintenanceKnowledgeUpdateModel()),
            })
                Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(refused)).Message);
            // GetByIdAsync returns null for an unknown id instead of throwing.
            Assert.Null(await templates.GetByIdAsync(id));
        }
    }
}
