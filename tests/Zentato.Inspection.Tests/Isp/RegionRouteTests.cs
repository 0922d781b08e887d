/*
 * Drives the region and route services through a signed-in scope of the shared InspectionHost,
 * walking one record set per test through create, condition search, update and delete. Names and
 * store codes are made unique with fresh Guids, so searches match only rows this test wrote. The
 * assertions fix the expected soft deletes, the creator taken from the signed-in user and the
 * exception text for unknown keys.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Tests.Isp
{
    /// <summary>
    /// Joining the inspection collection makes xUnit pass every test the same InspectionHost and
    /// keeps these tests from running in parallel with others in the collection.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class RegionRouteTests
    {
        private readonly InspectionHost _host;

        public RegionRouteTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageRegions()
        {
            var user = Guid.NewGuid();
            // The Guid given here becomes the ApiUserId claim, which the created region is
            // expected to carry as C_CreateBy.
            using var session = _host.SignIn(user);
            var service = session.Get<ITispRegionService>();
            var name = "区域" + Guid.NewGuid().ToString("N");

            await service.CreateOneAsync(new TispRegionViewModel { C_Name = name, C_Remark = "一楼" });
            var search = new TispRegionSearchModel { C_Name = name };
            // Single fails if the unique name matched none or several rows; the call is expected
            // to set TotalCount on the search model passed in, so it is read afterwards.
            var created = (await service.GetRegionsConditionAsync(search)).Single();
            Assert.Equal(1, search.TotalCount);
            Assert.Equal(user.ToString(), created.C_CreateBy);
            Assert.Equal("1", created.C_Status);

            await service.UpdateAsync(created.C_ID, new TispRegionUpdateViewModel { C_Name = name, C_Remark = "二楼" });
            Assert.Equal("二楼", (await service.GetByIdAsync(created.C_ID)).C_Remark);
            Assert.Contains(await service.GetAllAsync(), r => r.C_ID == created.C_ID);

            // Delete is expected to be soft: GetByIdAsync still returns the row with C_Status "0",
            // while GetAllAsync and the condition search leave it out.
            await service.DeleteAsync(created.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(created.C_ID)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), r => r.C_ID == created.C_ID);
            Assert.Empty(await service.GetRegionsConditionAsync(search));
        }

        [Fact]
        public async Task ManageRoutes()
        {
            using var session = _host.SignIn();
            var service = session.Get<ITispRouteService>();
            // The third route reuses the name "东线" under another store, so only the C_StoreCode
            // filter keeps the count at two; Assert.Equal on sequences also checks their order.
            var store = Guid.NewGuid().ToString();

            await service.CreateOneAsync(new TispRouteViewModel { C_StoreCode = store, C_Name = "东线" });
            await service.CreateOneAsync(new TispRouteViewModel { C_StoreCode = store, C_Name = "西线" });
            await service.CreateOneAsync(new TispRouteViewModel { C_StoreCode = Guid.NewGuid().ToString(), C_Name = "东线" });

            var routes = (await service.GetRoutesConditionAsync(new TispRouteSearchModel { C_StoreCode = store })).ToList();
            Assert.Equal(new[] { "东线", "西线" }, routes.Select(r => r.C_Name));
            var east = (await service.GetRoutesConditionAsync(new TispRouteSearchModel { C_StoreCode = store, C_Name = "东" })).Single();

            await service.UpdateAsync(east.C_ID, new TispRouteUpdateViewModel { C_StoreCode = store, C_Name = "东线", C_Remark = "改" });
            Assert.Equal("改", (await service.GetByIdAsync(east.C_ID)).C_Remark);

            await service.DeleteAsync(east.C_ID);
            Assert.DoesNotContain(await service.GetAllAsync(), r => r.C_ID == east.C_ID);
            Assert.Equal("西线", (await service.GetRoutesConditionAsync(new TispRouteSearchModel { C_StoreCode = store })).Single().C_Name);
        }

        [Fact]
        public async Task UnknownRegionOrRouteIsRefused()
        {
            using var session = _host.SignIn();
            var regions = session.Get<ITispRegionService>();
            var routes = session.Get<ITispRouteService>();

            // Assert.ThrowsAsync<Exception> requires exactly Exception, not a subclass; both the
            // region and the route delete are expected to carry this message.
            var error = await Assert.ThrowsAsync<Exception>(() => regions.DeleteAsync(Guid.NewGuid()));
            Assert.Equal("没有此巡检路线", error.Message);
            await Assert.ThrowsAsync<Exception>(() => regions.UpdateAsync(Guid.NewGuid(), new TispRegionUpdateViewModel { C_Name = "x" }));
            error = await Assert.ThrowsAsync<Exception>(() => routes.DeleteAsync(Guid.NewGuid()));
            Assert.Equal("没有此巡检路线", error.Message);
            // Reading an unknown route returns null instead of throwing.
            Assert.Null(await routes.GetByIdAsync(Guid.NewGuid()));
        }
    }
}
