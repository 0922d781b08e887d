/*
 * Exercises the code dictionary, the province tree and scheduled tasks through signed-in scopes of
 * the shared host. Each test builds unique keys from a Guid and takes its rows through create,
 * read, update, disable and delete, asserting on what the reads still return at each step. Cities
 * and areas are written straight through InspectionDbContext from the same scope and saved before
 * the province service reads them. Calls on missing keys are expected to throw a plain Exception,
 * some with a fixed message that is checked.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Service;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Tests.Licence
{
    [Collection(InspectionCollection.Name)]
    public class DictionaryTests
    {
        private readonly InspectionHost _host;

        public DictionaryTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageCodesAndTheirDetails()
        {
            var main = "CODE" + Guid.NewGuid().ToString("N");
            // Detail codes are derived from the main code, so "CODE" plus 32 hex digits gives that
            // string with "_R" and "_G" appended, unique per run as well.
            var (red, green) = (main + "_R", main + "_G");
            using var s = _host.SignIn();
            var service = s.Get<ITbdmCodeService>();

            await service.CreateOneAsync(new TbdmCodeViewModel { C_Code = main, C_Name = "颜色" });
            // A second create with the same C_Code is expected to throw, quoting the code in the
            // message.
            Assert.Equal($"“{main}”编号已经存在", (await Assert.ThrowsAsync<Exception>(() => service.CreateOneAsync(new TbdmCodeViewModel { C_Code = main }))).Message);
            await service.CreateDetailAsync(new TbdmCodeDetailCreateModel { C_MainCode = main, C_Code = red, C_Name = "红", I_Sort = 2 });
            await service.CreateDetailAsync(new TbdmCodeDetailCreateModel { C_MainCode = main, C_Code = green, C_Name = "绿", I_Sort = 1 });
            await Assert.ThrowsAsync<Exception>(() => service.CreateDetailAsync(new TbdmCodeDetailCreateModel { C_MainCode = main, C_Code = red }));

            var node = (await service.GetCodeListTreeAsync()).Single(c => c.C_Code == main);
            // Green was created second but with I_Sort 1 and red with I_Sort 2, so the expected
            // order 绿, 红 shows the tree children are ordered by I_Sort, not by insertion.
            Assert.Equal(new[] { "绿", "红" }, node.Children.Select(d => d.C_Name));
            var search = new TbdmCodeSearchModel { C_Code = main };
            Assert.Equal("颜色", (await service.GetConditionAsync(search)).Single().C_Name);
            Assert.Equal(1, search.TotalCount);

            await service.UpdateAsync(main, new TbdmCodeViewModel { C_Code = main, C_Name = "色彩", C_Status = "1" });
            Assert.Equal("色彩", (await service.GetByIdAsync(main)).C_Name);
            await service.UpdateDetailAsync(red, new TbdmCodeDetailUpdateModel { C_MainCode = main, C_Name = "大红", C_Status = "1" });
            await service.DisabledDetailStatusAsync(green);
            // With green disabled, the default detail search returns only active entries, leaving
            // the renamed red; C_Status "all" lifts that filter and returns both.
            Assert.Equal("大红", (await service.GetConditionDetailAsync(new TbdmCodeSearchModel { C_MainCode = main })).Single().C_Name);
            Assert.Equal(2, (await service.GetConditionDetailAsync(new TbdmCodeSearchModel { C_MainCode = main, C_Status = "all" })).Count());

            await service.DisabledStatusAsync(main);
            // A disabled code leaves the tree but is still found with C_Status "0" when searching
            // with "all".
            Assert.DoesNotContain(await service.GetCodeListTreeAsync(), c => c.C_Code == main);
            Assert.Equal("0", (await service.GetConditionAsync(new TbdmCodeSearchModel { C_Code = main, C_Status = "all" })).Single().C_Status);

            // The detail goes first, then its main code; afterwards the main code reads as null
            // and even the "all" detail search is empty.
            await service.DeleteDetailAsync(red);
            await service.DeleteAsync(main);
            Assert.Null(await service.GetByIdAsync(main));
            Assert.Empty(await service.GetConditionDetailAsync(new TbdmCodeSearchModel { C_MainCode = main, C_Status = "all" }));
            // Every further call on the deleted keys is expected to throw; only the main-code
            // delete has its message checked.
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(main))).Message);
            await Assert.ThrowsAsync<Exception>(() => service.DeleteDetailAsync(red));
            await Assert.ThrowsAsync<Exception>(() => service.DisabledStatusAsync(main));
            await Assert.ThrowsAsync<Exception>(() => service.UpdateDetailAsync(red, new TbdmCodeDetailUpdateModel()));
        }

        [Fact]
        public async Task ProvinceTree()
        {
            var id = Guid.NewGuid();
            // The same Guid serves as id and, in string form, as C_Code, because the province is
            // read by id but found in the tree by code.
            var (prov, city) = (id.ToString(), Guid.NewGuid().ToString());
            using var s = _host.SignIn();
            var service = s.Get<ITbdmProvService>();

            await service.CreateOneAsync(new TbdmProvViewModel { C_Code = prov, C_Name = "浙江省" });
            var db = s.Get<InspectionDbContext>();
            db.AddRange(new TBDM_City { C_Code = city, C_ProvCode = prov, C_Name = "杭州市", C_Status = "1" },
                new TBDM_Area { C_Code = Guid.NewGuid().ToString(), C_CityCode = city, C_Name = "西湖区", C_Status = "1" },
                new TBDM_Area { C_Code = Guid.NewGuid().ToString(), C_CityCode = city, C_Name = "撤销区", C_Status = "0" });
            await db.SaveChangesAsync();

            var node = (await service.GetProvListTreeAsync()).Single(p => p.C_Code == prov);
            // The tree is expected to hold the one city and only its active area, so the area with
            // C_Status "0" is filtered out.
            Assert.Equal(("杭州市", "西湖区"), (node.Children.Single().C_Name, node.Children.Single().Children.Single().C_Name));
            Assert.Contains(await service.GetAllAsync(), p => p.C_Code == prov);
            Assert.Equal("浙江省", (await service.GetByIdAsync(id)).C_Name);

            await service.DeleteAsync(id);
            Assert.DoesNotContain(await service.GetProvListTreeAsync(), p => p.C_Code == prov);
            await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(id));
        }

        [Fact]
        public async Task ManageScheduledTasks()
        {
            var user = Guid.NewGuid();
            var name = "备份" + Guid.NewGuid().ToString("N");
            using var s = _host.SignIn(user);
            var service = s.Get<ITasksQzServices>();

            await service.CreateOneAsync(new TasksQz { C_StoreCode = "S1", Name = name, Cron = "0 0 2 * * ?", BeginTime = DateTime.Today, EndTime = DateTime.Today.AddYears(1) });
            var task = (await service.GetAllAsync()).Single(t => t.Name == name);
            // CreateBy was not set on create and is expected to be the Guid given to SignIn;
            // IsDeleted starts false.
            Assert.Equal((user, false), (task.CreateBy, task.IsDeleted));
            Assert.Equal("0 0 2 * * ?", (await service.GetByIdAsync(task.Id)).Cron);
            // an update applies the fields it is given; the key, the creator and the delete flag stay
            await ((TasksQzServices)service).UpdateAsync(task.Id, new TasksQz { C_StoreCode = "S1", Name = name, Cron = "0 0 3 * * ?", BeginTime = task.BeginTime, EndTime = task.EndTime });
            // Reading back in a new scope signed in as another user shows the update through
            // separate service instances, with creator and delete flag kept.
            using (var other = _host.SignIn())
            {
                var updated = await other.Get<ITasksQzServices>().GetByIdAsync(task.Id);
                Assert.Equal(("0 0 3 * * ?", user, false), (updated.Cron, updated.CreateBy, updated.IsDeleted));
            }

            // Delete is expected to flag the task: a fresh scope still reads it, with IsDeleted
            // true.
            await service.DeleteAsync(task.Id);
            using (var other = _host.SignIn())
            {
                Assert.True((await other.Get<ITasksQzServices>().GetByIdAsync(task.Id)).IsDeleted);
            }
            Assert.Equal("没有此任务", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
        }
    }
}
