/*
 * Tests the services that link inspection spots to contents, users, regions and routes. Each test
 * first calls SeedAsync, which writes a fresh store with spots, users and contents straight
 * through InspectionDbContext in its own session; it then signs in again and works through one
 * link service. Several create methods replace the existing links of the spot, user, region or
 * route they are given, and the tests check that by calling them twice. Read methods join in
 * store, spot and user names and leave out deleted spots and contents; the paged reads also write
 * a total count back into the search model.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Tests.Spot
{
    /// <summary>
    /// Shares the InspectionHost fixture with the other classes in this collection; each test seeds
    /// its own fresh store.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class SpotLinkTests
    {
        private readonly InspectionHost _host;

        public SpotLinkTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// A store with three active spots (S1..S3), one deleted spot, two named users and two contents (one deleted).
        /// </summary>
        private async Task<(string Store, Guid[] Spots, Guid Deleted, Guid[] Users, Guid Content, Guid DeletedContent)> SeedAsync()
        {
            // All ids are fresh on every call, so tests in the shared database never see each
            // other's seed rows.
            var store = Guid.NewGuid();
            var spots = new[] { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            var users = new[] { Guid.NewGuid(), Guid.NewGuid() };
            Guid deleted = Guid.NewGuid(), content = Guid.NewGuid(), deletedContent = Guid.NewGuid();
            // The seeding session is disposed when this method returns, so the test's own session
            // reads rows that are already saved.
            using var s = _host.SignIn();
            var db = s.Get<InspectionDbContext>();
            db.Add(new TPNT_Store { C_ID = store, C_Name = "一号店", C_Status = "1", D_CreateOn = DateTime.Now });
            for (var i = 0; i < spots.Length; i++)
                db.Add(new TISP_Spot { C_Code = spots[i], C_StoreCode = store.ToString(), C_Number = "S" + (i + 1), C_Name = "点" + (i + 1), C_Status = "1", D_CreateOn = DateTime.Now });
            // The spot with status "0" lets later tests check that deleted spots are left out of
            // link results.
            db.Add(new TISP_Spot { C_Code = deleted, C_StoreCode = store.ToString(), C_Number = "S9", C_Name = "旧点", C_Status = "0", D_CreateOn = DateTime.Now });
            db.Add(new TSYS_User { C_UserID = users[0], C_Name = "王五", C_Status = "1", D_CreateOn = DateTime.Now });
            db.Add(new TSYS_User { C_UserID = users[1], C_Name = "赵六", C_Status = "1", D_CreateOn = DateTime.Now });
            db.Add(new TISP_Content { C_ID = content, C_StoreCode = store.ToString(), C_Name = "门窗", C_Status = "1", D_CreateOn = DateTime.Now });
            db.Add(new TISP_Content { C_ID = deletedContent, C_StoreCode = store.ToString(), C_Name = "旧项", C_Status = "0", D_CreateOn = DateTime.Now });
            await db.SaveChangesAsync();
            // The store id is returned as a string, since spots, contents and routes store it as a
            // string code.
            return (store.ToString(), spots, deleted, users, content, deletedContent);
        }

        [Fact]
        public async Task ManageSpotContents()
        {
            var site = await SeedAsync();
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITispSpotContentService>();

            // The second link points at the content with status "0"; it is saved, but reads by
            // spot skip it.
            await service.CreateOneAsync(new TispSpotContentViewModel { C_SpotCode = site.Spots[0], C_ContentCode = site.Content });
            await service.CreateOneAsync(new TispSpotContentViewModel { C_SpotCode = site.Spots[0], C_ContentCode = site.DeletedContent });
            // GetAllAsync returns links from every test, so the link is picked out by spot and
            // content.
            var link = (await service.GetAllAsync()).Single(l => l.C_SpotCode == site.Spots[0] && l.C_ContentCode == site.Content);
            Assert.Equal(user, link.C_CreateBy);

            // the spot's contents leave out deleted contents
            Assert.Equal("门窗", service.GetBySpotIdAsync(site.Spots[0]).Single().C_Name);

            await service.UpdateAsync(link.C_ID, new TispSpotContentUpdateViewModel { C_Remark = "每日" });
            // GetByIdAsync is reached through the concrete TispSpotContentService type.
            var byId = await ((TispSpotContentService)service).GetByIdAsync(link.C_ID);
            Assert.Equal((link.C_ID, "每日"), (byId.C_ID, byId.C_Remark));

            await service.DeleteAsync(link.C_ID);
            // Once the active link is gone, nothing is left to show for the spot, because the
            // remaining link is to a deleted content.
            Assert.Empty(service.GetBySpotIdAsync(site.Spots[0]));
            // A second delete of the same link throws, so the delete removes the row; an update of
            // it throws too.
            Assert.Equal("没有此巡检点内容", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(link.C_ID))).Message);
            await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(link.C_ID, new TispSpotContentUpdateViewModel()));
        }

        [Fact]
        public async Task ManageSpotUsers()
        {
            var site = await SeedAsync();
            var (a, b) = (site.Users[0], site.Users[1]);
            using var s = _host.SignIn();
            var service = s.Get<ITispSpotUserService>();

            await service.CreateOneAsync(new TispSpotUserViewModel { C_SpotCode = site.Spots[2], C_UserCode = a, C_Remark = "夜班" });
            var one = (await service.GetBySpotIdAsync(site.Spots[2])).Single();
            // The spot-user read joins in the user name, spot name, store name and store code from
            // the seeded rows.
            Assert.Equal(("王五", "点3", "一号店", site.Store), (one.C_UserName, one.C_SpotName, one.StoreName, one.StoreCode));
            await service.UpdateAsync(one.C_ID, new TispSpotUserUpdateViewModel { C_Remark = "白班" });
            Assert.Equal("白班", (await service.GetByIdAsync(one.C_ID)).C_Remark);
            Assert.Contains(await service.GetAllAsync(), l => l.C_ID == one.C_ID);
            // A page size of 1000 keeps the new link on page 1, since rows from other tests build
            // up in the shared database.
            Assert.Contains(await service.GetAsyncByPage(1000, 1), l => l.C_ID == one.C_ID);
            await service.DeleteAsync(one.C_ID);
            Assert.Empty(await service.GetBySpotIdAsync(site.Spots[2]));
            // This message is also used by the spot-content service for its missing rows.
            Assert.Equal("没有此巡检点内容", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(one.C_ID))).Message);
            await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(one.C_ID, new TispSpotUserUpdateViewModel()));

            // users of spots: replaces each spot's users
            await service.CreateSpotsUsersAsync(new TispSpotUserCreateViewModel { spotIdList = new() { site.Spots[0], site.Spots[1] }, userIdList = new() { a } });
            await service.CreateSpotsUsersAsync(new TispSpotUserCreateViewModel { spotIdList = new() { site.Spots[0] }, userIdList = new() { a, b }, C_Remark = "两人" });
            Assert.Equal(new[] { a, b }.OrderBy(x => x), (await service.GetBySpotIdAsync(site.Spots[0])).Select(u => u.C_UserCode).OrderBy(x => x));
            Assert.Equal(a, (await service.GetBySpotIdAsync(site.Spots[1])).Single().C_UserCode);

            // spots of a user: replaces the user's spots
            await service.CreateSpotsUserAsync(new TispSpotUserCreateViewModel { spotIdList = new() { site.Spots[1], site.Spots[2], site.Deleted }, userIdList = new() { b } });
            Assert.Equal(a, (await service.GetBySpotIdAsync(site.Spots[0])).Single().C_UserCode);
            var stores = (await service.GetByUserIdAsync(b)).Single();
            // The user's links are grouped by store; the deleted spot is left out, so only spots 2
            // and 3 are named.
            Assert.Equal(("一号店", "点2,点3"), (stores.StoreName, string.Join(",", stores.SpotUserList.Select(x => x.C_SpotName))));

            var search = new TispSpotUserSearchModel { UserId = b.ToString() };
            // One group per spot of user b (count 2). Each group lists every user of that spot, so
            // spot 2 shows both a and b.
            var grouped = (await service.GetSpotUsersAsyncByPage(search)).ToList();
            Assert.Equal((2, "点2,点3"), (search.TotalCount, string.Join(",", grouped.Select(g => g.C_SpotName))));
            Assert.Equal(new[] { "王五", "赵六" }, grouped[0].SpotUserList.Select(u => u.C_UserName).OrderBy(n => n));
            // A search for one spot fits on page 1, so page 2 is empty.
            var page2 = (await service.GetSpotUsersAsyncByPage(new TispSpotUserSearchModel { SpotId = site.Spots[0].ToString(), PageIndex = 2 }));
            Assert.Empty(page2);
            Assert.Contains(await service.GetSpotUsersAsyncByPage(1000, 1), g => g.C_SpotID == site.Spots[0]);
        }

        [Fact]
        public async Task LinkSpotsToRegions()
        {
            var site = await SeedAsync();
            using var s = _host.SignIn();
            var regions = s.Get<ITispRegionService>();
            var service = s.Get<ITispSpotRegionService>();
            // A unique prefix shared by both regions, so a RegionName search on the prefix finds
            // exactly these two.
            var name = "片区" + Guid.NewGuid().ToString("N");
            await regions.CreateOneAsync(new TispRegionViewModel { C_Name = name + "A" });
            await regions.CreateOneAsync(new TispRegionViewModel { C_Name = name + "B" });
            var (ra, rb) = ((await regions.GetRegionsConditionAsync(new TispRegionSearchModel { C_Name = name + "A" })).Single().C_ID,
                (await regions.GetRegionsConditionAsync(new TispRegionSearchModel { C_Name = name + "B" })).Single().C_ID);

            // The second call replaces region A's spots with spots 2 and 3; the deleted spot is
            // left out of reads and spot 1 is dropped.
            await service.CreateSpotsRegionsAsync(new TispSpotRegionCreateViewModel { RegionIdList = new() { ra }, SpotIdList = new() { site.Spots[0], site.Spots[1] } });
            await service.CreateSpotsRegionsAsync(new TispSpotRegionCreateViewModel { RegionIdList = new() { ra }, SpotIdList = new() { site.Spots[1], site.Spots[2], site.Deleted } });

            var search = new TispSpotRegionSearchModel { RegionName = name };
            // This read returns only regions that have spots, so it finds region A alone.
            var linked = (await service.GetSpotRegionsAsyncByPage(search)).Single();
            Assert.Equal((1, ra, "点2,点3"), (search.TotalCount, linked.C_RegionID, string.Join(",", linked.RegionSpotList.Select(x => x.C_SpotName))));
            var all = (await service.GetSpotsRegionAsyncByPage(search)).ToList();
            // This read returns every matching region, including region B with no spots, giving
            // the counts 2 and 0.
            Assert.Equal((2, "2,0"), (search.TotalCount, string.Join(",", all.Select(r => r.RegionSpotList.Count))));
            Assert.Equal(ra, (await service.GetSpotRegionsAsyncByPage(new TispSpotRegionSearchModel { SpotId = site.Spots[2].ToString() })).Single().C_RegionID);
            // Spot 1 lost its region when region A's spots were replaced.
            Assert.Empty(await service.GetSpotRegionsAsyncByPage(new TispSpotRegionSearchModel { SpotId = site.Spots[0].ToString() }));

            // The link row is read without tracking, straight from the context, because the
            // service takes the link id.
            var link = await s.Get<InspectionDbContext>().TISP_SpotRegion.AsNoTracking().SingleAsync(l => l.C_RegionCode == ra && l.C_SpotCode == site.Spots[1]);
            await service.UpdateAsync(link.C_ID, new TispContentUpdateViewModel { C_Remark = "入口" });
            await service.DeleteAsync(link.C_ID);
            // GetByIdAsync takes a region id and lists the region's remaining spots.
            Assert.Equal("点3", (await service.GetByIdAsync(ra)).RegionSpotList.Single().C_SpotName);
            // The spot-route service below uses the same message for its missing links.
            Assert.Equal("没有此巡检路径", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(link.C_ID))).Message);

            // CreateOneAsync links region B to the spots in RegionSpotList.
            await service.CreateOneAsync(new TispSpotsRegionViewModel { C_RegionID = rb, RegionSpotList = new[] { new RegionSpot { C_SpotID = site.Spots[0] } } });
            Assert.Equal("点1", (await service.GetByIdAsync(rb)).RegionSpotList.Single().C_SpotName);
        }

        [Fact]
        public async Task LinkSpotsToRoutes()
        {
            var site = await SeedAsync();
            using var s = _host.SignIn();
            var routes = s.Get<ITispRouteService>();
            var service = s.Get<ITispSpotRouteService>();
            await routes.CreateOneAsync(new TispRouteViewModel { C_StoreCode = site.Store, C_Name = "东线" });
            await routes.CreateOneAsync(new TispRouteViewModel { C_StoreCode = site.Store, C_Name = "西线" });
            // Both routes belong to the seeded store. ids[0] is the route named in the assertion
            // below, so the search returns them in creation order.
            var ids = (await routes.GetRoutesConditionAsync(new TispRouteSearchModel { C_StoreCode = site.Store })).Select(r => r.C_ID).ToArray();

            // As with regions, the second call replaces the route's spots, so spot 1 no longer
            // belongs to the route.
            await service.CreateSpotsRoutesAsync(new TispSpotRouteCreateViewModel { routeIdList = new() { ids[0] }, spotIdList = new() { site.Spots[0] } });
            await service.CreateSpotsRoutesAsync(new TispSpotRouteCreateViewModel { routeIdList = new() { ids[0] }, spotIdList = new() { site.Spots[1], site.Spots[2] } });

            var search = new TispSpotRouteSearchModel { C_StoreCode = site.Store };
            // Only routes that have spots come back here, so the result is the first route with
            // spots 2 and 3.
            var linked = (await service.GetSpotRoutesAsyncByPage(search)).Single();
            Assert.Equal((1, "东线", "点2,点3"), (search.TotalCount, linked.C_RouteName, string.Join(",", linked.RouteSpotList.Select(x => x.C_SpotName))));
            // This read returns every route of the store, including the one with no spots, and
            // sets the count to 2.
            Assert.Equal(new[] { "东线", "西线" }, (await service.GetSpotsRouteAsyncByPage(search)).Select(r => r.C_RouteName));
            Assert.Equal(2, search.TotalCount);

            // Read without tracking to get the id of the link between the first route and spot 2.
            var link = await s.Get<InspectionDbContext>().TISP_SpotRoute.AsNoTracking().SingleAsync(l => l.C_RouteCode == ids[0] && l.C_SpotCode == site.Spots[1]);
            await service.UpdateAsync(link.C_ID, new TispContentUpdateViewModel { C_Remark = "起点" });
            await service.DeleteAsync(link.C_ID);
            Assert.Equal("点3", (await service.GetByIdAsync(ids[0])).RouteSpotList.Single().C_SpotName);
            Assert.Equal("没有此巡检路径", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(link.C_ID))).Message);
            // Updating a link that was removed throws.
            await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(link.C_ID, new TispContentUpdateViewModel()));
        }
    }
}
