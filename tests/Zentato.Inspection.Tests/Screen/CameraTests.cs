/*
 * Tests the camera service and the camera template service. Creating either produces a
 * "qrcode/{id}.png" path, and for cameras an image file under wwwroot. ForbiddenAsync sets
 * C_Status to "0", while DeleteAsync removes the row so that GetByIdAsync returns null. Cameras
 * can migrate between stores and be bound to device store codes, where a list call replaces the
 * device's whole binding set. A serial can be resolved to the device stores of the cameras that
 * carry it. Unknown ids are refused with messages that differ between update, migration and the
 * other calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.ViewModel.VMC;
using Zentato.Inspection.Service.VMC.Interface;

namespace Zentato.Inspection.Tests.Screen
{
    [Collection(InspectionCollection.Name)]
    public class CameraTests
    {
        private readonly InspectionHost _host;

        public CameraTests(InspectionHost host)
        {
            _host = host;
        }

        /// <summary>
        /// A unique generated name lets a search by name return exactly this camera; store and
        /// serial stay null unless a test passes them.
        /// </summary>
        private static async Task<VmcCameraViewModel> Camera(IVmcCameraService service, string store = null, string serial = null)
        {
            var name = "摄像头" + Guid.NewGuid().ToString("N");
            await service.CreateOneAsync(new VmcCameraViewModel { C_Name = name, C_StoreCode = store, C_Serial = serial });
            return (await service.GetConditionAsync(new VmcCameraSearch { C_Name = name })).Single();
        }

        [Fact]
        public async Task ManageCameras()
        {
            var user = Guid.NewGuid();
            using var s = _host.SignIn(user);
            var service = s.Get<IVmcCameraService>();
            var serial = Guid.NewGuid().ToString("N");

            var camera = await Camera(service, serial: serial);
            // A new camera starts with run status "2" and status "1", and its creator is the
            // signed-in user id as a string.
            Assert.Equal(("qrcode/" + camera.C_ID + ".png", user.ToString(), "2", "1"), (camera.C_QRCode, camera.C_CreateBy, camera.C_RunStatus, camera.C_Status));
            // The path is relative to the working directory, so the QR image is expected under
            // wwwroot there.
            Assert.True(File.Exists(Path.Combine("wwwroot", camera.C_QRCode)));
            // GetCameraEntity looks the camera up by C_Serial, which is why the helper was given a
            // unique serial.
            Assert.Equal(camera.C_ID, (await service.GetCameraEntity(serial)).C_ID);

            camera.C_VideoURL = "rtsp://localhost/1";
            // This service takes the model first and the id second.
            await service.UpdateAsync(camera, camera.C_ID);
            Assert.Equal("rtsp://localhost/1", (await service.GetByIdAsync(camera.C_ID)).C_VideoURL);

            // Disabling keeps the row, as the status read shows; DeleteAsync then removes it
            // outright.
            await service.ForbiddenAsync(camera.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(camera.C_ID)).C_Status);
            await service.DeleteAsync(camera.C_ID);
            Assert.Null(await service.GetByIdAsync(camera.C_ID));
        }

        [Fact]
        public async Task MigrateACamera()
        {
            using var s = _host.SignIn();
            var service = s.Get<IVmcCameraService>();
            string from = Guid.NewGuid().ToString(), to = Guid.NewGuid().ToString();
            var camera = await Camera(service, from);

            // The migration updates the camera's own C_StoreCode as well as storing the migration
            // entry.
            await service.CreateCameraMigrate(new TVMC_CameraMigrate { C_Name = "迁移", C_CameraCode = camera.C_ID, C_LastStoreCode = from, C_CurrentStoreCode = to });
            Assert.Equal(to, (await service.GetByIdAsync(camera.C_ID)).C_StoreCode);
            var migration = (await service.GetCameraMigrateConditionAsync(new VmcCameraMigrateSearch { C_CameraCode = camera.C_ID })).Single();
            Assert.Equal((from, to), (migration.C_LastStoreCode, migration.C_CurrentStoreCode));
        }

        [Fact]
        public async Task BindCamerasToADevice()
        {
            using var s = _host.SignIn();
            var service = s.Get<IVmcCameraService>();
            var dev = Guid.NewGuid().ToString();
            var search = new VmcDevSearch { C_DevStoreCode = dev };
            var first = await Camera(service);
            var second = await Camera(service);

            // A single binding for the first camera is followed by a list holding both cameras,
            // yet only two bindings result, so the list call replaces the device's existing
            // bindings; binding an empty list below clears them.
            await service.CreateDevCamera(new TVMC_DevCamera { C_DevStoreCode = dev, C_CameraCode = first.C_ID, C_Status = "1" });
            await service.CreateDevCameraList(new VmcDevCamera
            {
                C_DevStoreCode = dev,
                CameraList = new List<VmcCameraList> { new VmcCameraList { C_CameraId = first.C_ID }, new VmcCameraList { C_CameraId = second.C_ID, F_ShootingTime = 30 } },
            });
            // Sorting by F_ShootingTime puts the first camera, given no shooting time, ahead of
            // the second with 30.
            var bound = (await service.GetDevCameraConditionAsync(search)).OrderBy(b => b.F_ShootingTime).ToList();
            Assert.Equal(new[] { first.C_Name, second.C_Name }, bound.Select(b => b.C_CameraName));
            // The second binding gets status "1" without it being set in the list entry, and the
            // default session records "tester" as creator.
            Assert.Equal(("1", "tester"), (bound[1].C_Status, bound[1].C_Creator));

            // Bindings are deleted by their own C_ID, leaving the second camera's binding in
            // place.
            await service.DeleteDevCameraAsync(bound[0].C_ID);
            Assert.Equal(second.C_ID, (await service.GetDevCameraConditionAsync(search)).Single().C_CameraCode);
            await service.CreateDevCameraList(new VmcDevCamera { C_DevStoreCode = dev, CameraList = new List<VmcCameraList>() });
            Assert.Empty(await service.GetDevCameraConditionAsync(search));
        }

        [Fact]
        public async Task DeviceStoresOfTheCamerasOfAnAIBox()
        {
            using var s = _host.SignIn();
            var service = s.Get<IVmcCameraService>();
            // The box string serves as the serial of two cameras, each bound to its own device.
            var box = Guid.NewGuid().ToString("N");
            var devices = new[] { Guid.NewGuid().ToString(), Guid.NewGuid().ToString() };
            foreach (var dev in devices)
            {
                var camera = await Camera(service, serial: box);
                await service.CreateDevCamera(new TVMC_DevCamera { C_DevStoreCode = dev, C_CameraCode = camera.C_ID });
            }
            // A third camera with no serial, bound to another device, must not appear in the
            // result.
            await service.CreateDevCamera(new TVMC_DevCamera { C_DevStoreCode = Guid.NewGuid().ToString(), C_CameraCode = (await Camera(service)).C_ID });

            // GetCameraByTDH returns the device store codes of cameras whose serial equals the
            // given value; their order is not relied on.
            Assert.Equal(devices.OrderBy(d => d), (await service.GetCameraByTDH(box)).OrderBy(d => d));
        }

        [Fact]
        public async Task ManageCameraTemplates()
        {
            using var s = _host.SignIn();
            var service = s.Get<IVmcCameraTemplateService>();
            var name = "模板" + Guid.NewGuid().ToString("N");

            await service.CreateOneAsync(new VmcCameraTemplateViewModel { C_Name = name, C_Manufacturer = "海康" });
            var template = (await service.GetConditionAsync(new VmcCameraTemplateSearch { C_Name = name })).Single();
            // Templates also get a QR path and start with status "1".
            Assert.Equal(("qrcode/" + template.C_ID + ".png", "1"), (template.C_QRCode, template.C_Status));
            template.C_Parameter = "1080P";
            await service.UpdateAsync(template, template.C_ID);
            Assert.Equal("1080P", (await service.GetByIdAsync(template.C_ID)).C_Parameter);

            await service.ForbiddenAsync(template.C_ID);
            Assert.Equal("0", (await service.GetByIdAsync(template.C_ID)).C_Status);
            await service.DeleteAsync(template.C_ID);
            Assert.Null(await service.GetByIdAsync(template.C_ID));
        }

        [Fact]
        public async Task UnknownCamerasAndTemplatesAreRefused()
        {
            using var s = _host.SignIn();
            var cameras = s.Get<IVmcCameraService>();
            var templates = s.Get<IVmcCameraTemplateService>();
            var camera = Guid.NewGuid().ToString();

            // Migrating an unknown camera throws its own message and, per the next check, writes
            // no migration entry.
            var error = await Assert.ThrowsAsync<Exception>(() => cameras.CreateCameraMigrate(new TVMC_CameraMigrate { C_CameraCode = camera, C_CurrentStoreCode = "x" }));
            Assert.Equal("没有找到该摄像头数据", error.Message);
            Assert.Empty(await cameras.GetCameraMigrateConditionAsync(new VmcCameraMigrateSearch { C_CameraCode = camera }));
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => cameras.DeleteAsync(camera))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => cameras.ForbiddenAsync(camera))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => cameras.DeleteDevCameraAsync(camera))).Message);
            // Update failures use a shorter message than delete and disable failures, for cameras
            // and templates alike.
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => cameras.UpdateAsync(new VmcCameraViewModel(), camera))).Message);
            Assert.Equal("数据库中没有此数据", (await Assert.ThrowsAsync<Exception>(() => templates.DeleteAsync(camera))).Message);
            Assert.Equal("没有此数据", (await Assert.ThrowsAsync<Exception>(() => templates.UpdateAsync(new VmcCameraTemplateViewModel(), camera))).Message);
        }
    }
}
