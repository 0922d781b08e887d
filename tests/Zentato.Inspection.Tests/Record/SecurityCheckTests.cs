/*
 * Covers two security-check services. Records take their creator and last-updater fields from the
 * signed-in user and go through create, partial update, delete and a failing second delete. Record
 * items are attached to inspection items produced by RecordSite and carry image paths. They are
 * listed by store with paging and with security-user and inspection-user filters, and each listing
 * row joins inspection details such as content name, spot and inspector. A fresh user id per test
 * keeps the user filters from seeing other tests' rows.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Tests.Record
{
    [Collection(InspectionCollection.Name)]
    public class SecurityCheckTests
    {
        private readonly InspectionHost _host;

        public SecurityCheckTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageSecurityCheckRecords()
        {
            var user = Guid.NewGuid();
            // The id passed to SignIn is what the service stamps into C_CreateBy and
            // C_LastUpdatedBy.
            using var session = _host.SignIn(user);
            var service = session.Get<ITsecRecordService>();
            var id = Guid.NewGuid();

            await service.CreateOneAsync(new TsecRecordViewModel { C_ID = id, C_SecurityContent = "门窗", C_Remark = "夜班", C_Status = '1' });
            var created = await service.GetByIdAsync(id);
            Assert.Equal(("门窗", user, user), (created.C_SecurityContent, created.C_CreateBy, created.C_LastUpdatedBy));
            Assert.Contains(await service.GetAllAsync(), r => r.C_ID == id);

            // The update model leaves C_SecurityContent unset, and the check below expects the
            // stored value to survive.
            await service.UpdateAsync(id, new TsecRecordUpdateViewModel { C_Remark = "已复查", C_Status = '0' });
            var updated = await service.GetByIdAsync(id);
            Assert.Equal(("已复查", '0', "门窗"), (updated.C_Remark, updated.C_Status, updated.C_SecurityContent));

            await service.DeleteAsync(id);
            Assert.Null(await service.GetByIdAsync(id));
            // A second delete, and an update of the deleted id, both throw the same not-found
            // message.
            Assert.Equal("没有此安检记录", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(id))).Message);
            Assert.Equal("没有此安检记录", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(id, new TsecRecordUpdateViewModel()))).Message);
        }

        [Fact]
        public async Task RecordAndQuerySecurityCheckResults()
        {
            var site = await RecordSite.CreateAsync(_host);
            // Records an inspection at SpotA an hour ago with two contents; items[1] is the
            // hydrant's item code, as the join check below confirms.
            var (_, items) = await site.RecordAsync(_host, site.SpotA, DateTime.Now.AddHours(-1), (site.Extinguisher, "0"), (site.Hydrant, "1"));
            var guard = Guid.NewGuid();
            using var session = _host.SignIn(guard);
            var service = session.Get<ITsecRecordItemService>();

            await service.CreateSecurityRecordItemAsync(new TsecRecordItemCreateViewModel
            {
                C_RecordItemCode = items[0], C_SecurityContent = "压力不足", C_Status = "0", FilePaths = new[] { "p1.png", "p2.png" }
            });
            await service.CreateSecurityRecordItemsAsync(new[]
            {
                new TsecRecordItemCreateViewModel { C_RecordItemCode = items[0], C_SecurityContent = "已更换", C_Status = "1", FilePaths = new[] { "p3.png" } },
                new TsecRecordItemCreateViewModel { C_RecordItemCode = items[1], C_SecurityContent = "水压正常", C_Status = "1" },
            });

            // Returns every security item of one inspection item in creation order; the order of
            // images is not relied on, hence the sort.
            var withImages = (await service.GetSecurityRecordItemByIdAsync(items[0])).ToList();
            Assert.Equal(new[] { "压力不足", "已更换" }, withImages.Select(i => i.C_SecurityContent));
            Assert.Equal(new[] { "p1.png", "p2.png" }, withImages[0].RecordImageList.Select(m => m.C_ImageURL).OrderBy(p => p));
            Assert.Equal("p3.png", withImages[1].RecordImageList.Single().C_ImageURL);
            Assert.All(withImages, i => Assert.Equal(guard, i.C_CreateBy));

            // Three items were created by guard, so TotalCount is 3, while PageSize 2 limits the
            // returned page to two rows.
            var search = new TsecRecordItemsSearchModel { C_StoreCode = site.Store, SecUserId = guard.ToString(), PageSize = 2 };
            var details = (await service.GetSecurityRecordItemsAsync(search)).ToList();
            Assert.Equal(3, search.TotalCount);
            Assert.Equal(2, details.Count);
            var hydrant = (await service.GetSecurityRecordItemsAsync(new TsecRecordItemsSearchModel { C_StoreCode = site.Store, IsPagination = false }))
                .Single(d => d.C_RecordItemCode == items[1]);
            Assert.Equal(("消防栓", "配电房", "A1", "李巡检", "1"), (hydrant.ContentName, hydrant.SpotName, hydrant.SpotNumber, hydrant.InspectionUserName, hydrant.InspectionStatus));
            // guard only wrote security items, not the inspection, so filtering by inspection user
            // with guard's id finds nothing.
            Assert.Empty(await service.GetSecurityRecordItemsAsync(new TsecRecordItemsSearchModel { C_StoreCode = site.Store, IspUserId = guard.ToString() }));

            // CreateOneAsync is a second create path that also stamps the signed-in user as
            // creator.
            await service.CreateOneAsync(new TsecRecordItemViewModel { C_RecordItemCode = items[1], C_SecurityContent = "复查", C_Status = "1" });
            var again = (await service.GetSecurityRecordItemsAsync(new TsecRecordItemsSearchModel { C_StoreCode = site.Store, IsPagination = false })).Single(d => d.C_SecurityContent == "复查");
            Assert.Equal(("复查", guard), ((await service.GetByIdAsync(again.C_ID)).C_SecurityContent, again.C_CreateBy));
            await service.DeleteAsync(again.C_ID);
            Assert.Null(await service.GetByIdAsync(again.C_ID));
            Assert.Equal("没有此安检记录项", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(again.C_ID))).Message);
        }
    }
}
