/*
 * Runs one SCADA page through create, partial-name search, content update, soft delete and a
 * not-found delete, all in a single session signed in as a fresh user.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Maintenance
{
    [Collection(InspectionCollection.Name)]
    public class WebScadaTests
    {
        private readonly InspectionHost _host;

        public WebScadaTests(InspectionHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ManageWebScadaPages()
        {
            var user = Guid.NewGuid();
            using var session = _host.SignIn(user);
            var service = session.Get<ITdevWebScadaService>();
            var dev = Guid.NewGuid().ToString();

            await service.CreateOneAsync(new TdevWebScadaViewModel { C_Name = "主画面", C_DevCode = dev, C_Content = "<svg/>" });
            var search = new TdevWebScadaSearchModel { C_DevCode = dev, C_Name = "主" };
            var page = (await service.GetConditionAsync(search)).Single();
            // The search matches on part of the name. The new page records the user Guid as
            // creator and the char '1' as status.
            Assert.Equal((1, user, '1'), (search.TotalCount, page.C_CreateBy, page.C_Status));

            await service.UpdateAsync(page.C_ID, new TdevWebScadaUpdateModel { C_Name = "主画面", C_DevCode = dev, C_Content = "<svg id='2'/>" });
            Assert.Equal("<svg id='2'/>", (await service.GetByIdAsync(page.C_ID)).C_Content);
            Assert.Contains(await service.GetAllAsync(), p => p.C_ID == page.C_ID);

            // Soft delete leaves the row readable with status '0' but hides it from GetAllAsync
            // and the condition search.
            await service.DeleteAsync(page.C_ID);
            Assert.Equal('0', (await service.GetByIdAsync(page.C_ID)).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), p => p.C_ID == page.C_ID);
            Assert.Empty(await service.GetConditionAsync(search));
            // Appending a character gives an id that matches no row, so delete throws the
            // not-found text.
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(page.C_ID + "x"))).Message);
        }
    }
}
