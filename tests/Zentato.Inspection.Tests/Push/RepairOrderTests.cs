/*
 * Runs the repair-order and repair-order-item services end to end against the shared inspection
 * host. Each test seeds its own PushSite, so queries filtered by that site's device or store see
 * only that test's rows. Orders are created while signed in as the fixture's e-mail user; queries
 * then run under a licence, another licence, or a session with no user, to check which rows each
 * caller can see. The assertions pin the status codes the services write: "1" on creation, the
 * given status on update, "4" after a completing item, and "0" after a soft delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Push
{
    /// <summary>
    /// The xUnit collection shares one InspectionHost instance across the classes in it, and those
    /// classes do not run in parallel with each other.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class RepairOrderTests
    {
        private readonly InspectionHost _host;

        public RepairOrderTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// With no images passed, params yields an empty array, so FilePaths is empty rather than
        /// null.
        /// </summary>
        private static TmtnRepairOrderViewModel Order(PushSite site, string name = "压缩机异响", params string[] images) => new TmtnRepairOrderViewModel
        {
            C_Name = name, C_DevStoreCode = site.Device, C_RepairContent = "异响", C_Remark = "急", FilePaths = images,
        };

        /// <summary>
        /// IsPagination = false makes the search return all of the order's items instead of one
        /// page.
        /// </summary>
        private static async Task<List<TmtnRepairOrderItemViewModel>> ItemsAsync(SignedIn s, string order) =>
            (await s.Get<ITmtnRepairOrderItemService>().GetConditionAsync(new TmtnRepairOrderItemSearchModel { C_RepairCode = order, IsPagination = false })).ToList();

        [Fact]
        public async Task OpenRepairOrder()
        {
            var site = await PushSite.CreateAsync(_host);
            using var s = _host.SignIn(site.Mailer);
            var service = s.Get<ITmtnRepairOrderService>();

            // Creation writes the order with status "1", created by the signed-in user. It also
            // writes a first item that carries the order's repair content and the same images.
            var order = await service.CreateRepairOrderAsync(Order(site, "压缩机异响", "a.jpg", "b.jpg"));
            var listed = (await service.GetConditionAsync(new TmtnRepairOrderSearchModel { C_DevStoreCode = site.Device })).Single();
            Assert.Equal((order.C_ID, "1", site.Mailer), (listed.C_ID, listed.C_Status, listed.C_CreateBy));
            // The paths are sorted before comparing, so the check does not depend on the order
            // they come back in.
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, listed.FilePaths.OrderBy(p => p));
            var item = (await ItemsAsync(s, order.C_ID)).Single();
            Assert.Equal(("异响", "1"), (item.C_RepairRecord, item.C_Status));
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, item.FilePaths.OrderBy(p => p));
        }

        [Fact]
        public async Task ProgressRepairOrder()
        {
            var site = await PushSite.CreateAsync(_host);
            using var s = _host.SignIn(site.Mailer);
            var service = s.Get<ITmtnRepairOrderService>();
            var order = await service.CreateRepairOrderAsync(Order(site));

            // Updating to status "3" also adds a new item that holds the new content and file, and
            // stamps the order's last-updated user.
            await service.UpdateAsync(order.C_ID, new TmtnRepairOrderUpdateModel { C_Status = "3", C_RepairContent = "更换轴承", FilePaths = new List<string> { "c.jpg" } });
            var updated = await service.GetByIdAsync(order.C_ID);
            Assert.Equal(("3", site.Mailer), (updated.C_Status, updated.C_LastUpdatedBy));
            // A predicate is needed because the order now has two items: the initial one and the
            // one added by the update.
            var item = (await ItemsAsync(s, order.C_ID)).Single(i => i.C_RepairRecord == "更换轴承");
            Assert.Equal(("3", "c.jpg"), (item.C_Status, item.FilePaths.Single()));
            // An unknown id fails with the service's not-found message rather than doing nothing.
            await PushSite.Fails("没有此数据", () => service.UpdateAsync("none", new TmtnRepairOrderUpdateModel()));
        }

        [Fact]
        public async Task ManageRepairOrders()
        {
            var site = await PushSite.CreateAsync(_host);
            using var s = _host.SignIn(site.Mailer);
            var service = s.Get<ITmtnRepairOrderService>();

            // CreateOneAsync gives back no id that the test uses, so the id is found through the
            // device filter. This works because the fixture's device is fresh and has only this
            // order.
            await service.CreateOneAsync(Order(site, "漏水"));
            var id = (await service.GetConditionAsync(new TmtnRepairOrderSearchModel { C_DevStoreCode = site.Device })).Single().C_ID;
            Assert.Equal("漏水", (await service.GetByIdAsync(id)).C_Name);
            Assert.Contains(await service.GetAllAsync(), o => o.C_ID == id);

            // Delete is soft: the row stays with status "0", drops out of GetAllAsync, and no
            // longer matches a status-"1" search.
            await service.DeleteAsync(id);
            Assert.Equal("0", (await service.GetByIdAsync(id)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), o => o.C_ID == id);
            Assert.Empty(await service.GetConditionAsync(new TmtnRepairOrderSearchModel { C_DevStoreCode = site.Device, C_Status = "1" }));
            // Deleting an unknown id raises a different message from the one UpdateAsync raises.
            await PushSite.Fails("数据库中没有此数据", () => service.DeleteAsync("none"));
        }

        [Fact]
        public async Task QueryRepairOrders()
        {
            var site = await PushSite.CreateAsync(_host);
            // The creator's session is disposed before the queries, so they run only under the
            // licence sign-in.
            using (var creator = _host.SignIn(site.Mailer))
            {
                await creator.Get<ITmtnRepairOrderService>().CreateRepairOrderAsync(Order(site, "压缩机异响"));
                await creator.Get<ITmtnRepairOrderService>().CreateRepairOrderAsync(Order(site, "风机异响"));
            }
            using var s = _host.SignIn(licence: site.License);
            var service = s.Get<ITmtnRepairOrderService>();

            var withImages = (await service.GetRepairOrderWithImageAsync(new TmtnRepairOrderSearchModel { C_DevStoreCode = site.Device })).ToList();
            Assert.Equal(2, withImages.Count);
            // Both orders come back joined to the creator's user name and the device's name.
            Assert.All(withImages, o => Assert.Equal(("李工", "冷水机"), (o.C_CreateUserName, o.C_DevStoreName)));

            // screen records: the caller's licence sees the orders of its stores only
            var records = (await service.GetRecordsConditionAsync(new TmtnRepairOrderRecordSearchModel { C_SpotID = site.Spot.ToString() })).ToList();
            // Filtering by spot finds both orders through the device-to-spot link written by the
            // fixture.
            Assert.Equal(2, records.Count);
            Assert.All(records, r => Assert.Equal(("冷水机", "门店" + site.License, "厂家", "李工"), (r.DevName, r.StoreName, r.C_Manufacturer, r.CreateByName)));
            // Neither order counts as abnormal, so the Abnormal filter returns nothing.
            Assert.Empty(await service.GetRecordsConditionAsync(new TmtnRepairOrderRecordSearchModel { C_DevStoreCode = site.Device, Abnormal = true }));
            // A session under another licence sees none of this store's orders, even when
            // filtering by the device directly.
            using var stranger = _host.SignIn(licence: "L-other");
            Assert.Empty(await stranger.Get<ITmtnRepairOrderService>().GetRecordsConditionAsync(new TmtnRepairOrderRecordSearchModel { C_DevStoreCode = site.Device }));
            // A session with no user is not limited by licence and finds both orders by store
            // code.
            using var system = _host.SignIn();
            Assert.Equal(2, (await system.Get<ITmtnRepairOrderService>().GetRecordsConditionAsync(new TmtnRepairOrderRecordSearchModel { C_StoreCode = site.Store.ToString() })).Count());
        }

        [Fact]
        public async Task RepairStatistics()
        {
            var site = await PushSite.CreateAsync(_host);
            // Rows are written straight to the database so that status and creation time can be
            // set freely; days is an offset from now.
            TMTN_RepairOrder Row(string status, int days) => new TMTN_RepairOrder
            {
                C_ID = Guid.NewGuid().ToString(), C_Name = "维修", C_DevStoreCode = site.Device, C_RepairContent = "x", C_Status = status, D_CreateOn = DateTime.Now.AddDays(days),
            };
            // Five rows with statuses "1", "5", "3", "4" and "0". Three of them are created today,
            // one three days ago and one 40 days ago.
            await site.AddAsync(_host, Row("1", 0), Row("5", 0), Row("3", -3), Row("4", -40), Row("0", 0));
            using var s = _host.SignIn();
            var service = s.Get<ITmtnRepairOrderService>();
            var store = site.Store.ToString();

            var days = await service.GetRecords30DaysStatisticsAsync(store);
            // The series has 30 daily slots ending today: slot 29 is today, and slot 26, three
            // days back, holds the status-"3" row.
            Assert.Equal(30, ((object[])days.NormalArray).Length);
            // Among the three rows created today, the series reports one normal and one abnormal
            // order for today's slot.
            Assert.Equal((DateTime.Today.ToString("yyyy-MM-dd"), 1, 1), (((string[])days.SpecificDayArray)[29], (int)days.NormalArray[29], (int)days.AbnormalArray[29]));
            Assert.Equal(1, (int)days.NormalArray[26]);
            var counts = await service.GetRepairStatisticsAsync(store);
            // The four counters of one match the four rows with a non-zero status; the status-"0"
            // row adds to none of them.
            Assert.Equal((1, 1, 1, 1, 0), ((int)counts.Approval, (int)counts.RepairOn, (int)counts.Complete, (int)counts.Cancel, (int)counts.Confirm));
            var screen = (await service.GetRepairStatisticsFullScreenAsync(store)).ToList();
            // The full-screen pairs come in a fixed label order and keep a label even when its
            // count is zero.
            Assert.Equal(new[] { "取消维修:1", "确认维修:0", "完成维修:1", "审批中:1", "正在维修:1" }, screen.Select(p => p.x + ":" + p.y));
            var months = (await s.Get<ITmtnRepairOrderRepository>().GetRecord12MonthStatisticsAsync(store)).ToList();
            // The series has 13 months ending with the current one. It sums to 4 although five
            // rows were added, so one row is left out of the monthly series.
            Assert.Equal((13, DateTime.Today.ToString("yyyy-MM"), 4), (months.Count, months.Last().SpecificMonth, months.Sum(m => m.RecordCount)));
        }

        [Fact]
        public async Task CompleteRepairOrder()
        {
            var site = await PushSite.CreateAsync(_host);
            using var s = _host.SignIn(site.Mailer);
            var order = await s.Get<ITmtnRepairOrderService>().CreateRepairOrderAsync(Order(site));
            var items = s.Get<ITmtnRepairOrderItemService>();

            // Adding an item through CreateRepairOrderItemAsync moves both the order and the new
            // item to status "4".
            await items.CreateRepairOrderItemAsync(new TmtnRepairOrderItemViewModel { C_RepairCode = order.C_ID, C_RepairRecord = "已修复", FilePaths = new List<string> { "d.jpg" } });
            Assert.Equal("4", (await s.Get<ITmtnRepairOrderService>().GetByIdAsync(order.C_ID)).C_Status);
            var item = (await ItemsAsync(s, order.C_ID)).Single(i => i.C_RepairRecord == "已修复");
            Assert.Equal(("4", "d.jpg"), (item.C_Status, item.FilePaths.Single()));
            // An item that names an unknown order is rejected with its own message.
            await PushSite.Fails("没有此维修工单数据", () => items.CreateRepairOrderItemAsync(new TmtnRepairOrderItemViewModel { C_RepairCode = "none" }));
        }

        [Fact]
        public async Task ManageRepairOrderItems()
        {
            var site = await PushSite.CreateAsync(_host);
            using var s = _host.SignIn(site.Mailer);
            var order = await s.Get<ITmtnRepairOrderService>().CreateRepairOrderAsync(Order(site));
            var items = s.Get<ITmtnRepairOrderItemService>();

            // CreateOneAsync adds a plain item. The listing puts the order's initial item first
            // and this new one second.
            await items.CreateOneAsync(new TmtnRepairOrderItemViewModel { C_RepairCode = order.C_ID, C_RepairRecord = "检查" });
            var list = await ItemsAsync(s, order.C_ID);
            Assert.Equal(new[] { "异响", "检查" }, list.Select(i => i.C_RepairRecord));
            // The item listing exposes string ids, while GetByIdAsync and one DeleteAsync overload
            // take a Guid, so the id is parsed once here.
            var check = Guid.Parse(list[1].C_ID);
            await items.UpdateAsync(list[1].C_ID, new TmtnRepairOrderItemUpdateModel { C_RepairRecord = "复查", C_Status = "1" });
            Assert.Equal("复查", (await items.GetByIdAsync(check)).C_RepairRecord);
            Assert.Contains(await items.GetAllAsync(), i => i.C_ID == list[1].C_ID);

            // Item delete is soft as well: status "0", and the item leaves GetAllAsync.
            await items.DeleteAsync(check);
            Assert.Equal("0", (await items.GetByIdAsync(check)).C_Status);
            Assert.DoesNotContain(await items.GetAllAsync(), i => i.C_ID == list[1].C_ID);
            // A string id that does not match gives one message, while an unknown Guid gives
            // another; both overloads are pinned here.
            await PushSite.Fails("没有此数据", () => items.DeleteAsync("none"));
            await PushSite.Fails("数据库中没有此数据", () => items.DeleteAsync(Guid.NewGuid()));
            await PushSite.Fails("没有此数据", () => items.UpdateAsync("none", new TmtnRepairOrderItemUpdateModel()));
        }

        [Fact]
        public async Task RepairOrderItemDetail()
        {
            var site = await PushSite.CreateAsync(_host);
            // Two roles on the fixture's licence, one given to each user. The detail's DevManager
            // and DevOpser are expected to name these users.
            var (manager, opser) = (new TSYS_Role { C_Code = Guid.NewGuid(), C_LicenseCode = site.License, C_Name = "设备管理员", C_Status = "1", D_CreateOn = DateTime.Now },
                new TSYS_Role { C_Code = Guid.NewGuid(), C_LicenseCode = site.License, C_Name = "设备运维员", C_Status = "1", D_CreateOn = DateTime.Now });
            await site.AddAsync(_host, manager, opser, new TSYS_UserRole { C_UserCode = site.Mailer, C_RoleCode = manager.C_Code, D_CreateOn = DateTime.Now },
                new TSYS_UserRole { C_UserCode = site.WeChatUser, C_RoleCode = opser.C_Code, D_CreateOn = DateTime.Now });
            using var s = _host.SignIn(site.Mailer);
            var order = await s.Get<ITmtnRepairOrderService>().CreateRepairOrderAsync(Order(site));

            var detail = await s.Get<ITmtnRepairOrderItemService>().GetRepairOrderItemAsync(site.Device, order.C_ID);
            Assert.Equal(("异响", "李工"), (detail.RepairOrderRecordItems.Single().C_RepairRecord, detail.RepairOrderRecordItems.Single().CreateUserName));
            Assert.Equal(("门店" + site.License, "logo.png", DateTime.Today), (detail.StoreName, detail.C_Logo, detail.DevCreateOn));
            // Each expected string is the user's name, a space, the mobile number and a trailing
            // space.
            Assert.Equal(("李工 138 ", "王工 139 "), (detail.DevManager, detail.DevOpser));
            // a device that is no longer in the store: the order's records without the store's details
            detail = await s.Get<ITmtnRepairOrderItemService>().GetRepairOrderItemAsync(Guid.NewGuid().ToString(), order.C_ID);
            // The order's records are still returned, while the store fields stay null.
            Assert.Equal(("异响", (string)null), (detail.RepairOrderRecordItems.Single().C_RepairRecord, detail.StoreName));
        }
    }
}
