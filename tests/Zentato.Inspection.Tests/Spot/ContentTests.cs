/*
 * Tests the inspection content services: contents, content groups and the items that link groups
 * to contents, all kept per store code. Each test signs in a session on the shared InspectionHost
 * and uses GUID store codes, so searches only see rows made by that test. Contents and groups are
 * soft deleted to status "0", while deleted group items disappear from reads. One test imports
 * contents, groups and items in a single call and checks that one failing item leaves none of that
 * import's rows behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Tests.Spot
{
    /// <summary>
    /// Shares the InspectionHost fixture with the other classes in this collection, so isolation
    /// rests on fresh store codes.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class ContentTests
    {
        private readonly InspectionHost _host;

        public ContentTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageContents()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITispContentService>();
            var store = Guid.NewGuid().ToString();

            // Two contents in the test's store, created in reverse sort order, and a third in
            // another store that the store search must leave out.
            await service.CreateOneAsync(new TispContentViewModel { C_StoreCode = store, C_Name = "灭火器压力", I_Sort = 2 });
            await service.CreateOneAsync(new TispContentViewModel { C_StoreCode = store, C_Name = "消防通道", I_Sort = 1 });
            await service.CreateOneAsync(new TispContentViewModel { C_StoreCode = Guid.NewGuid().ToString(), C_Name = "消防通道" });

            var search = new TispContentSearchModel { C_StoreCode = store };
            var contents = (await service.GetContentsConditionAsync(search)).ToList();
            // Sorted by I_Sort, not by creation: the content with sort 1 comes first.
            Assert.Equal(new[] { "消防通道", "灭火器压力" }, contents.Select(c => c.C_Name));
            Assert.Equal(2, search.TotalCount);
            // Every created content starts active with status "1" and has the signed-in user as
            // its Guid creator.
            Assert.All(contents, c => Assert.Equal(("1", user), (c.C_Status, c.C_CreateBy)));
            // A search on part of the name still finds the full name, so the name filter matches
            // partially.
            var extinguisher = (await service.GetContentsConditionAsync(new TispContentSearchModel { C_StoreCode = store, C_Name = "灭火器" })).Single();

            await service.UpdateAsync(extinguisher.C_ID, new TispContentUpdateViewModel { C_Name = "灭火器压力", C_Remark = "指针在绿区", C_Status = "1" });
            var updated = await service.GetByIdAsync(extinguisher.C_ID);
            // C_LastUpdatedBy is nullable, so .Value reads the Guid; it is the signed-in user.
            Assert.Equal(("指针在绿区", user), (updated.C_Remark, updated.C_LastUpdatedBy.Value));

            // Soft delete: GetByIdAsync still returns the row with status "0". An active-only
            // search then finds one content, while GetAllAsync(store) counts both.
            await service.DeleteAsync(extinguisher.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(extinguisher.C_ID)).C_Status);
            Assert.Single(await service.GetContentsConditionAsync(new TispContentSearchModel { C_StoreCode = store, C_Status = "1" }));
            Assert.Equal(2, (await service.GetAllAsync(store)).Count());

            // Deleting an id that does not exist throws with this message; updating one also
            // throws, and its message is not checked.
            Assert.Equal("没有此巡检内容", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
            await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Guid.NewGuid(), new TispContentUpdateViewModel()));
        }

        [Fact]
        public async Task ImportContentsWithGroupsInOneTransaction()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITispContentService>();
            var store = Guid.NewGuid().ToString();
            // Content and group are built as entities with their own ids, so the group item can
            // point at both before any of them is saved.
            var content = new TISP_Content { C_ID = Guid.NewGuid(), C_StoreCode = store, C_Name = "水压", C_Status = "1", D_CreateOn = DateTime.Now };
            var group = new TISP_ContentGroup { G_ID = Guid.NewGuid(), C_StoreCode = store, C_Name = "消防", C_Status = "1", D_CreateOn = DateTime.Now };
            var item = new TISP_ContentGroupItem { G_ContentGroupCode = group.G_ID, G_ContentCode = content.C_ID };

            // CreateIspContent returns true when it writes the rows.
            Assert.True(await service.CreateIspContent(new List<TISP_Content> { content }, new List<TISP_ContentGroup> { group }, new List<TISP_ContentGroupItem> { item }));
            Assert.Equal("水压", (await service.GetContentsConditionAsync(new TispContentSearchModel { C_StoreCode = store })).Single().C_Name);
            Assert.Equal("消防", (await s.Get<ITispContentGroupService>().GetContentGroupsAsync(new TispContentGroupsSearchModel { C_StoreCode = store })).Single().C_Name);
            Assert.Equal(content.C_ID, (await s.Get<ITispContentGroupItemService>().GetContentGroupItemByGroupIdAsync(group.G_ID)).Single().G_ContentCode);

            // a failing group item (its key is taken) takes the contents and groups of the same import with it
            var other = Guid.NewGuid().ToString();
            // A separate session for the failing import, and another for the checks, so the failed
            // context's tracked entities cannot affect the reads.
            using var s2 = _host.SignIn();
            await Assert.ThrowsAnyAsync<Exception>(() => s2.Get<ITispContentService>().CreateIspContent(
                new List<TISP_Content> { new TISP_Content { C_StoreCode = other, C_Name = "电压", C_Status = "1", D_CreateOn = DateTime.Now } },
                new List<TISP_ContentGroup> { new TISP_ContentGroup { G_ID = Guid.NewGuid(), C_StoreCode = other, C_Name = "电气", C_Status = "1", D_CreateOn = DateTime.Now } },
                new List<TISP_ContentGroupItem> { new TISP_ContentGroupItem { G_ID = item.G_ID, G_ContentGroupCode = group.G_ID, G_ContentCode = content.C_ID } }));
            using var s3 = _host.SignIn();
            // Neither the content nor the group from the failed import was kept for the other
            // store, so the three lists are written together or not at all.
            Assert.Empty(await s3.Get<ITispContentService>().GetContentsConditionAsync(new TispContentSearchModel { C_StoreCode = other }));
            Assert.Empty(await s3.Get<ITispContentGroupService>().GetContentGroupsAsync(new TispContentGroupsSearchModel { C_StoreCode = other }));

            // With three empty lists there is nothing to write, and CreateIspContent returns
            // false.
            Assert.False(await s3.Get<ITispContentService>().CreateIspContent(new List<TISP_Content>(), new List<TISP_ContentGroup>(), new List<TISP_ContentGroupItem>()));
        }

        [Fact]
        public async Task ManageContentGroups()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITispContentGroupService>();
            var store = Guid.NewGuid().ToString();

            // Two groups of different I_Type and I_Sort; the list should come back ordered by
            // I_Sort.
            await service.CreateOneAsync(new TispContentGroupViewModel { C_StoreCode = store, C_Name = "日检", I_Type = 1, I_Sort = 1 });
            await service.CreateOneAsync(new TispContentGroupViewModel { C_StoreCode = store, C_Name = "月检", I_Type = 2, I_Sort = 2 });

            var groups = (await service.GetContentGroupsAsync(new TispContentGroupsSearchModel { C_StoreCode = store })).ToList();
            Assert.Equal(new[] { "日检", "月检" }, groups.Select(g => g.C_Name));
            Assert.All(groups, g => Assert.Equal(("1", user), (g.C_Status, g.G_CreateBy)));
            // The I_Type filter picks out the type-2 group alone.
            var monthly = (await service.GetContentGroupsAsync(new TispContentGroupsSearchModel { C_StoreCode = store, I_Type = 2 })).Single();
            Assert.Equal("月检", monthly.C_Name);

            // Update changes name, type and remark together; the next assertion reads all three
            // back.
            await service.UpdateAsync(monthly.G_ID, new TispContentUpdateGroupViewModel { C_Name = "季检", I_Type = 3, C_Remark = "每季度" });
            var updated = await service.GetByIdAsync(monthly.G_ID);
            Assert.Equal(("季检", 3, "每季度"), (updated.C_Name, updated.I_Type, updated.C_Remark));
            Assert.Contains(await service.GetAllAsync(), g => g.G_ID == monthly.G_ID);

            await service.DeleteAsync(monthly.G_ID);
            // After the soft delete the active search returns only the other group, while a search
            // without a status filter still finds the renamed group with status "0".
            Assert.Equal("日检", (await service.GetContentGroupsAsync(new TispContentGroupsSearchModel { C_StoreCode = store, C_Status = "1" })).Single().C_Name);
            Assert.Equal("0", (await service.GetContentGroupsAsync(new TispContentGroupsSearchModel { C_Name = "季检", C_StoreCode = store })).Single().C_Status);

            // Unknown ids: delete throws with this message, and update throws too.
            Assert.Equal("没有此巡检内容分组", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
            await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Guid.NewGuid(), new TispContentUpdateGroupViewModel()));
        }

        [Fact]
        public async Task ManageContentGroupItems()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITispContentGroupItemService>();
            // One group id and three content ids, none of them stored elsewhere; the item service
            // does not need real group or content rows.
            Guid group = Guid.NewGuid(), a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid();

            // Each call replaces the group's items with the given contents. The second call lists
            // a, b and c, so the group ends with exactly those three.
            await service.CreateContentGroupItemsAsync(new[] { Item(group, a), Item(group, b) });
            await service.CreateContentGroupItemsAsync(new[] { Item(group, b), Item(group, c), Item(group, a) });
            var items = (await service.GetContentGroupItemByGroupIdAsync(group)).ToList();
            // Both sides are sorted, since the items come back in no fixed order.
            Assert.Equal(new[] { a, b, c }.OrderBy(x => x), items.Select(i => i.G_ContentCode).OrderBy(x => x));

            // Replacing with c alone removes a and b.
            await service.CreateContentGroupItemsAsync(new[] { Item(group, c) });
            var only = (await service.GetContentGroupItemByGroupIdAsync(group)).Single();
            Assert.Equal(c, only.G_ContentCode);
            // GetContentGroupItemByIdAsync filters on both group and content: it finds the c item
            // and returns nothing for a.
            Assert.Equal(only.G_ID, (await service.GetContentGroupItemByIdAsync(group, c)).Single().G_ID);
            Assert.Empty(await service.GetContentGroupItemByIdAsync(group, a));

            // CreateOneAsync adds an item without clearing the group, so c stays and the count
            // becomes 2.
            await service.CreateOneAsync(new TispContentGroupItemViewModel { G_ContentGroupCode = group, G_ContentCode = a });
            Assert.Equal(2, (await service.GetContentGroupItemByGroupIdAsync(group)).Count());

            await service.DeleteAsync(only.G_ID);
            Assert.Equal(a, (await service.GetContentGroupItemByGroupIdAsync(group)).Single().G_ContentCode);
            // The item is really gone after delete: a second delete of the same id throws with
            // this message.
            Assert.Equal("没有此巡检内容分组详情", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(only.G_ID))).Message);
        }

        /// <summary>
        /// Builds the view model for one group-content pair used in the replace calls.
        /// </summary>
        private static TispContentGroupItemCreateViewModel Item(Guid group, Guid content) =>
            new TispContentGroupItemCreateViewModel { G_ContentGroupCode = group, G_ContentCode = content };
    }
}
