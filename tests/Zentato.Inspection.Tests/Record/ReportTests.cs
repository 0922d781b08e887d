/*
 * Drives the report service through signed-in sessions on a shared host. One test creates two
 * reports under a random store code and checks the filtered listing and the count it fills in. It
 * then updates and deletes one report and confirms that every later access to the deleted id fails
 * with the same not-found message. The other test stores one payload per report type, wrapped in
 * spaces, and reads each back. Types 1 to 5 come back as type-specific objects and type 9 as null.
 * Random store codes and fresh ids keep these rows apart from other tests sharing the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xunit;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Service.Interface;

namespace Zentato.Inspection.Tests.Record
{
    /// <summary>
    /// Belonging to this named xUnit collection is how the constructor receives the shared
    /// InspectionHost, and it keeps these tests from running in parallel with other classes in the
    /// same collection.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class ReportTests
    {
        private readonly InspectionHost _host;

        public ReportTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageSavedReports()
        {
            using var session = _host.SignIn();
            var service = session.Get<IReportService>();
            var store = Guid.NewGuid().ToString();
            var january = Guid.NewGuid();
            // Only this report gets a chosen G_ID, so it can be fetched by id later; the second
            // one is reached only through searches.
            await service.CreateOneAsync(new ReportViewModel { G_ID = january, C_StoreCode = store, C_Name = "一月巡检", I_Type = 1, C_GroupName = "消防", C_Data = "[]" });
            await service.CreateOneAsync(new ReportViewModel { C_StoreCode = store, C_Name = "隐患验收", I_Type = 2, C_GroupName = "安全", C_Data = "{}" });

            var search = new ReportSearchModel { StoreCode = store };
            // The listing fills search.TotalCount as a side effect and returns rows without their
            // C_Data, which is why the count is read from search and C_Data is expected to be
            // null.
            var reports = (await service.GetWithoutReportData(search)).ToList();
            Assert.Equal(2, search.TotalCount);
            Assert.All(reports, r => Assert.Equal(("1", null), (r.C_Status, r.C_Data)));
            Assert.All(reports, r => Assert.NotNull(r.D_CreateTime));
            Assert.Equal("隐患验收", (await service.GetWithoutReportData(new ReportSearchModel { StoreCode = store, I_Type = 2 })).Single().C_Name);
            // "一月" matches the stored name "一月巡检", so the name filter is a partial match, here
            // combined with the group filter.
            Assert.Equal(january, (await service.GetWithoutReportData(new ReportSearchModel { StoreCode = store, C_Name = "一月", C_GroupName = "消防" })).Single().G_ID);
            // A Start of tomorrow excludes both reports, created moments ago, so Start bounds the
            // creation time from below.
            Assert.Empty(await service.GetWithoutReportData(new ReportSearchModel { StoreCode = store, Start = DateTimeOffset.Now.AddDays(1) }));

            // The update sets no type, and the check below expects the stored type 1 to remain.
            await service.UpdateAsync(january, new ReportUpdateViewModel { C_Name = "二月巡检", C_GroupName = "年度", C_Remark = "已审" });
            var updated = await service.GetByIdAsync(january);
            Assert.Equal(("二月巡检", "已审", "年度", 1), (updated.C_Name, updated.C_Remark, updated.C_GroupName, updated.I_Type));
            // A type 1 report stored as "[]" reads back as an empty sequence of fire-prevention
            // week records.
            Assert.Empty((IEnumerable<FirePreventionWeekRecordViewModel>)await service.GetReportDataByIdAsync(january));

            await service.DeleteAsync(january);
            // After deletion GetByIdAsync returns null rather than throwing, while the three calls
            // below throw.
            Assert.Null(await service.GetByIdAsync(january));
            Assert.Equal("没有此报表", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(january))).Message);
            Assert.Equal("没有此报表", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(january, new ReportUpdateViewModel()))).Message);
            Assert.Equal("没有此报表", (await Assert.ThrowsAsync<Exception>(() => service.GetReportDataByIdAsync(january))).Message);
        }

        [Fact]
        public async Task ReadReportPayloadsByType()
        {
            using var session = _host.SignIn();
            var service = session.Get<IReportService>();
            var form = new HiddenDangerRectificationAcceptanceFormViewModel
            {
                StoreName = "一号店", Total = 1, Rectified = 1,
                Items = new List<HiddenDangerRectificationItem> { new HiddenDangerRectificationItem { SpotName = "配电房", Status = "2" } }
            };
            var payloads = new Dictionary<int, object>
            {
                [1] = new[] { new FirePreventionWeekRecordViewModel { SpotName = "配电房", InspectionTimes = 3 } },
                [2] = form,
                [3] = new[] { new FireFightingFacilitiesWeekRecordViewModel { DevStoreName = "消防泵", OpenAlarmCount = 1 } },
                [4] = new[] { new FireInspectionRecordViewModel { SpotName = "仓库", PlanDays = 7 } },
                [5] = new[] { new InspectionWorkOrderModel { SpotName = "配电房", AbnormalCount = 2 } },
                [9] = new[] { 1 },
            };
            var ids = new Dictionary<int, Guid>();
            foreach (var (type, data) in payloads)
            {
                ids[type] = Guid.NewGuid();
                // The spaces around the JSON check that the payload reader tolerates surrounding
                // whitespace.
                await service.CreateOneAsync(new ReportViewModel { G_ID = ids[type], I_Type = type, C_Name = "报表" + type, C_Data = " " + JsonConvert.SerializeObject(data) + " " });
            }

            Assert.Equal(3, ((IEnumerable<FirePreventionWeekRecordViewModel>)await service.GetReportDataByIdAsync(ids[1])).Single().InspectionTimes);
            Assert.Equal("配电房", ((HiddenDangerRectificationAcceptanceFormViewModel)await service.GetReportDataByIdAsync(ids[2])).Items.Single().SpotName);
            Assert.Equal(1, ((IEnumerable<FireFightingFacilitiesWeekRecordViewModel>)await service.GetReportDataByIdAsync(ids[3])).Single().OpenAlarmCount);
            Assert.Equal(7, ((IEnumerable<FireInspectionRecordViewModel>)await service.GetReportDataByIdAsync(ids[4])).Single().PlanDays);
            Assert.Equal(2, ((IEnumerable<InspectionWorkOrderModel>)await service.GetReportDataByIdAsync(ids[5])).Single().AbnormalCount);
            // Type 9 reads back as null even though its C_Data holds valid JSON.
            Assert.Null(await service.GetReportDataByIdAsync(ids[9]));

            var typed = await service.GetHiddenDangerRectificationAcceptanceFormReportDataByIdAsync(ids[2]);
            Assert.Equal(("一号店", 1, 1), (typed.StoreName, typed.Total, typed.Rectified));
            Assert.Equal("没有此报表", (await Assert.ThrowsAsync<Exception>(() => service.GetHiddenDangerRectificationAcceptanceFormReportDataByIdAsync(Guid.NewGuid()))).Message);
        }
    }
}
