/*
 * Manages device store records: creating them with a rendered QR code, copying them together with
 * their related rows, changing and logging their status, soft-deleting them, and updating their
 * template, run-spot and user settings. The status path is the most involved. It saves the new
 * status, and when the status is the running state and an earlier accept log exists, it builds an
 * operation-account entry. That entry combines the stored run-spot configuration JSON, live spot
 * values fetched through FanyiHelper, and solid-waste data from operation records, and then the
 * method writes a status log row. Copying and run-spot updates wrap their writes in the unit of
 * work, committing in a finally block when the last result is true and rolling back otherwise.
 * Audit fields come from the injected claims.
 */
using AutoMapper;
using Zentato.Core.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.Response;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Repository.DEV.Interface;
using Newtonsoft.Json;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// Implements ITdevDevStoreService; the members in the last region throw NotSupportedException,
    /// so callers reaching them through the interface get an exception rather than a result.
    /// </summary>
    public class TdevDevStoreService : ITdevDevStoreService
    {
        private readonly ITdevDevStoreRepository _repository;
        private readonly ITdevDevStoreLogRepository _tdevDevStoreLogRepository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        /// <summary>
        /// Used directly, bypassing the repositories, to query status logs and to insert
        /// operation-account rows in DevOperateByQRCodeAsync.
        /// </summary>
        private readonly InspectionDbContext _sqlDBContext;
        private readonly ITmtnDevOpsRecordRepository _tmtnDevOpsRecordRepository;
        private readonly ITdevMaintenanceTemplateRepository _maintenanceTemplateRepository;
        /// <summary>
        /// Shared transaction scope for CopyCreateOneAsync and UpdateDevStoreRunSpotConfigAsync;
        /// each of them calls BeginTransaction before registering entities and ends with either
        /// CommitAsync or Rollback.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ITdevDevStoreDocRepository _devStoreDocRepository;
        private readonly ITdevWebScadaDevSpotRepository _devWebScadaDevSpotRepository;
        /// <summary>
        /// Read when copying a device, so that the newest operation-account configuration of the
        /// source device is carried over to the copy.
        /// </summary>
        private readonly Idev_DevOpeAccountConfigRepository _devOpeAccountConfigRepository;

        public TdevDevStoreService(ITmtnDevOpsRecordRepository tmtnDevOpsRecordRepository, IClaimsAccessor claims, InspectionDbContext sqlDBContext, ITdevDevStoreLogRepository tdevDevStoreLogRepository, ITdevDevStoreRepository repository, IMapper mapper, ITdevMaintenanceTemplateRepository maintenanceTemplateRepository, IUnitOfWork unitOfWork, ITdevDevStoreDocRepository devStoreDocRepository, ITdevWebScadaDevSpotRepository devWebScadaDevSpotRepository, Idev_DevOpeAccountConfigRepository devOpeAccountConfigRepository)
        {
            _repository = repository;
            _tdevDevStoreLogRepository = tdevDevStoreLogRepository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
            _tmtnDevOpsRecordRepository = tmtnDevOpsRecordRepository;
            _maintenanceTemplateRepository = maintenanceTemplateRepository;
            _unitOfWork = unitOfWork;
            _devStoreDocRepository = devStoreDocRepository;
            _devWebScadaDevSpotRepository = devWebScadaDevSpotRepository;
            _devOpeAccountConfigRepository = devOpeAccountConfigRepository;
        }

        /// <summary>
        /// Thin pass-through; the lookup by QR code and store code happens entirely in the
        /// repository.
        /// </summary>
        public async Task<TdevDevStoreDetailViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode)
        {
            var content = await _repository.GetDevStoreByQRCodeAsync(qRCode, storeCode);
            return content;
        }

        public async Task<TsysUserViewModel> GetUserByDevStoreIdAndRoleNameAsync(string devStoreId, string roleName)
        {
            var content = await _repository.GetUserByDevStoreIdAndRoleNameAsync(devStoreId, roleName);
            return content;
        }

        /// <summary>
        /// Order matters: the device status is saved first in its own SaveAsync, then the optional
        /// account entry is saved, then the status log. A failure in a later step leaves the
        /// earlier saves in place.
        /// </summary>
        public async Task DevOperateByQRCodeAsync(DevOperateCreateModel mode)
        {
            // The device code from the model is used as the primary key; an unknown code throws
            // before anything is written.
            var devStore = await _repository.GetByIdAsync(mode.C_DevStoreCode);
            if (devStore == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // When the claims carry no licence value the API user id is recorded; otherwise a
            // fixed GUID is recorded as the updater. The same rule is used for the account entry
            // and the status log below.
            devStore.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId : Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
            devStore.D_LastUpdatedOn = DateTime.Now;
            devStore.C_Status = mode.C_Type;
            _repository.Update(devStore);
            bool result = await _repository.SaveAsync();
            if (!result)
                throw new Exception("操作失败");
            //设备运行状态
            if (mode.C_Type == ((int)DevStoreStatusType.Running).ToString()) //状态等于 运行中
            {
                // The newest Accept log for this device marks where the current run started.
                // Without one, no account entry is written and only the status log follows.
                var devStoreStartLog = _sqlDBContext.GetDbSet<TDEV_DevStoreLog>().AsNoTracking().Where(x => x.C_DeviceCode == mode.C_DevStoreCode && x.C_Type == ((int)DevStoreStatusType.Accept).ToString()).OrderByDescending(x => x.D_CreateOn).Take(1).FirstOrDefault();
                if (devStoreStartLog != null) //效验是否有启动记录
                {
                    // Deferred query of every log created after that start; it only runs when Any
                    // is evaluated on the next line.
                    var Logs = _sqlDBContext.GetDbSet<TDEV_DevStoreLog>().AsNoTracking().Where(x => x.C_DeviceCode == mode.C_DevStoreCode && x.D_CreateOn > devStoreStartLog.D_CreateOn).OrderByDescending(x => x.D_CreateOn);
                    // True when any Quit log exists after the start; this value is stored as
                    // RunWhetherNormal in the account content.
                    var isNoStart = Logs.Any(t => t.C_Type == ((int)DevStoreStatusType.Quit).ToString());
                    var devOpeAccounts = _sqlDBContext.GetDbSet<TDEV_DevOpeAccount>();

                    #region 运行日志
                    //获取运行点位配置
                    var runSpotConfigText = await GetConditionAsync(new TdevDevStoreSearchModel { C_ID = mode.C_DevStoreCode });
                    // Reuses the filtered listing with only C_ID set and takes the first result's
                    // C_RunSpotConfig JSON; a missing device or an empty string leaves
                    // runSpotConfig null, and every derived field then becomes null or an empty
                    // list.
                    var runSpotConfigJson = runSpotConfigText?.FirstOrDefault()?.C_RunSpotConfig;
                    var runSpotConfig = string.IsNullOrEmpty(runSpotConfigJson) ? null : JsonConvert.DeserializeObject<TdevDevStoreRunSpotConfigViewModel>(runSpotConfigJson);
                    // These three lists are built from the same filtered sequence, so index i in
                    // each refers to the same config entry (group name, spot name, box number).
                    List<string> monitorSpots = runSpotConfig?.RunSpotConfigList?.Where(x => x.BReadDevSpot).Select(y => y.DevSpotGroupName).ToList() ?? new List<string>();
                    List<string> devSpotNames = runSpotConfig?.RunSpotConfigList?.Where(x => x.BReadDevSpot).Select(y => y.DevSpotName).ToList() ?? new List<string>();
                    List<string> devSpotBoxNo = runSpotConfig?.RunSpotConfigList?.Where(x => x.BReadDevSpot).Select(y => y.DevSpotBoxNo).ToList() ?? new List<string>();
                    //获取设备点位值
                    var lstDeviceVlue = await FanyiHelper.GetDevSpotValue(devSpotBoxNo.FirstOrDefault(), devSpotNames, monitorSpots);

                    //获取最近运行启动到关闭的 操作记录
                    var records = await _tmtnDevOpsRecordRepository.GetRecordsConditionAsync(new TmtnDevOpsRecordDetailSearchModel { bSolidWaste = true, C_DevStoreCode = mode.C_DevStoreCode, IsPagination = false, Start = Convert.ToDateTime(devStoreStartLog.D_CreateOn), End = DateTime.Now });
                    // Collected wastes are later joined with commas into the four consumable and
                    // waste fields, e.g. two records give "A,B"; with none, each field is "/".
                    List<SolidWaste> soledWastes = new List<SolidWaste>();
                    if (records.Any() && records.FirstOrDefault() != null)
                    {
                        //获取实体废弃物
                        foreach (var spot in records.ToList())
                        {
                            // Only records with status "7" and a non-blank C_SolidWaste JSON
                            // contribute; each JSON string is deserialized as a single SolidWaste.
                            if (spot.C_Status == "7")
                            {
                                if (!string.IsNullOrWhiteSpace(spot.C_SolidWaste))
                                    soledWastes.Add(JsonConvert.DeserializeObject<SolidWaste>(spot.C_SolidWaste));
                            }
                        }
                    }
                    //生成日志数据
                    var content = new TdevDevOpeContentViewModel()
                    {
                        Date = DateTime.Now,
                        DrainOutletNumber = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "DrainOutletNumber").FirstOrDefault()?.Value,
                        DevStoreName = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "DevStoreName").FirstOrDefault()?.Value,
                        DevStoreType = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "DevStoreType").FirstOrDefault()?.Value,
                        SpecificationsParameterName = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "SpecificationsParameterName").FirstOrDefault()?.Value,
                        SpecificationsDesignValue = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "SpecificationsDesignValue").FirstOrDefault()?.Value,
                        SpecificationsUnit = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "SpecificationsUnit").FirstOrDefault()?.Value,
                        RunStartTime = Convert.ToDateTime(devStoreStartLog.D_CreateOn),
                        RunEndTime = DateTime.Now,
                        RunWhetherNormal = isNoStart,
                        FlueGasVolume = lstDeviceVlue?.Where(x => x.name == devSpotNames.FirstOrDefault()).FirstOrDefault()?.value.ToString(),
                        PollutionFactor = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "PollutionFactor").FirstOrDefault()?.Value,
                        GovernanceEfficiency = lstDeviceVlue?.Where(x => x.name == devSpotNames.ElementAtOrDefault(1)).FirstOrDefault()?.value.ToString(),
                        DataSources = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "DataSources").FirstOrDefault()?.Value,
                        HeightOfFlue = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "HeightOfFlue").FirstOrDefault()?.Value,
                        DischargeTemperature = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "DischargeTemperature").FirstOrDefault()?.Value,
                        Pressure = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "Pressure").FirstOrDefault()?.Value,
                        DischargeTime = (DateTime.Now - Convert.ToDateTime(devStoreStartLog.D_CreateOn)).TotalHours.ToString("F2"),
                        ConsumablePowerConsumption = runSpotConfig?.RunSpotConfigList?.Where(x => x.Name == "ConsumablePowerConsumption").FirstOrDefault()?.Value,
                        ConsumableName = soledWastes.Any() ? String.Join(",", soledWastes.Select(x => x.NameSpecification).ToList().ToArray()) : "/",
                        ConsumableReplacementQuantity = soledWastes.Any() ? String.Join(",", soledWastes.Select(x => x.SpecificationNumber).ToList().ToArray()) : "/",
                        WasteName = soledWastes.Any() ? String.Join(",", soledWastes.Select(x => x.SolidWasteUnit).ToList().ToArray()) : "/",
                        WasteProduction = soledWastes.Any() ? String.Join(",", soledWastes.Select(x => x.SolidWasteNumber).ToList().ToArray()) : "/",

                    };

                    #endregion
                    //新增设备日志
                    await devOpeAccounts.AddRangeAsync(new TDEV_DevOpeAccount[] {
                     new TDEV_DevOpeAccount {
                        // The built content is stored as a JSON string in C_Content. Its
                        // DischargeTime is the hours since the run start formatted with two
                        // decimals, e.g. 90 minutes gives "1.50".
                        C_ID = Guid.NewGuid().ToString(),
                        C_DevStoreCode = mode.C_DevStoreCode,
                        C_Content = JsonConvert.SerializeObject(content),
                        C_Remark = "",
                        C_CreateBy = _claims.Linsence == null ? _claims.ApiUserId : Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4"),
                        D_CreateOn = DateTime.Now
                    }});
                    // Persists the new account row through the context directly, separately from
                    // the repository saves around it.
                    await _sqlDBContext.SaveChangesAsync();//将实体追加到数据
                }
            }
            
            //新增设备状态日志
            await _tdevDevStoreLogRepository.CreateOneAsync(new TDEV_DevStoreLog
            {
                C_ID = Guid.NewGuid().ToString(),
                C_DeviceCode = mode.C_DevStoreCode,
                C_LogMsg = mode.C_LogMsg,
                C_Type = mode.C_Type,
                C_CreateBy = _claims.Linsence == null ? _claims.ApiUserId : Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4"),
                D_CreateOn = DateTime.Now
            });

            // A status log is written for every call, whether or not the status is the running
            // one.
            var result1 = await _tdevDevStoreLogRepository.SaveAsync();
            if (!result1)
                throw new Exception("操作失败");
        }

        /// <summary>
        /// The same new GUID becomes the primary key and is passed to the QR renderer, so the code
        /// can be resolved back to this device; the returned path is stored in C_DevQRUrl.
        /// </summary>
        public async Task CreateOneAsync(TdevDevStoreViewModel viewModel)
        {
            var newId = Guid.NewGuid().ToString();
            var path = QRCoderHelper.RenderQrCode(newId, "M", _claims.Linsence, 500, 500);

            var content = _mapper.Map<TDEV_DevStore>(viewModel);
            content.C_ID = newId;
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // New devices start with status "1", the value GetAllAsync filters on; DeleteAsync
            // later sets "0".
            content.C_Status = "1";
            content.C_DevQRUrl = path;

            _repository.Create(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Builds a copy with a new id from the source device, its newest account configuration,
        /// its web SCADA spots and its documents, all inside one unit-of-work transaction.
        /// </summary>
        public async Task CopyCreateOneAsync(string oldId)
        {
            // The loaded source entity itself is re-keyed and registered as new; its name gets a
            // suffix and its update audit fields are cleared.
            var content = await _repository.GetByIdAsync(oldId);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            bool result = false;
            _unitOfWork.BeginTransaction();
            try
            {
                var newId = Guid.NewGuid().ToString();
                var path = QRCoderHelper.RenderQrCode(newId, "M", _claims.Linsence, 500, 500);

                content.C_ID = newId;
                content.C_Name = content.C_Name + "-拷贝";
                content.C_CreateBy = _claims.ApiUserId;
                content.D_CreateOn = DateTime.Now;
                content.C_Status = "1";
                content.C_DevQRUrl = path;
                content.C_LastUpdatedBy = null;
                content.D_LastUpdatedOn = null;
                // Related rows are copied only when registering the device itself succeeds;
                // otherwise the finally block rolls back.
                result = await _unitOfWork.RegisterNew(content);
                if (result)
                {
                    TDEV_DevOpeAccountConfig cofMode = new TDEV_DevOpeAccountConfig();
                    // Only the configuration with the latest D_CreateOn is copied, pointed at the
                    // new device id and given the device's remark.
                    var DevOpeAccountConfigMode = await _devOpeAccountConfigRepository.GetByConditionAsync(t => t.C_DevStoreCode == oldId);
                    if (DevOpeAccountConfigMode != null && DevOpeAccountConfigMode.Count() > 0)
                    {
                        var cofEntity = DevOpeAccountConfigMode?.OrderByDescending(t => t.D_CreateOn).FirstOrDefault();
                        if (cofEntity != null)
                        {
                            cofMode.C_ID = Guid.NewGuid().ToString();
                            cofMode.C_DevStoreCode = content.C_ID;
                            cofMode.C_Config = cofEntity.C_Config;
                            cofMode.C_Remark = content.C_Remark;
                            cofMode.C_CreateBy = _claims.ApiUserId;
                            cofMode.D_CreateOn = DateTime.Now;
                            result = await _unitOfWork.RegisterNew(cofMode);
                        }
                    }

                    // Each loaded spot is reused as the new row: it gets a fresh id and the new
                    // device code, and the name and control id stay the same.
                    var WebScadaDevSpot = await _devWebScadaDevSpotRepository.GetByConditionAsync(t => t.C_DevCode == oldId);
                    List<TDEV_WebScadaDevSpot> webList = new List<TDEV_WebScadaDevSpot>();
                    foreach (var item in WebScadaDevSpot)
                    {
                        if (item != null)
                        {
                            TDEV_WebScadaDevSpot tDEV_Web = new TDEV_WebScadaDevSpot();
                            tDEV_Web = item;
                            tDEV_Web.C_ID = Guid.NewGuid().ToString();
                            tDEV_Web.C_Name = item.C_Name;
                            tDEV_Web.C_ControlID = item.C_ControlID;
                            tDEV_Web.C_DevCode = content.C_ID;
                            tDEV_Web.C_LastUpdatedBy = null;
                            tDEV_Web.D_LastUpdatedOn = null;
                            tDEV_Web.C_CreateBy = _claims.ApiUserId;
                            tDEV_Web.D_CreateOn = DateTime.Now;
                            webList.Add(tDEV_Web);
                        }
                    }

                    // RegisterRangeNew is called only when at least one spot was collected, so a
                    // device without spots skips this step.
                    if (webList != null && webList.Count > 0)
                    {
                        result = await _unitOfWork.RegisterRangeNew<TDEV_WebScadaDevSpot>(webList.ToList());
                    }

                    // Documents follow the same pattern as spots, re-keyed in place and attached
                    // to the new device id.
                    var doc = await _devStoreDocRepository.GetByConditionAsync(t => t.C_DevStoreCode == oldId);
                    List<TDEV_DevStoreDoc> docList = new List<TDEV_DevStoreDoc>();
                    foreach (var item in doc)
                    {
                        if (item != null)
                        {
                            item.C_ID = Guid.NewGuid().ToString();
                            item.C_DevStoreCode = content.C_ID;
                            item.C_LastUpdatedBy = null;
                            item.D_LastUpdatedOn = null;
                            item.C_CreateBy = _claims.ApiUserId;
                            item.D_CreateOn = DateTime.Now;
                            docList.Add(item);
                        }
                    }
                    if (docList != null && docList.Count > 0)
                    {
                        result = await _unitOfWork.RegisterRangeNew(docList.ToList());
                    }
                }
            }
            catch
            {
                // Clearing the result makes the finally block roll back before the exception
                // propagates.
                result = false;
                throw;
            }
            finally
            {
                // The commit decision rests on the result of the last registration call that ran.
                if (result)
                    await _unitOfWork.CommitAsync();
                else
                    _unitOfWork.Rollback();
            }
        }

        /// <summary>
        /// Regenerates the QR image for an existing device id and stores the new path; an unknown
        /// id throws after rendering.
        /// </summary>
        public async Task<string> GetDevStoreQRCodeAsync(string devStore)
        {
            var path = QRCoderHelper.RenderQrCode(devStore, "M", _claims.Linsence, 500, 500);
            var content = await _repository.GetByIdAsync(devStore);
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_DevQRUrl = path;
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
            // Returns the same path that was saved on the entity.
            return await Task.FromResult(path);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with status "0" and updated audit fields.
        /// </summary>
        public async Task DeleteAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Same soft delete as DeleteAsync, but the lookup goes through a condition query and takes
        /// the first match.
        /// </summary>
        public async Task DeleteByConditionAsync(string code)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// Loads every device and filters to status "1" in memory, so soft-deleted rows are
        /// excluded from the mapped list.
        /// </summary>
        public async Task<IEnumerable<TdevDevStoreViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            var contentDtoList = _mapper.Map<IEnumerable<TdevDevStoreViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        /// <summary>
        /// The claims' licence type code and user id are passed to the repository, which applies
        /// any scoping by them; with null claims both arguments are null.
        /// </summary>
        public async Task<IEnumerable<TdevDevStoreViewModel>> GetConditionAsync(TdevDevStoreSearchModel searchModel)
        {
            var list = await _repository.GetConditionAsync(searchModel, _claims?.LicenseTypeCode, _claims?.ApiUserId.ToString());
            return list;
        }
        /// <summary>
        /// Grouped status counts, computed in the repository with the same claim arguments as the
        /// listing.
        /// </summary>
        public async Task<IEnumerable<DevStoreStatusGroup>> GetDevStoreStatusCount(TdevDevStoreSearchModel searchModel)
        {
            return await _repository.GetDevStoreStatusCount(searchModel, _claims?.LicenseTypeCode, _claims?.ApiUserId.ToString());
        }

        /// <summary>
        /// No existence check here; the repository result is mapped as returned.
        /// </summary>
        public async Task<TdevDevStoreViewModel> GetByIdAsync(string id)
        {
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TdevDevStoreViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// Rejects the update if any referenced maintenance template is disabled, then maps the
        /// update model onto the tracked entity.
        /// </summary>
        public async Task UpdateAsync(string code, TdevDevStoreUpdateModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            #region 模板效验

            // Up to three template ids are checked; unset ones simply match nothing, and ids with
            // no template row pass the check.
            List<string> MTCodes = new List<string> { updateModel.C_OpsTempCode, updateModel.C_RepairTempCode, updateModel.C_RunTempCode };
            var templates = await _maintenanceTemplateRepository.GetByConditionAsync(x => MTCodes.Contains(x.C_ID));
            foreach (var template in templates)
            {
                // Any template with status "0" aborts the update before the device entity is
                // modified.
                if (template.C_Status == "0")
                {
                    throw new Exception("存在已禁用的模板");
                }
            }

            #endregion

            content.C_LastUpdatedBy = _claims.Linsence == null ? _claims.ApiUserId : Guid.Parse("6e864cbc-5252-11ec-8681-fa163e02b3e4");
            content.D_LastUpdatedOn = DateTime.Now;
            // Maps onto the existing entity instead of creating a new one, so only what the
            // mapping covers is overwritten.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }
        /// <summary>
        /// Keeps a history row in the configuration table and also stores the current config on the
        /// device, both inside one transaction.
        /// </summary>
        public async Task UpdateDevStoreRunSpotConfigAsync(string code, TdevDevStoreRunSpotConfigViewModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            bool result = false;
            _unitOfWork.BeginTransaction();
            try
            {
                var config = new TDEV_DevOpeAccountConfig();
                config.C_ID = Guid.NewGuid().ToString();
                config.C_DevStoreCode = code;
                // The same serialized model is written to both places; DevOperateByQRCodeAsync
                // later reads the device copy, and CopyCreateOneAsync copies the newest history
                // row.
                config.C_Config = Newtonsoft.Json.JsonConvert.SerializeObject(updateModel);
                config.C_CreateBy = _claims.ApiUserId;
                config.D_CreateOn = DateTime.Now;
                result = await _unitOfWork.RegisterNew(config);
                if (!result)
                {
                    // Throwing here goes through the catch block, which clears the result so the
                    // transaction is rolled back.
                    throw new Exception("更新失败");
                }
                content.C_LastUpdatedBy = _claims.ApiUserId;
                content.D_LastUpdatedOn = DateTime.Now;
                content.C_RunSpotConfig = Newtonsoft.Json.JsonConvert.SerializeObject(updateModel);
                _repository.Update(content);
                // The device save's result decides whether the finally block commits or rolls
                // back.
                result = await _repository.SaveAsync();
            }
            catch
            {
                result = false;
                throw;
            }
            finally
            {
                if (result)
                    await _unitOfWork.CommitAsync();
                else
                    _unitOfWork.Rollback();
            }

        }
        /// <summary>
        /// Only the UserConfigList part of the model is serialized into C_UserConfig; any other
        /// members are not stored.
        /// </summary>
        public async Task UpdateDevStoreUserConfigAsync(string code, TdevDevStoreUserConfigViewModel updateModel)
        {
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_UserConfig = Newtonsoft.Json.JsonConvert.SerializeObject(updateModel.UserConfigList);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        #region 不需要的方法
        /// <summary>
        /// Required by the interface but not supported; calling it throws NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TdevDevStoreViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevDevStoreViewModel>> GetByConditionAsync(Expression<Func<TdevDevStoreViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }

        public Task UpdateAsync(string code, TpntAreaUpdateModel updateModel)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TdevDevStoreViewModel>> GetConditionAsync(TpntAreaSearchModel searchModel)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
