/*
 * Tests the SCADA data-point service: saving points with display formulas and box bindings,
 * reordering, the duplicate check, soft and hard deletion, and then rendering a device page and
 * reading live values and history for its points. Points are built by the Point helper, and boxes
 * are written straight through the box repository. Some point rows are also edited or inserted
 * through the point repository to reach cases that the service's create call does not produce. The
 * live-value test posts readings to the gateway at Fanyi:BaseAddress and reads them back through
 * the service, which applies each point's formula, so that gateway must be reachable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.DEV.Interface;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Maintenance
{
    [Collection(InspectionCollection.Name)]
    public class WebScadaDevSpotTests
    {
        private readonly InspectionHost _host;

        public WebScadaDevSpotTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Group "g", store "s" and public flag "1" are fixed, and the name doubles as the box
        /// point. The sort value decides the order in which searches return points.
        /// </summary>
        private static TdevWebScadaDevSpotCreateModel Point(string dev, string boxNo, string name, int sort) => new TdevWebScadaDevSpotCreateModel
        {
            C_Name = name, C_DevCode = dev, C_GroupName = "g", C_BoxSpot = name, C_BoxNo = boxNo, C_StoreCode = "s", I_Sort = sort, C_Public = "1",
        };

        /// <summary>
        /// Saves a box row through the repository and returns its generated id, which points then
        /// reference in boxCodeList.
        /// </summary>
        private static async Task<string> Box(SignedIn session, string boxNo)
        {
            var boxes = session.Get<ITdevBoxRepository>();
            var box = new TDEV_Box
            {
                C_ID = Guid.NewGuid().ToString(), C_Name = "箱" + boxNo, C_BoxNo = boxNo, C_QRCode = "q", C_MachineCode = "m", C_BoxTempCode = "t",
                C_StoreCode = "s", D_ProdDate = DateTime.Today, D_CreateOn = DateTime.Now,
            };
            boxes.Create(box);
            await boxes.SaveAsync();
            return box.C_ID;
        }

        [Fact]
        public async Task ManageScadaPointsAndTheirBoxes()
        {
            // This user name is what the box binding later reports as its creator.
            using var session = _host.SignIn(userName: "张工");
            var service = session.Get<ITdevWebScadaDevSpotService>();
            var dev = Guid.NewGuid().ToString();
            var boxNo = Guid.NewGuid().ToString("N");
            var box1 = await Box(session, boxNo);
            // box2 has no stored box row, yet the update below still binds the point to it.
            var box2 = Guid.NewGuid().ToString();

            var temperature = Point(dev, boxNo, "温度", 2);
            // With IsCalFormula set, the min, max and alarm values make the service append
            // changecolour and alarmlight entries and store the whole formula as double-quoted
            // JSON.
            temperature.IsCalFormula = true;
            temperature.C_CalFormula = "[{'Name':'scale','Value':['x/10']}]";
            (temperature.MinValue, temperature.MaxValue, temperature.AlarmValue, temperature.boxCodeList) = ("0", "80", "90", new List<string> { box1 });
            await service.CreateAsync(temperature);
            var unset = Point(dev, boxNo, "压力", 1);
            // A null C_Public is saved as "1". With no formula, the service stores a noformula
            // entry instead.
            unset.C_Public = null;
            await service.CreateAsync(unset);

            var search = new TdevWebScadaDevSpotSearchModel { C_DevCode = dev };
            var points = (await service.GetConditionAsync(search)).ToList();
            Assert.Equal(2, search.TotalCount);
            // Results follow I_Sort ascending: pressure has 1 and temperature 2.
            Assert.Equal(new[] { "压力", "温度" }, points.Select(p => p.C_Name));
            var (pressure, temp) = (points[0], points[1]);
            // The control id is "ControlID" plus the point's id, and the spot code is the point's
            // own id. The box id and name come from the bound box row.
            Assert.Equal(("ControlID" + temp.C_ID, temp.C_ID, box1, "箱" + boxNo), (temp.C_ControlID, temp.C_DevSpotCode, temp.C_BoxID, temp.C_BoxName));
            Assert.Equal("[{\"Name\":\"scale\",\"Value\":[\"x/10\"]},{\"Name\":\"changecolour\",\"Value\":[\"0\",\"80\"]},{\"Name\":\"alarmlight\",\"Value\":[\"90\"]}]", temp.C_CalFormula);
            Assert.Equal(("[{'Name':'noformula','Value':['']}]", "1"), (pressure.C_CalFormula, pressure.C_Public));
            // A single binding row links the device to box1, carrying the box name and the
            // creator's user name.
            var binding = (await service.GetdevDevBoxConditionAsync(new DevBoxSearchModel { C_DevStoreCode = dev })).Single();
            Assert.Equal((box1, "箱" + boxNo, "张工"), (binding.C_BoxCode, binding.C_BoxName, binding.C_Creator));

            // Passing the stored formula back with only FMinValue set drops the changecolour and
            // alarmlight entries. A minchangecolour entry with a null upper value replaces them,
            // and the box binding moves to box2.
            await service.UpdateAsync(temp.C_ID, new TdevWebScadaDevSpotUpdateModel
            {
                C_Name = "温度", C_GroupName = "g", C_BoxSpot = "温度", C_BoxNo = boxNo, C_StoreCode = "s", C_Status = "1", C_Public = "1", I_Sort = 2,
                IsCalFormula = true, C_CalFormula = temp.C_CalFormula, FMinValue = "5", boxCodeList = new List<string> { box2 },
            });
            Assert.Equal("[{\"Name\":\"scale\",\"Value\":[\"x/10\"]},{\"Name\":\"minchangecolour\",\"Value\":[\"5\",null]}]", (await service.GetByIdAsync(temp.C_ID)).C_CalFormula);
            Assert.Equal(box2, (await service.GetdevDevBoxConditionAsync(new DevBoxSearchModel { C_DevStoreCode = dev })).Single().C_BoxCode);

            // The new order follows the array order, so temperature now comes before pressure.
            await service.UpdateSortAsync(new[] { temp.C_ID, pressure.C_ID });
            Assert.Equal(new[] { "温度", "压力" }, (await service.GetConditionAsync(search)).Select(p => p.C_Name));
            // The duplicate check matches on box point, group and box number, but returns false
            // when C_ID names that same point, so a point is not its own duplicate.
            Assert.True(await service.devBoxIsExist(new TdevWebScadaDevSpotIsExist { C_BoxSpot = "温度", C_GroupName = "g", C_BoxNo = boxNo }));
            Assert.False(await service.devBoxIsExist(new TdevWebScadaDevSpotIsExist { C_BoxSpot = "温度", C_GroupName = "g", C_BoxNo = boxNo, C_ID = temp.C_ID }));
            Assert.Equal(2, (await service.GetAllAsync()).Count(p => p.C_BoxNo == boxNo));

            // DeleteAsync is soft and sets the status to the char '0'. DeleteDataAsync below
            // removes the row, so GetByIdAsync then returns null.
            await service.DeleteAsync(temp.C_ID);
            Assert.Equal('0', (await service.GetByIdAsync(temp.C_ID)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), p => p.C_ID == temp.C_ID);
            await service.DeleteDataAsync(pressure.C_ID);
            Assert.Null(await service.GetByIdAsync(pressure.C_ID));
            // Once the row is gone, soft delete, hard delete and update all throw the not-found
            // text.
            foreach (var refused in new Func<Task>[]
            {
                () => service.DeleteAsync(pressure.C_ID), () => service.DeleteDataAsync(pressure.C_ID), () => service.UpdateAsync(pressure.C_ID, new TdevWebScadaDevSpotUpdateModel()),
            })
                Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(refused)).Message);
        }

        [Fact]
        public async Task TrendInputsLiveValuesAndHistory()
        {
            using var session = _host.SignIn();
            var service = session.Get<ITdevWebScadaDevSpotService>();
            var dev = Guid.NewGuid().ToString();
            var boxNo = Guid.NewGuid().ToString("N");
            var temperature = Point(dev, boxNo, "温度", 1);
            (temperature.IsCalFormula, temperature.C_CalFormula, temperature.MaxValue, temperature.AlarmValue) = (true, "[{'Name':'scale','Value':['x/10']}]", "80", "90");
            await service.CreateAsync(temperature);
            await service.CreateAsync(Point(dev, boxNo, "压力", 2));
            await service.CreateAsync(Point(dev, boxNo, "流量", 3));

            var repository = session.Get<ITdevWebScadaDevSpotRepository>();
            // Marks temperature and pressure as history-trend points through the repository and
            // leaves flow unmarked.
            foreach (var trend in await repository.GetByConditionAsync(p => p.C_DevCode == dev && p.C_Name != "流量"))
            {
                trend.C_IsHisTrend = "1";
                repository.Update(trend);
            }
            // A second temperature point in another group, so readings and values are told apart
            // by group plus name.
            var second = Point(dev, boxNo, "温度", 4);
            (second.C_GroupName, second.IsCalFormula, second.C_CalFormula) = ("二级", true, "[{'Name':'scale','Value':['x/10']}]");
            await service.CreateAsync(second);
            // Inserted through the repository, bypassing the service create, which would otherwise
            // store a noformula entry.
            repository.Create(new TDEV_WebScadaDevSpot // no formula, first of the device's points by key
            {
                C_ID = "00000000-" + Guid.NewGuid().ToString("N"), C_Name = "转速", C_DevCode = dev, C_ControlID = "c", C_DevSpotCode = "d", C_GroupName = "g",
                C_BoxNo = boxNo, C_StoreCode = "s", C_CreateBy = Guid.NewGuid(), D_CreateOn = DateTime.Now,
            });
            await repository.SaveAsync();
            // The rendered HTML is checked as plain text for element ids and inline styles. Only
            // one RichTextBox is emitted for this device.
            var html = await service.GetWebScadaByAsync(dev);
            Assert.Contains("id='RichTextBox1'", html);
            Assert.DoesNotContain("RichTextBox2", html);
            Assert.Contains("id='Lable1' style='width:700px;height: 63px;z-index:126;position:absolute;top: 930px", html);   // beside its box at 920px

            // The base address comes from configuration. Readings are posted to
            // boxes/{boxNo}/points, and a non-success status fails the test.
            var gateway = new Uri(_host.Services.GetRequiredService<IConfiguration>()["Fanyi:BaseAddress"]);
            using var http = new HttpClient();
            // Raw readings: 950 and 1820 go to the two scaled temperature points, while 35 and
            // 1234 go to points that have no scale.
            var body = JsonConvert.SerializeObject(new[] { new { name = "温度", group = "g", value = 950, device = dev }, new { name = "压力", group = "g", value = 35, device = dev },
                new { name = "温度", group = "二级", value = 1820, device = dev }, new { name = "转速", group = "g", value = 1234, device = dev } });
            (await http.PostAsync(new Uri(gateway, "boxes/" + boxNo + "/points"), new StringContent(body, Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();

            // Keyed by group name plus point name, because two points share the name temperature.
            var values = JArray.Parse(await service.GetWebScadaDevSpotValue(dev)).ToDictionary(v => (string)v["groupName"] + (string)v["name"]);
            // 950 scaled by x/10 is 95, which is above both max 80 and alarm 90, so both flags are
            // true.
            Assert.Equal((95d, true, true), ((double)values["g温度"]["value"], (bool)values["g温度"]["changecolour"], (bool)values["g温度"]["alarmlight"]));
            // The second temperature is scaled too, 1820 to 182. Pressure and the formula-less
            // rotation point pass through unchanged as 35 and 1234.
            Assert.Equal((182d, 35d, 1234d), ((double)values["二级温度"]["value"], (double)values["g压力"]["value"], (double)values["g转速"]["value"]));
            // Flow got no reading, so its entry is present with a JSON null value.
            Assert.Equal(JTokenType.Null, values["g流量"]["value"].Type);
            // A device with no points yields an empty string rather than an empty JSON array.
            Assert.Equal(string.Empty, await service.GetWebScadaDevSpotValue(Guid.NewGuid().ToString()));

            var history = JArray.Parse(await service.GetWebScadaDevSpotHisData(dev));
            // History has one entry per point that received a reading in the post above. Flow,
            // which got none, is absent. Names are compared in ordinal order.
            Assert.Equal(new[] { "压力", "温度", "温度", "转速" }, history.Select(h => (string)h["name"]).OrderBy(n => n, StringComparer.Ordinal));
        }
    }
}
