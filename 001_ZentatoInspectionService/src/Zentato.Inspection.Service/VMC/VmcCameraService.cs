/*
 * Manages cameras, their store-migration records and their links to device stores, using three
 * repositories that each save separately. Camera creation assigns a GUID key, renders a QR code
 * from that key and fills default run and enabled status. CreateCameraMigrate and UpdateAsync
 * stamp the last updater from ApiUserId, or from a fixed ID string when _claims.Linsence is set.
 * Migration first stores a TVMC_CameraMigrate row and then moves the camera to the migration's
 * current store. Device-camera links are added one at a time or replaced as a set per device
 * store, and serial lookups lead from an AI box to its cameras and their store codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentato.Inspection.Service.Interface;
using AutoMapper;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.ViewModel.VMC;
using Zentato.Inspection.Model.SearchModel.VMC;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository.VMC.Interface;
using Zentato.Inspection.Service.VMC.Interface;
using Zentato.Core.Common;

namespace Zentato.Inspection.Service.VMC
{
    public class VmcCameraService: IVmcCameraService
    {
        private readonly IVmcCameraRepository _repository;
        private readonly IVmcCameraMigrateRepository _vmcCameraMigrateRepository;
        private readonly IVMCDevCameraRepository _vmcDevCameraRepository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;

        public VmcCameraService(IClaimsAccessor claims,InspectionDbContext sqlDBContext,IVmcCameraRepository repository, IMapper mapper, IVmcCameraMigrateRepository vmcCameraMigrateRepository, IVMCDevCameraRepository vmcDevCameraRepository)
        {
            this._repository = repository;
            this._vmcCameraMigrateRepository = vmcCameraMigrateRepository;
            this._mapper = mapper;
            _claims = claims;
            _sqlDBContext= sqlDBContext;
            _vmcDevCameraRepository= vmcDevCameraRepository;
        }

        #region Camera

        /// <summary>
        /// 根据条件获取摄像头列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<IEnumerable<VmcCameraViewModel>> GetConditionAsync(VmcCameraSearch searchModel)
        {
            // Filtering, paging and mapping are left to the repository; the list is returned
            // unchanged.
            var list = await _repository.GetConditionAsync(searchModel);
            return list;
        }

        /// <summary>
        /// 新建摄像头迁移二阶段-迁移业务信息
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task CreateCameraMigrate(TVMC_CameraMigrate content)
        {
            // The migration's C_CameraCode is used as the camera key; an unknown camera throws
            // before anything is written.
            var models = await _repository.GetByIdAsync(content.C_CameraCode);
            if (models == null)
            {
                throw new System.Exception("没有找到该摄像头数据");
            }

            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.D_CreateOn = DateTime.Now;

            _vmcCameraMigrateRepository.Create(content);
            var result = await _vmcCameraMigrateRepository.SaveAsync();
            // The camera is changed only after the migration row has saved. Its store code becomes
            // the migration's C_CurrentStoreCode. The two saves are separate calls on different
            // repositories.
            if (result)
            {
                models.C_StoreCode = content.C_CurrentStoreCode;
                // When _claims.Linsence is set, the last updater is a fixed ID literal instead of
                // the caller's ApiUserId.
                models.C_LastUpdatedBy = _claims.Linsence==null? _claims.ApiUserId.ToString(): "6e864cbc-5252-11ec-8681-fa163e02b3e4";
                models.D_LastUpdatedOn = DateTime.Now;
                _repository.Update(models);
                var result1 = await _repository.SaveAsync();
                if (!result1)
                {
                    throw new System.Exception("数据迁移失败");
                }
            }
            // Reached only when the migration save returned false, so the camera was never
            // updated.
            if (!result)
            {
                throw new System.Exception("创建失败");
            }
        }

        /// <summary>
        /// 摄像头迁移二期-摄像头核对列表查询接口
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<IEnumerable<VmcCameraMigrateViewModel>> GetCameraMigrateConditionAsync(VmcCameraMigrateSearch searchModel)
        {
            var list = await _vmcCameraMigrateRepository.GetConditionAsync(searchModel);
            return list;
        }
        #endregion

        #region DevCamera
        /// <summary>
        /// 新建设备摄像头关联信息
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task CreateDevCamera(TVMC_DevCamera content)
        {
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.D_CreateOn = DateTime.Now;
            // Unlike the camera methods, link rows also store the caller's display name in
            // C_Creator.
            content.C_Creator= _claims.ApiUserName.ToString();

            _vmcDevCameraRepository.Create(content);
            var result = await _vmcDevCameraRepository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("创建失败");
            }
        }
        /// <summary>
        /// 设备摄像头分配列表查询接口
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<IEnumerable<VmcDevCameraViewModel>> GetDevCameraConditionAsync(VmcDevSearch searchModel)
        {
            var list = await _vmcDevCameraRepository.GetConditionAsync(searchModel);
            return list;
        }
        /// <summary>
        /// 系统设置-AI设备管理-摄像头关联
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task CreateDevCameraList(VmcDevCamera model)
        {
            List<TVMC_DevCamera> list = new List<TVMC_DevCamera>();
            // Existing links for C_DevStoreCode are deleted first whatever the new list holds, so
            // the call replaces the store's whole set. A non-empty list with a successful delete
            // inserts every row in one batch; a non-empty list with a failed delete throws the
            // association error; a null or empty list only needs the delete to succeed.
            bool bol= await _vmcDevCameraRepository.DeleteBYDevStoreCode(model.C_DevStoreCode);
            if (model.CameraList!=null&&model.CameraList.Count>0)
            {
                if (bol)
                {
                    foreach (var item in model.CameraList)
                    {
                        TVMC_DevCamera content = new TVMC_DevCamera();
                        content.C_DevStoreCode = model.C_DevStoreCode;
                        content.C_CameraCode = item.C_CameraId;
                        content.F_ShootingTime = item.F_ShootingTime;
                        // A link with no status given is stored as enabled ("1").
                        content.C_Status = string.IsNullOrEmpty(item.C_Status) ? "1" : item.C_Status;
                        content.C_ID = Guid.NewGuid().ToString();
                        content.C_CreateBy = _claims.ApiUserId.ToString();
                        content.D_CreateOn = DateTime.Now;
                        content.C_Creator = _claims.ApiUserName.ToString();
                        list.Add(content);
                    }
                    // The batch insert's numeric result must be above zero to count as success;
                    // for example, three cameras inserting three rows pass.
                    var result = await _vmcDevCameraRepository.CreateRangeAsync(list)>0;
                    if (!result)
                    {
                        throw new System.Exception("创建失败");
                    }
                }
                else
                {
                    throw new System.Exception("关联失败");
                }
            }
            else
            {
                if (!bol)
                {
                    throw new System.Exception("删除失败");
                }
            }
        }

        #endregion
        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task CreateOneAsync(VmcCameraViewModel viewModel)
        {
            var content = _mapper.Map<TVMC_Camera>(viewModel);
            content.C_ID = Guid.NewGuid().ToString();
            // The GUID key is made before the QR code so the code is rendered from that key. The
            // helper also receives "M", _claims.Linsence and a 500 by 500 size, and C_QRCode
            // stores whatever it returns.
            var path = QRCoderHelper.RenderQrCode(content.C_ID, "M", _claims.Linsence, 500, 500);
            content.C_QRCode = path;
            content.C_CreateBy = _claims.ApiUserId.ToString();
            content.D_CreateOn = DateTime.Now;
            content.C_RunStatus = string.IsNullOrEmpty(content.C_RunStatus) ? "2" : content.C_RunStatus;//默认自传上报
            // An empty status defaults to "1", the same value ForbiddenAsync replaces with "0".
            content.C_Status = string.IsNullOrEmpty(content.C_Status) ? "1" : content.C_Status;
            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("创建失败");
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task DeleteAsync(string id)
        {
            // Hard delete: the camera row is removed, unlike ForbiddenAsync, which keeps it and
            // only changes C_Status.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new System.Exception("数据库中没有此数据");
            }
            _repository.Delete(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("删除失败");
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task DeleteDevCameraAsync(string id)
        {
            // Same hard delete, applied to a device-camera link row by its key.
            var content = await _vmcDevCameraRepository.GetByIdAsync(id);
            if (content == null)
            {
                throw new System.Exception("数据库中没有此数据");
            }
            _vmcDevCameraRepository.Delete(content);
            var result = await _vmcDevCameraRepository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("删除失败");
            }
        }
        /// <summary>
        /// 启用禁用
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task ForbiddenAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new System.Exception("数据库中没有此数据");
            }
            // This always sets C_Status to "0", and the updater is always ApiUserId, with no
            // Linsence branch.
            content.C_LastUpdatedBy = _claims.ApiUserId.ToString();
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("禁用失败");
            }
        }
        public async System.Threading.Tasks.Task<VmcCameraViewModel> GetByIdAsync(string id)
        {
            // Reuses the list query with paging off and only C_ID set, so the result is built the
            // same way as list rows. No match, or a null list, returns null.
            var searchModel = new VmcCameraSearch();
            searchModel.IsPagination = false;
            searchModel.C_ID = id;
            var list = await _repository.GetConditionAsync(searchModel);
            return list?.FirstOrDefault();
        }


        public async System.Threading.Tasks.Task UpdateAsync(VmcCameraViewModel viewModel, string Id)
        {
            var content = await _repository.GetByIdAsync(Id);
            {
                if (content == null)
                {
                    throw new System.Exception("没有此数据");
                }

                // The view model is mapped onto the loaded entity first, and the audit fields are
                // then overwritten, so the mapping cannot set them.
                _mapper.Map(viewModel, content);

                content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId.ToString() : "6e864cbc-5252-11ec-8681-fa163e02b3e4";
                content.D_LastUpdatedOn = DateTime.Now;
                _repository.Update(content);
                var result = await _repository.SaveAsync();
                if (!result)
                {
                    throw new System.Exception("更新失败");
                }
            }
        }

        /// <summary>
        /// 通过AIBOXID获取门店电子地图摄像头分布
        /// </summary>
        /// <param name="AIBoxID"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<List<string>> GetCameraByTDH(string AIBoxID)
        {
            //先根据AIBOX获取摄像头 TVMC_Camera
            var cameras = await _repository.GetByConditionAsync(x => x.C_Serial == AIBoxID);
            //再关联摄像头业务关系获取门店信息 TVMC_DevCamera
            var camerIds = cameras.Select(x => x.C_ID).ToList();
            // The box's camera IDs are matched against C_CameraCode on the link rows. One store
            // code is returned per link, so a store linked to two of the box's cameras appears
            // twice. A box with no cameras yields an empty list.
            var devCameras = await _vmcDevCameraRepository.GetByConditionAsync(x => camerIds.Contains(x.C_CameraCode));
            var result = devCameras.Select(x => x.C_DevStoreCode).ToList();
            return result;
        }

        /// <summary>
        /// 通过摄像头序列号查询摄像头信息
        /// </summary>
        /// <param name="serial"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<TVMC_Camera> GetCameraEntity(string serial)
        {
            var cameras = await _repository.GetByConditionAsync(x => x.C_Serial == serial);
            // Returns the first camera with that serial, or null when none match.
            return cameras.FirstOrDefault();
        }

        /// <summary>
        /// Not supported here; this method and IsExistAsync always throw.
        /// </summary>
        public System.Threading.Tasks.Task<int> UpdateOneAsync(VmcCameraViewModel viewModel, params string[] fields)
        {
            throw new System.NotSupportedException();
        }

        public System.Threading.Tasks.Task<bool> IsExistAsync(string id)
        {
            throw new System.NotSupportedException();
        }
    }
}
