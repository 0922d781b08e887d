/*
 * Checks the generic repository layer through the route and region repositories. It covers ordered
 * and counted paging, repositories from one session sharing their pending changes, and begin,
 * rollback and commit on IUnitOfWork. Each test filters by a fresh Guid store code, so rows from
 * other tests never count.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LinqKit;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;

namespace Zentato.Inspection.Tests.Data
{
    [Collection(InspectionCollection.Name)]
    public class RepositoryBaseTests
    {
        private readonly InspectionHost _host;

        public RepositoryBaseTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Builds an active route (status '1' as a char) whose D_CreateOn is today's midnight plus
        /// the given minutes; the paging asserts read that minute value back.
        /// </summary>
        private static TISP_Route Route(string store, string name, int minutes) => new TISP_Route
        {
            C_StoreCode = store, C_Name = name, C_Status = '1', D_CreateOn = DateTime.Today.AddMinutes(minutes),
        };

        [Fact]
        public async Task PageFollowsTheOrderStringAndCountsAllRows()
        {
            var store = Guid.NewGuid().ToString();
            using var session = _host.SignIn();
            var repository = session.Get<ITispRouteRepository>();
            Assert.Equal(5, await repository.CreateRangeAsync(new[]
            {
                Route(store, "B", 1), Route(store, "A", 1), Route(store, "A", 3), Route(store, "C", 2), Route(store, "A", 2),
            }));
            var predicate = PredicateBuilder.New<TISP_Route>(r => r.C_StoreCode == store);

            // The order string is comma-separated, and a leading "-" means descending. Sorted by
            // name, then newest first, the five rows are A3, A2, A1, B1, C2. Page 1 of size 2
            // therefore gives minutes 3 and 2, and Totals counts all five.
            var first = await repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", true, 1, 2);
            Assert.Equal(5, first.Totals);
            Assert.Equal(new[] { 3, 2 }, first.Rows.Select(r => r.D_CreateOn.Minute));
            // Page 3 of size 2 holds only the fifth row, C.
            var last = await repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", true, 3, 2, true);
            Assert.Equal("C", last.Rows.Single().C_Name);
            // With false, the page arguments are ignored and all five rows come back. Sorted
            // newest first, with names breaking the minute-2 tie, they are A3, A2, C2, A1, B1.
            var all = await repository.GetPageAsync(predicate, "-D_CreateOn,C_Name", false, 1, 2);
            Assert.Equal(new[] { "A", "A", "C", "A", "B" }, all.Rows.Select(r => r.C_Name));
        }

        [Fact]
        public async Task ChangesStagedOnOneRepositoryAreSavedByAnother()
        {
            var store = Guid.NewGuid().ToString();
            using (var session = _host.SignIn())
            {
                // The route is staged on the route repository but saved through the region
                // repository. The true result and the reads below show both rows written, so
                // repositories from one session share their pending changes.
                session.Get<ITispRouteRepository>().Create(Route(store, "R", 0));
                session.Get<ITispRegionRepository>().Create(new TISP_Region { C_Name = store, C_Status = '1' });
                Assert.True(await session.Get<ITispRegionRepository>().SaveAsync());
            }
            using (var session = _host.SignIn())
            {
                var route = (await session.Get<ITispRouteRepository>().GetByConditionAsync(r => r.C_StoreCode == store)).Single();
                // Both reads return the same instance: within one session, the second lookup gives
                // back the entity already tracked.
                Assert.Same(route, await session.Get<ITispRouteRepository>().GetByIdAsync(route.C_ID.ToString()));
                Assert.Single(await session.Get<ITispRegionRepository>().GetByConditionAsync(r => r.C_Name == store));
            }
        }

        [Fact]
        public async Task RolledBackTransactionLeavesNothing()
        {
            var store = Guid.NewGuid().ToString();
            using (var session = _host.SignIn())
            {
                var unitOfWork = session.Get<IUnitOfWork>();
                unitOfWork.BeginTransaction();
                Assert.True(await unitOfWork.RegisterNew(Route(store, "R1", 0)));
                Assert.True(await unitOfWork.RegisterRangeNew(new[] { Route(store, "R2", 0) }));
                session.Get<ITispRouteRepository>().Create(Route(store, "R3", 0));
                // Rolling back twice does not throw. After the rollback, SaveAsync returns false,
                // and the next session finds none of the three routes, including the one staged
                // with Create.
                unitOfWork.Rollback();
                unitOfWork.Rollback();
                Assert.False(await session.Get<ITispRouteRepository>().SaveAsync());
            }
            using (var session = _host.SignIn())
            {
                Assert.Empty(await session.Get<ITispRouteRepository>().GetByConditionAsync(r => r.C_StoreCode == store));
                var unitOfWork = session.Get<IUnitOfWork>();
                unitOfWork.BeginTransaction();
                await unitOfWork.RegisterNew(Route(store, "R4", 0));
                await unitOfWork.CommitAsync();
                // A rollback after CommitAsync leaves the committed route in place.
                unitOfWork.Rollback();
                Assert.Single(await session.Get<ITispRouteRepository>().GetByConditionAsync(r => r.C_StoreCode == store));
            }
        }
    }
}
