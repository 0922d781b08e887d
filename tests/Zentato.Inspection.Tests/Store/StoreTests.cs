/*
 * Integration tests for the store service and the store-to-organisation link service, each
 * resolving services from a session signed in on the shared InspectionHost. Store names and codes
 * carry fresh Guids, so the tests can share one database that is not cleared between runs. Seed
 * writes raw entities straight to the session's InspectionDbContext. NewStore creates a store
 * through the service and reads it back by name, so callers get the code the service assigned. The
 * rule checked most often is soft deletion: a deleted store or area keeps its row with status "0"
 * but drops out of list queries.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Store
{
    /// <summary>
    /// Every class marked with InspectionCollection.Name shares one InspectionHost instance, and
    /// xUnit runs the classes of one collection one after another rather than in parallel.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class StoreTests
    {
        private readonly InspectionHost _host;

        public StoreTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Adds all given entities to the session's context and saves them in a single
        /// SaveChangesAsync call, so rows that refer to each other arrive together, such as an
        /// area, its city and its province. params object[] lets a caller mix entity types in one
        /// call.
        /// </summary>
        internal static async Task Seed(SignedIn session, params object[] rows)
        {
            var db = session.Get<InspectionDbContext>();
            db.AddRange(rows);
            await db.SaveChangesAsync();
        }

        /// <summary>
        /// Returns the store as read back from the service, because the service fills in C_ID and
        /// C_Code itself. The default name is a prefix plus a Guid in "N" format, which is 32 hex
        /// digits with no hyphens, so the name search matches one row; Single throws if it matches
        /// none or several.
        /// </summary>
        internal static async Task<TpntStoreViewModel> NewStore(SignedIn session, string name = null)
        {
            name ??= "门店" + Guid.NewGuid().ToString("N");
            var stores = session.Get<ITpntStoreService>();
            await stores.CreateOneAsync(new TpntStoreViewModel { C_Name = name });
            return (await stores.GetConditionAsync(new TpntStoreSearchModel { C_Name = name })).Single();
        }

        [Fact]
        public async Task ManageStores()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<ITpntStoreService>();
            var name = "门店" + Guid.NewGuid().ToString("N");

            await service.CreateOneAsync(new TpntStoreViewModel { C_Name = name, C_Address = "一号" });
            var search = new TpntStoreSearchModel { C_Name = name };
            var created = (await service.GetConditionAsync(search)).Single();
            // The tuple checks three things at once. GetConditionAsync sets TotalCount on the
            // search model it was given. The service uses the string form of the new C_ID as
            // C_Code. New stores start with status "1".
            Assert.Equal((1, created.C_ID.ToString(), "1"), (search.TotalCount, created.C_Code, created.C_Status));
            Assert.Equal(name, (await service.GetStoreByCodeAsync(created.C_Code)).C_Name);

            // The name and status "1" are passed again with the new address, so the address is the
            // only value that changes.
            await service.UpdateAsync(created.C_ID, new TpntStoreUpdateModel { C_Name = name, C_Address = "二号", C_Status = "1" });
            Assert.Equal("二号", (await service.GetByIdAsync(created.C_ID)).C_Address);
            Assert.Contains(await service.GetAllAsync(), x => x.C_ID == created.C_ID);

            // DeleteAsync is a soft delete: GetByIdAsync still finds the row, now with status "0",
            // while GetAllAsync and the name search no longer return it.
            await service.DeleteAsync(created.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(created.C_ID)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), x => x.C_ID == created.C_ID);
            Assert.Empty(await service.GetConditionAsync(search));
        }

        [Fact]
        public async Task StoreByCodeCarriesTypeRegionAndLicenceType()
        {
            using var s = _host.SignIn();
            var tag = Guid.NewGuid().ToString("N");
            // The type's key is its Guid C_Code, and the store refers to it through C_TypeCode.
            var type = new TPNT_Type { C_Code = Guid.NewGuid(), C_Name = "超市" + tag, C_Status = "1" };
            var licence = new TSYS_License { C_ID = Guid.NewGuid(), C_Code = "L" + tag, C_TypeCode = "2", C_Status = "1" };
            // The area, city and province rows are chained by code, each suffixed with the same
            // tag: the area points to the city and the city to the province. GetStoreByCodeAsync
            // is expected to follow this chain from the store's C_AreaCode to fill AreaName,
            // CityName and ProvName.
            await Seed(s, type, licence, new TBDM_Prov { C_Code = "P" + tag, C_Name = "江苏" },
                new TBDM_City { C_Code = "C" + tag, C_ProvCode = "P" + tag, C_Name = "南京" },
                new TBDM_Area { C_Code = "A" + tag, C_CityCode = "C" + tag, C_Name = "玄武" });
            var service = s.Get<ITpntStoreService>();

            await service.CreateOneAsync(new TpntStoreViewModel { C_Name = tag, C_TypeCode = type.C_Code, C_AreaCode = "A" + tag, C_LicenseCode = licence.C_Code });
            var code = (await service.GetConditionAsync(new TpntStoreSearchModel { C_Name = tag })).Single().C_Code;
            var store = await service.GetStoreByCodeAsync(code);

            // OrgTypeCode is expected to be the licence's C_TypeCode, "2", which the service
            // reaches through the store's C_LicenseCode.
            Assert.Equal((type.C_Name, "江苏", "南京", "玄武", "2"), (store.TypeName, store.ProvName, store.CityName, store.AreaName, store.OrgTypeCode));
            Assert.Contains(await service.GetAllPntType(), t => t.C_Code == type.C_Code && t.C_Name == type.C_Name);
        }

        [Fact]
        public async Task CreateAndAllotStoresByOrganisation()
        {
            using var s = _host.SignIn();
            var stores = s.Get<ITpntStoreService>();
            var links = s.Get<ITpntStoreOrgService>();
            var (org, other) = (Guid.NewGuid(), Guid.NewGuid());
            var name = "门店" + Guid.NewGuid().ToString("N");

            // One call creates the store and links it to org, and a link made this way has
            // StoreOrgType "1".
            await stores.CreateStoreByOrgAsync(org, new TpntStoreCreateModel { C_Name = name });
            var created = (await links.GetStoresByOrgCodeAsync(new TpntStoreSearchModel { orgCode = org })).Single();
            Assert.Equal((name, "1"), (created.C_Name, created.StoreOrgType));

            // Allotting the store to a second organisation creates a link of type "2". Allotting
            // it to the same organisation again throws a plain Exception with the exact message
            // checked below, so a duplicate is rejected, not ignored.
            await stores.AllotStoreByOrgAsync(other, created.C_ID);
            Assert.Equal("2", (await links.GetStoresByOrgCodeAsync(new TpntStoreSearchModel { orgCode = other })).Single().StoreOrgType);
            var error = await Assert.ThrowsAsync<Exception>(() => stores.AllotStoreByOrgAsync(other, created.C_ID));
            Assert.Equal("该组织下已经分配了相同的业主！", error.Message);
        }

        [Fact]
        public async Task LinkAndUnlinkStores()
        {
            using var s = _host.SignIn();
            var links = s.Get<ITpntStoreOrgService>();
            var org = Guid.NewGuid();
            var (a, b, c) = (await NewStore(s), await NewStore(s), await NewStore(s));

            // One link is created singly with type "2" and the other two in bulk, so the count
            // below covers links from both paths.
            await links.CreateOneAsync(new TpntStoreOrgViewModel { C_OrgCode = org, C_StoreCode = a.C_Code, C_Type = "2" });
            await links.CreateOrgStoresAsync(org, new[] { b.C_Code, c.C_Code });
            // With PageSize 2 the page holds two of the three linked stores, yet TotalCount is 3:
            // the count covers every match, not only the returned page.
            var search = new TpntStoreSearchModel { orgCode = org, PageSize = 2 };
            Assert.Equal(2, (await links.GetStoresByOrgCodeAsync(search)).Count());
            Assert.Equal(3, search.TotalCount);

            // DeleteByOrgStoreCodeAsync reports success as a bool and removes only the first
            // store's link to org.
            Assert.True(await links.DeleteByOrgStoreCodeAsync(org, a.C_Code));
            // Both sequences are sorted before comparing, so the test does not depend on the order
            // the service returns.
            Assert.Equal(new[] { b.C_Code, c.C_Code }.OrderBy(x => x),
                (await links.GetStoresByOrgCodeAsync(new TpntStoreSearchModel { orgCode = org })).Select(x => x.C_Code).OrderBy(x => x));
        }

        [Fact]
        public async Task StoresOfOrganisationFollowLicenceTypeAndOrganisationsOfStore()
        {
            // The organisation is seeded in the first session and read from two later sessions
            // with other licence settings, so all three sessions work on the same rows.
            var org = new TSYS_Org { C_Code = Guid.NewGuid(), C_Name = "机构" + Guid.NewGuid().ToString("N"), C_Status = "1" };
            TpntStoreViewModel mine, foreign;
            string[] codes;
            using (var s = _host.SignIn())
            {
                await Seed(s, org);
                (mine, foreign) = (await NewStore(s), await NewStore(s));
                codes = new[] { mine.C_Code };
                // Twelve store codes, mine plus eleven more, are linked in one bulk call. foreign
                // is created but never linked.
                for (var i = 0; i < 11; i++)
                    codes = codes.Append((await NewStore(s)).C_Code).ToArray();
                await s.Get<ITpntStoreOrgService>().CreateOrgStoresAsync(org.C_Code, codes);
                Assert.Equal(org.C_Name, (await s.Get<ITpntStoreOrgService>().GetOrgsByStoreCodeAsync(mine.C_Code)).Single().C_Name);
            }
            // With licence type "TENANT", GetStoresOnlyByOrgCodeAsync is expected to return
            // exactly the twelve linked stores.
            using (var s = _host.SignIn(licence: "L1", licenseType: "TENANT"))
            {
                Assert.Equal(codes.OrderBy(x => x), (await s.Get<ITpntStoreOrgService>().GetStoresOnlyByOrgCodeAsync(org.C_Code)).Select(x => x.C_Code).OrderBy(x => x));
            }
            // With licence type "SYSTEM" the same call also returns foreign, which was never
            // linked, so the organisation filter does not narrow the result for this licence type.
            using (var s = _host.SignIn(licenseType: "SYSTEM"))
            {
                var all = await s.Get<ITpntStoreOrgService>().GetStoresOnlyByOrgCodeAsync(org.C_Code);
                Assert.Contains(all, x => x.C_Code == mine.C_Code);
                Assert.Contains(all, x => x.C_Code == foreign.C_Code);
            }
        }

        [Fact]
        public async Task GetAndListLinks()
        {
            using var s = _host.SignIn();
            var links = s.Get<ITpntStoreOrgService>();
            // No store row exists for this Guid; the link stores the Guid's string form as its
            // store code.
            var (org, store) = (Guid.NewGuid(), Guid.NewGuid());

            await links.CreateOneAsync(new TpntStoreOrgViewModel { C_OrgCode = org, C_StoreCode = store.ToString(), C_Type = "2" });

            // On this service GetByIdAsync takes the store's Guid, not a link id, and returns the
            // link for that store.
            Assert.Equal((org, "2"), ((await links.GetByIdAsync(store)).C_OrgCode, (await links.GetByIdAsync(store)).C_Type));
            // GetAllAsync is called through a cast to the concrete TpntStoreOrgService rather than
            // through the interface.
            Assert.Contains(await ((TpntStoreOrgService)links).GetAllAsync(), l => l.C_OrgCode == org && l.C_StoreCode == store.ToString());
            // Deleting a link removes it outright: GetByIdAsync then returns null, unlike the soft
            // delete on stores.
            await links.DeleteAsync(store);
            Assert.Null(await links.GetByIdAsync(store));
        }

        [Fact]
        public async Task ManageAreas()
        {
            using var s = _host.SignIn();
            var service = s.Get<ITpntAreaService>();
            // Areas belong to a store through C_StoreCode, and a random code keeps this test's
            // areas apart from others.
            var store = Guid.NewGuid().ToString();

            await service.CreateOneAsync(new TpntAreaViewModel { C_StoreCode = store, C_Name = "一区", I_Sort = 2 });
            await service.CreateOneAsync(new TpntAreaViewModel { C_StoreCode = store, C_Name = "二区", I_Sort = 1 });
            var search = new TpntAreaSearchModel { C_StoreCode = store };
            var areas = (await service.GetConditionAsync(search)).ToList();
            // The search returns areas ordered by I_Sort ascending, so "二区" (sort 1) comes before
            // "一区" (sort 2) even though it was created second.
            Assert.Equal(new[] { "二区", "一区" }, areas.Select(a => a.C_Name));
            var (second, first) = (areas[0], areas[1]);

            // C_Code is a string on the area model. UpdateAsync takes it as is, GetByIdAsync takes
            // Guid.Parse of it, and DeleteAsync is called once with a Guid and once with the
            // string.
            await service.UpdateAsync(first.C_Code, new TpntAreaUpdateModel { C_Name = "一区", C_Remark = "仓库", C_Status = "1" });
            Assert.Equal("仓库", (await service.GetByIdAsync(Guid.Parse(first.C_Code))).C_Remark);
            Assert.Contains(await service.GetAllAsync(), a => a.C_Code == first.C_Code);

            await service.DeleteAsync(Guid.Parse(first.C_Code));
            await service.DeleteAsync(second.C_Code);
            // Both deleted areas still come back from the store search, each with status "0",
            // while GetAllAsync no longer lists any area of this store.
            Assert.All(await service.GetConditionAsync(search), a => Assert.Equal("0", a.C_Status));
            Assert.DoesNotContain(await service.GetAllAsync(), a => a.C_StoreCode == store);
        }
    }
}
