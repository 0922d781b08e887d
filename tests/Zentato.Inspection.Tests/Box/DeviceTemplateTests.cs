/*
 * Exercises the device-template services through the shared inspection host: templates with their
 * category tree and QR images, and each template's ops contents, archives and parts. Each test
 * signs in a session and takes a service from it. It creates rows under a fresh Guid-based code,
 * so rows left by other tests never match its filters. Most tests then walk one path: create,
 * search while reading TotalCount, update, soft delete to status "0", and provoke the not-found
 * errors. The QR checks look for image files in the wwwroot folder under the working directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service;

namespace Zentato.Inspection.Tests.Box
{
    /// <summary>
    /// Tests in this xUnit collection share one InspectionHost fixture, which xUnit passes to the
    /// constructor, and they run one after another.
    /// </summary>
    [Collection(InspectionCollection.Name)]
    public class DeviceTemplateTests
    {
        private readonly InspectionHost _host;

        public DeviceTemplateTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// A Guid in "N" format is 32 hex digits with no hyphens, used as a category or template
        /// code that only this run knows.
        /// </summary>
        private static string Unique() => Guid.NewGuid().ToString("N");

        [Fact]
        public async Task ManageDeviceTemplates()
        {
            // The service writes this signed-in Guid into C_CreateBy and C_LastUpdatedBy, and the
            // asserts below compare against it.
            var user = Guid.NewGuid();
            using var session = _host.SignIn(user);
            var service = session.Get<ITdevDeviceTemplateService>();
            var category = Unique();
            // Only the first template is given a QR code; the service fills one in for the second,
            // which is checked on disk below.
            await service.CreateOneAsync(new TdevDeviceTemplateViewModel { C_Name = "水泵", C_Category = category, C_QRCode = "given.png" });
            await service.CreateOneAsync(new TdevDeviceTemplateViewModel { C_Name = "风机", C_Category = category });

            var search = new TdevDeviceTemplateSearchModel { C_Category = category };
            var list = (await service.GetConditionAsync(search)).ToList();
            // GetConditionAsync writes the match count into search.TotalCount. The second-created
            // template, the fan, comes back first, so list[0] is the fan and list[1] the pump.
            Assert.Equal((2, "风机,水泵"), (search.TotalCount, string.Join(",", list.Select(t => t.C_Name))));
            var fan = list[0];
            Assert.Equal((user, "1", "given.png"), (fan.C_CreateBy, fan.C_Status, list[1].C_QRCode));
            // The fan had no QR code on create, so this proves the service stored a path and wrote
            // a file under wwwroot.
            Assert.True(File.Exists(Path.Combine("wwwroot", fan.C_QRCode)));

            // UpdateAsync takes the id as a string while GetByIdAsync below takes a Guid. The
            // update model carries every field again, including the current QR code and status
            // "1".
            await service.UpdateAsync(fan.C_ID, new TdevDeviceTemplateUpdateModel { C_Name = "风机", C_Category = category, C_QRCode = fan.C_QRCode, I_ValiDays = 30, C_Status = "1" });
            var edited = await service.GetByIdAsync(Guid.Parse(fan.C_ID));
            Assert.Equal((30, user), (edited.I_ValiDays, edited.C_LastUpdatedBy));
            Assert.Contains(await service.GetAllAsync(), t => t.C_ID == fan.C_ID);

            // Both delete overloads are covered, Guid for the fan and string for the pump.
            // Deleting is soft: the row stays readable by id with status "0", but it leaves
            // GetAllAsync and a status-"1" search.
            await service.DeleteAsync(Guid.Parse(fan.C_ID));
            await service.DeleteAsync(list[1].C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(Guid.Parse(fan.C_ID))).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), t => t.C_Category == category);
            Assert.Empty(await service.GetConditionAsync(new TdevDeviceTemplateSearchModel { C_Category = category, C_Status = "1" }));

            // The two overloads report a missing row with different messages: "数据库中没有此数据" for the
            // Guid one and "没有此数据" for the string one. UpdateAsync with an unknown string id gives
            // the latter even when the model is empty.
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Unique()))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Unique(), new TdevDeviceTemplateUpdateModel()))).Message);
        }

        [Fact]
        public async Task DeviceTemplateTreeAndQRCode()
        {
            // SignIn without an argument, because this test asserts nothing about who created the
            // rows.
            using var session = _host.SignIn();
            var service = session.Get<ITdevDeviceTemplateService>();
            var codes = session.Get<ITbdmCodeDetailRepository>();
            var pumps = Unique();
            var fans = Unique();
            var empty = Unique();
            // Three categories under main code DEV_CATEGORY: pumps with I_Sort 2, fans with 1, and
            // a third with 0 that gets no template. Create only stages each row; SaveAsync writes
            // them.
            foreach (var (code, name, sort) in new[] { (pumps, "泵类", 2), (fans, "风机类", 1), (empty, "空类", 0) })
                codes.Create(new TBDM_CodeDetail { C_MainCode = "DEV_CATEGORY", C_Code = code, C_Name = name, I_Sort = sort, C_Status = "1", D_CreateOn = DateTime.Now });
            await codes.SaveAsync();
            await service.CreateOneAsync(new TdevDeviceTemplateViewModel { C_Name = "水泵", C_Category = pumps });
            await service.CreateOneAsync(new TdevDeviceTemplateViewModel { C_Name = "风机", C_Category = fans });
            // This third template is soft-deleted at once, so the tree can be checked for leaving
            // it out; its QR path is used again below.
            await service.CreateOneAsync(new TdevDeviceTemplateViewModel { C_Name = "旧风机", C_Category = fans });
            var old = (await service.GetConditionAsync(new TdevDeviceTemplateSearchModel { C_Name = "旧风机", C_Category = fans })).Single();
            await service.DeleteAsync(old.C_ID);

            // The tree also holds every other category in the database, so only the three made
            // here are kept.
            var tree = (await service.GetDeviceTemplateTreeAsync()).Where(n => n.C_ID == pumps || n.C_ID == fans || n.C_ID == empty).ToList();
            // Expected shape: fans (I_Sort 1) come before pumps (I_Sort 2), and the deleted old
            // fan is missing from the fans' children. The empty category is absent although its
            // I_Sort 0 is lowest, so a category without templates does not become a node.
            Assert.Equal("风机类:风机|泵类:水泵", string.Join("|", tree.Select(n => n.C_Name + ":" + string.Join(",", n.Children.Select(c => c.C_Name)))));

            // Removing the image file makes the next call write it again, even though this
            // template is soft-deleted.
            File.Delete(Path.Combine("wwwroot", old.C_QRCode));
            var path = await service.GetDevTemplateQRCodeAsync(old.C_ID);
            // The crossed tuples check that the returned path equals both the stored C_QRCode and
            // the path the template already had, so regenerating keeps the same relative path.
            Assert.Equal((path, old.C_QRCode), ((await service.GetByIdAsync(Guid.Parse(old.C_ID))).C_QRCode, path));
            Assert.True(File.Exists(Path.Combine("wwwroot", path)));
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.GetDevTemplateQRCodeAsync(Guid.NewGuid().ToString()))).Message);
        }

        [Fact]
        public async Task ManageTemplateOpsContents()
        {
            var user = Guid.NewGuid();
            using var session = _host.SignIn(user);
            var service = session.Get<ITdevDeviceTempOpsContentService>();
            var template = Unique();
            // The first content has I_Sort 2 and the second I_Sort 1, so a search ordered by
            // I_Sort lists the second first.
            await service.CreateOneAsync(new TdevDeviceTempOpsContentViewModel { C_Name = "换油", C_DevTempCode = template, C_Type = "1", I_Sort = 2 });
            await service.CreateOneAsync(new TdevDeviceTempOpsContentViewModel { C_Name = "清洁", C_DevTempCode = template, C_Type = "2", I_Sort = 1 });

            var search = new TdevDeviceTempOpsContentSearchModel { C_DevTempCode = template };
            var list = (await service.GetConditionAsync(search)).ToList();
            // Lower I_Sort comes first: "清洁" (sort 1), then "换油" (sort 2). The C_Type filter then
            // narrows the same template to its single type-"1" row.
            Assert.Equal((2, "清洁,换油"), (search.TotalCount, string.Join(",", list.Select(c => c.C_Name))));
            Assert.Equal("换油", (await service.GetConditionAsync(new TdevDeviceTempOpsContentSearchModel { C_DevTempCode = template, C_Type = "1" })).Single().C_Name);
            var clean = list[0];
            Assert.Equal((user, "1"), (clean.C_CreateBy, clean.C_Status));

            await service.UpdateAsync(clean.C_ID, new TdevDeviceTempOpsContentUpdateModel { C_Name = "清洁", C_Type = "2", I_Cycle = 7, I_Sort = 1, C_Status = "1" });
            Assert.Equal(7, (await service.GetByIdAsync(Guid.Parse(clean.C_ID))).I_Cycle);
            Assert.Contains(await service.GetAllAsync(), c => c.C_ID == clean.C_ID);

            await service.DeleteAsync(Guid.Parse(clean.C_ID));
            await service.DeleteAsync(list[1].C_ID);
            Assert.DoesNotContain(await service.GetAllAsync(), c => c.C_DevTempCode == template);
            // Unlike the archive search below, a search with C_Status "0" still finds both
            // soft-deleted contents, so an explicit status reaches deleted rows.
            Assert.Equal(2, (await service.GetConditionAsync(new TdevDeviceTempOpsContentSearchModel { C_DevTempCode = template, C_Status = "0" })).Count());
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Unique(), new TdevDeviceTempOpsContentUpdateModel()))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
        }

        [Fact]
        public async Task ManageTemplateArchives()
        {
            var user = Guid.NewGuid();
            using var session = _host.SignIn(user);
            var service = session.Get<ITdevDeviceTempArchivesService>();
            var template = Unique();
            // Archive C_Type and C_Status are chars here, while the update model's C_Status is a
            // string.
            await service.CreateOneAsync(new TdevDeviceTempArchivesViewModel { C_Name = "说明书", C_DevTempCode = template, C_Type = '1', C_Url = "a.pdf" });
            await service.CreateOneAsync(new TdevDeviceTempArchivesViewModel { C_Name = "图纸", C_DevTempCode = template, C_Type = '2', C_Url = "b.dwg" });

            // PageSize 1 with PageIndex 2 asks for the second row only. TotalCount still counts
            // both matches, and that row is the first-created "说明书".
            var search = new TdevDeviceTempArchivesSearchModel { C_DevTempCode = template, PageSize = 1, PageIndex = 2 };
            var second = (await service.GetConditionAsync(search)).Single();
            Assert.Equal((2, "说明书", user, '1'), (search.TotalCount, second.C_Name, second.C_CreateBy, second.C_Status));

            await service.UpdateAsync(second.C_ID, new TdevDeviceTempArchivesUpdateModel { C_Name = "说明书", C_Type = '1', C_Url = "c.pdf", C_Status = "1" });
            Assert.Equal(("c.pdf", user), ((await service.GetByIdAsync(Guid.Parse(second.C_ID))).C_Url, (await service.GetByIdAsync(Guid.Parse(second.C_ID))).C_LastUpdatedBy));
            Assert.Contains(await service.GetAllAsync(), a => a.C_ID == second.C_ID);

            await service.DeleteAsync(Guid.Parse(second.C_ID));
            Assert.Equal('0', (await service.GetByIdAsync(Guid.Parse(second.C_ID))).C_Status);
            // The name filter matches part of a name: "图" finds "图纸".
            var drawing = (await service.GetConditionAsync(new TdevDeviceTempArchivesSearchModel { C_DevTempCode = template, C_Name = "图" })).Single();
            await service.DeleteAsync(drawing.C_ID);
            Assert.DoesNotContain(await service.GetAllAsync(), a => a.C_DevTempCode == template);
            // With no status given, the archive search returns nothing once both rows are
            // soft-deleted.
            Assert.Empty(await service.GetConditionAsync(new TdevDeviceTempArchivesSearchModel { C_DevTempCode = template }));
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Unique(), new TdevDeviceTempArchivesUpdateModel()))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Unique()))).Message);
        }

        [Fact]
        public async Task ManageDeviceParts()
        {
            var user = Guid.NewGuid();
            using var session = _host.SignIn(user);
            var service = session.Get<ITdevDevicePartService>();
            var template = Unique();
            // Only the first part has C_Content. The later-created "电机" comes back first, so the
            // bearing is list[1].
            await service.CreateOneAsync(new TdevDevicePartViewModel { C_Name = "轴承", C_DevTempCode = template, C_Content = "6204" });
            await service.CreateOneAsync(new TdevDevicePartViewModel { C_Name = "电机", C_DevTempCode = template });

            var search = new TdevDevicePartSearchModel { C_DevTempCode = template };
            var list = (await service.GetConditionAsync(search)).ToList();
            Assert.Equal((2, "电机,轴承"), (search.TotalCount, string.Join(",", list.Select(p => p.C_Name))));
            var bearing = list[1];
            Assert.Equal((user, "1", "6204"), (bearing.C_CreateBy, bearing.C_Status, bearing.C_Content));

            await service.UpdateAsync(bearing.C_ID, new TdevDevicePartUpdateModel { C_Name = "轴承", C_DevTempCode = template, C_Content = "6205", C_Status = "1" });
            Assert.Equal("6205", (await service.GetByIdAsync(Guid.Parse(bearing.C_ID))).C_Content);
            Assert.Contains(await service.GetAllAsync(), p => p.C_ID == bearing.C_ID);

            await service.DeleteAsync(Guid.Parse(bearing.C_ID));
            await service.DeleteAsync(list[0].C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(Guid.Parse(bearing.C_ID))).C_Status);
            Assert.DoesNotContain(await service.GetAllAsync(), p => p.C_DevTempCode == template);
            // The same search object is reused, and each GetConditionAsync call overwrites its
            // TotalCount.
            Assert.Empty(await service.GetConditionAsync(search));
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.UpdateAsync(Unique(), new TdevDevicePartUpdateModel()))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => service.DeleteAsync(Guid.NewGuid()))).Message);
        }
    }
}
