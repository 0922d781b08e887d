/*
 * Registers AutoMapper maps between the database entities and the view, create and update models
 * used by the services, grouped by module. Pairs declared with ReverseMap work in both directions.
 * Create and update models map only into entities, so a mapped result never flows back into them.
 * Where a map ignores the key and audit columns, mapping onto a loaded entity keeps those values,
 * and mapping into a new entity leaves them at their defaults for the service to stamp.
 * AddInspection finds this profile by scanning its assembly, so these maps exist once the mapper
 * is built.
 */
using AutoMapper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Model.ViewModel.ISP;
using Zentato.Inspection.Model.ViewModel.LGS;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Model.ViewModel.PRD;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Model.ViewModel.VMC;

namespace Zentato.Inspection.Service
{
    /// <summary>
    /// 服务层用到的实体与视图模型映射
    /// </summary>
    public class InspectionProfile : Profile
    {
        /// <summary>
        /// All maps are declared in this constructor, and AutoMapper reads them when it builds its
        /// configuration. A type pair that is not declared here cannot be mapped at run time.
        /// </summary>
        public InspectionProfile()
        {
            // ISP
            CreateMap<TISP_Region, TispRegionViewModel>().ReverseMap();
            // The region and route update models carry no key or audit fields. Mapping one onto a
            // loaded entity changes only the fields they share and leaves the entity's key and
            // audit columns as they were.
            CreateMap<TispRegionUpdateViewModel, TISP_Region>();
            CreateMap<TISP_Route, TispRouteViewModel>().ReverseMap();
            CreateMap<TispRouteUpdateViewModel, TISP_Route>();


            // SYS: users, roles, privileges, organisations, posts, login log, versions
            CreateMap<TSYS_User, TsysUserViewModel>();
            // A user view model holds one role, but the create model takes a list. An empty role
            // Guid becomes an empty array, and any other value becomes a one-element array, so a
            // user with role R maps to RoleCodeList = [R] and never to [Guid.Empty].
            CreateMap<TsysUserViewModel, TsysUserCreateViewModel>()
                .ForMember(d => d.RoleCodeList, o => o.MapFrom(s => s.UserRole == System.Guid.Empty ? new System.Guid[0] : new[] { s.UserRole }));
            // The create and update models ignore no members, so every member whose name matches a
            // TSYS_User member is copied.
            CreateMap<TsysUserCreateViewModel, TSYS_User>();
            CreateMap<TsysUserUpdateViewModel, TSYS_User>();
            CreateMap<TSYS_UserRole, TsysUserRoleViewModel>().ReverseMap();
            CreateMap<TSYS_UserPost, TsysUserPostViewModel>().ReverseMap();
            CreateMap<TSYS_Role, TsysRoleViewModel>().ReverseMap();
            CreateMap<TsysRoleCreateViewModel, TSYS_Role>();
            CreateMap<TsysRoleUpdateViewModel, TSYS_Role>();
            CreateMap<TSYS_RoleHand, TSYSRoleHandViewModel>().ReverseMap();
            CreateMap<TSYS_Priv, TsysPrivViewModel>().ReverseMap();
            CreateMap<TSYS_Org, TsysOrganizeViewModel>().ReverseMap();
            CreateMap<TsysOrganizeCreateViewModel, TSYS_Org>();
            CreateMap<TsysOrganizeUpdateViewModel, TSYS_Org>();
            CreateMap<TSYS_Post, TsysPostViewModel>().ReverseMap();
            CreateMap<TsysPostUpdateViewModel, TSYS_Post>();
            CreateMap<TSYS_Login, sysLoginViewModel>().ReverseMap();
            CreateMap<TSYS_Version, TsysVersionViewModel>().ReverseMap();
            CreateMap<TsysVersionUpdateModel, TSYS_Version>();


            // SYS: licences, messages; BDM
            CreateMap<TSYS_License, TsysLicenseViewModel>().ReverseMap();
            CreateMap<TsysLicenseUpdateModel, TSYS_License>();
            CreateMap<TSYS_LicenseType, TsysLicenseTypeViewModel>();
            // The large-screen template model maps only into the licence template entity, with no
            // map in the other direction.
            CreateMap<LicenseLargeScreenTemplateModel, TSYS_LicenseLargeScreenTemplate>();
            CreateMap<TSYS_Message, TsysMessageViewModel>().ReverseMap();
            // This map turns one message view shape into another without going through the
            // TSYS_Message entity.
            CreateMap<TsysMessageViewModel, TsysMessageModel>();
            // The key, creator and creation time are ignored, so applying an update model to a
            // stored message keeps who created it and when. Every other matching member is
            // overwritten.
            CreateMap<TsysMessageUpdateModel, TSYS_Message>()
                .ForMember(d => d.C_ID, o => o.Ignore())
                .ForMember(d => d.C_CreateBy, o => o.Ignore())
                .ForMember(d => d.C_Creator, o => o.Ignore())
                .ForMember(d => d.D_CreateOn, o => o.Ignore());
            CreateMap<TBDM_CodeMain, TbdmCodeViewModel>().ReverseMap();
            // Code detail entities map to TbdmDetailCode in one direction only. The create and
            // update models map back into the entity through their own maps.
            CreateMap<TBDM_CodeDetail, TbdmDetailCode>();
            CreateMap<TbdmCodeDetailCreateModel, TBDM_CodeDetail>();
            CreateMap<TbdmCodeDetailUpdateModel, TBDM_CodeDetail>();
            CreateMap<TBDM_Prov, TbdmProvViewModel>().ReverseMap();


            // PNT, PRD
            CreateMap<TPNT_Store, TpntStoreViewModel>().ReverseMap();
            CreateMap<TpntStoreCreateModel, TPNT_Store>();
            CreateMap<TpntStoreUpdateModel, TPNT_Store>();
            CreateMap<TPNT_Type, TpntTypeViewModel>();
            CreateMap<TPNT_StoreOrg, TpntStoreOrgViewModel>().ReverseMap();
            CreateMap<TPNT_Area, TpntAreaViewModel>().ReverseMap();
            CreateMap<TpntAreaUpdateModel, TPNT_Area>();
            CreateMap<TPRD_Product, TprdProductViewModel>().ReverseMap();
            CreateMap<TprdProductUpdateModel, TPRD_Product>();
            CreateMap<TPRD_ProdSKU, TprdProdSKUViewModel>().ReverseMap();
            CreateMap<TprdProdSKUUpdateModel, TPRD_ProdSKU>();
            CreateMap<TPRD_Type, TprdTypeViewModel>().ReverseMap();
            CreateMap<TprdTypeUpdateModel, TPRD_Type>();
            CreateMap<TPRD_Log, TprdLogViewModel>().ReverseMap();
            CreateMap<TprdLogUpdateModel, TPRD_Log>();


            // MTN: push messages, alarm orders, repair orders
            CreateMap<TMTN_PushMsgTo, TmtnPushMsgToViewModel>().ReverseMap();
            CreateMap<TmtnPushMsgToUpdateModel, TMTN_PushMsgTo>();
            CreateMap<TMTN_PushMsgResult, TmtnPushMsgResultViewModel>().ReverseMap();
            // The source here is a model, not the TMTN_PushMsgResult entity, so data of that shape
            // becomes the same view model that the entity maps to.
            CreateMap<TMTN_PushMsgResultModel, TmtnPushMsgResultViewModel>();
            CreateMap<TmtnPushMsgResultUpdateModel, TMTN_PushMsgResult>();
            CreateMap<TmtnPushMsgResultCreateModel, TMTN_PushMsgResult>();
            // Both alarm order shapes map only into TMTN_AlarmOrder, and no map runs from the
            // entity back to either of them.
            CreateMap<AlarmOrderViewModel, TMTN_AlarmOrder>();
            CreateMap<AddAlarmOrderViewModel, TMTN_AlarmOrder>();
            CreateMap<TMTN_AlarmHandleRecordApp, AlarmOrderFile>();
            CreateMap<AlarmShadowRecordModel, TMTN_AlarmShadowRecord>();
            CreateMap<TMTN_RepairOrder, TmtnRepairOrderViewModel>().ReverseMap();
            CreateMap<TMTN_RepairOrderItem, TmtnRepairOrderItemViewModel>().ReverseMap();
            CreateMap<TmtnRepairOrderItemUpdateModel, TMTN_RepairOrderItem>();


            // MTN: device operations
            CreateMap<TMTN_DevOps, TmtnDevOpsViewModel>().ReverseMap();
            CreateMap<TMTN_DevOpsRecord, TmtnDevOpsRecordViewModel>().ReverseMap();
            CreateMap<TmtnDevOpsRecordUpdateModel, TMTN_DevOpsRecord>();
            CreateMap<TMTN_DevOpsContent, TmtnDevOpsContentViewModel>().ReverseMap();
            CreateMap<TmtnDevOpsContentUpdateModel, TMTN_DevOpsContent>();
            CreateMap<TMTN_SpotDevOpsContent, TmtnSpotDevOpsContentViewModel>().ReverseMap();
            CreateMap<TmtnSpotDevOpsContentUpdateModel, TMTN_SpotDevOpsContent>();
            CreateMap<TMTN_DevOperateRecord, TmtnDevOperateRecordViewModel>().ReverseMap();
            CreateMap<TmtnDevOperateRecordUpdateModel, TMTN_DevOperateRecord>();


            // ISP: spots, contents
            CreateMap<TISP_Content, TispContentViewModel>().ReverseMap();
            // This content-to-content map copies every matching member, the key included, from one
            // TISP_Content instance into another.
            CreateMap<TISP_Content, TISP_Content>();
            CreateMap<TispContentUpdateViewModel, TISP_Content>();
            CreateMap<TISP_ContentGroup, TispContentGroupViewModel>().ReverseMap();
            CreateMap<TispContentUpdateGroupViewModel, TISP_ContentGroup>();
            CreateMap<TISP_ContentGroupItem, TispContentGroupItemViewModel>().ReverseMap();
            CreateMap<TISP_SpotContent, TispSpotContentViewModel>().ReverseMap();
            // Spot content also maps to the plain content view model. Members are matched by name,
            // and view-model members with no counterpart keep their defaults.
            CreateMap<TISP_SpotContent, TispContentViewModel>();
            CreateMap<TispSpotContentUpdateViewModel, TISP_SpotContent>();
            CreateMap<TISP_SpotUser, TispSpotUserViewModel>().ReverseMap();
            CreateMap<TispSpotUserUpdateViewModel, TISP_SpotUser>();
            CreateMap<TISP_Spot, TispSpotViewModel>().ReverseMap();
            CreateMap<TispSpotCreateViewModel, TISP_Spot>();
            CreateMap<TispSpotByDevCreateViewModel, TISP_Spot>();
            CreateMap<TispSpotUpdateViewModel, TISP_Spot>();


            // ISP: records, reports; SEC
            CreateMap<TISP_Record, TispRecordViewModel>().ReverseMap();
            CreateMap<TispRecordCreateViewModel, TISP_Record>();
            // Record items and record images each have their own map, so a record's child rows can
            // be mapped separately from the record.
            CreateMap<TispRecordItemCreateViewModel, TISP_RecordItem>();
            CreateMap<TispRecordUpdateViewModel, TISP_Record>();
            CreateMap<TispRecordImageViewModel, TISP_RecordImage>();
            CreateMap<ReportViewModel, TISP_Report>();
            CreateMap<ReportUpdateViewModel, TISP_Report>();
            CreateMap<TSEC_Record, TsecRecordViewModel>().ReverseMap();
            CreateMap<TsecRecordUpdateViewModel, TSEC_Record>();
            // Security check items are kept in the ISP entity TISP_SecurityItem but pair with the
            // SEC record item view model in both directions.
            CreateMap<TISP_SecurityItem, TsecRecordItemViewModel>().ReverseMap();


            // DEV: device stores
            CreateMap<TDEV_DevStore, TdevDevStoreViewModel>().ReverseMap();
            CreateMap<TdevDevStoreUpdateModel, TDEV_DevStore>();
            CreateMap<TDEV_DevStoreDoc, TdevDevStoreDocViewModel>();
            // The document view model supplies only the non-key fields. The key, creator, creation
            // time, last updater and last update time are ignored, so the service's own stamps
            // survive the mapping.
            CreateMap<TdevDevStoreDocViewModel, TDEV_DevStoreDoc>()
                .ForMember(d => d.C_ID, o => o.Ignore()).ForMember(d => d.C_CreateBy, o => o.Ignore()).ForMember(d => d.D_CreateOn, o => o.Ignore())
                .ForMember(d => d.C_LastUpdatedBy, o => o.Ignore()).ForMember(d => d.D_LastUpdatedOn, o => o.Ignore());
            CreateMap<TDEV_DevStoreLog, TdevDevStoreLogViewModel>().ReverseMap();
            CreateMap<TdevDevStoreLogUpdateModel, TDEV_DevStoreLog>();
            CreateMap<TDEV_DevStoreMigrate, TdevDevStoreMigrateViewModel>().ReverseMap();
            CreateMap<TDEV_DevSpot, TdevDevSpotViewModel>().ReverseMap();
            CreateMap<TdevDevSpotUpdateModel, TDEV_DevSpot>();
            CreateMap<TDEV_DevOpeAccount, TdevDevOpeAccountViewModel>().ReverseMap();
            CreateMap<TdevDevOpeAccountUpdateModel, TDEV_DevOpeAccount>();
            CreateMap<TDEV_DevOpeAccountConfig, DEV_DevOpeAccountConfigModel>();
            CreateMap<dev_DevBoxMigrateModel, TDEV_DevBoxMigrate>();
            // Hand records ignore the same five members as the document map above.
            CreateMap<dev_HandModel, TDEV_Hand>()
                .ForMember(d => d.C_ID, o => o.Ignore()).ForMember(d => d.C_CreateBy, o => o.Ignore()).ForMember(d => d.D_CreateOn, o => o.Ignore())
                .ForMember(d => d.C_LastUpdatedBy, o => o.Ignore()).ForMember(d => d.D_LastUpdatedOn, o => o.Ignore());


            // DEV: boxes, commands, device templates
            CreateMap<TdevBoxViewModel, TDEV_Box>();
            // Boxes, box templates, box spots, device templates, parts and archives declare each
            // direction as its own CreateMap instead of using ReverseMap. Each also has a separate
            // map from its update model into the entity.
            CreateMap<TdevBoxUpdateModel, TDEV_Box>();
            CreateMap<TDEV_Box, TdevBoxViewModel>();
            CreateMap<TdevBoxTemplateViewModel, TDEV_BoxTemplate>();
            CreateMap<TdevBoxTemplateUpdateModel, TDEV_BoxTemplate>();
            CreateMap<TDEV_BoxTemplate, TdevBoxTemplateViewModel>();
            CreateMap<TdevBoxDevSpotViewModel, TDEV_BoxDevSpot>();
            CreateMap<TdevBoxDevSpotUpdateModel, TDEV_BoxDevSpot>();
            CreateMap<TDEV_BoxDevSpot, TdevBoxDevSpotViewModel>();
            // the view models also carry the key and the audit columns, which the service stamps itself
            CreateMap<DevCmdViewModel, TDEV_Cmd>()
                .ForMember(d => d.C_ID, o => o.Ignore()).ForMember(d => d.C_CreateBy, o => o.Ignore()).ForMember(d => d.D_CreateOn, o => o.Ignore())
                .ForMember(d => d.C_Creator, o => o.Ignore()).ForMember(d => d.C_LastUpdatedBy, o => o.Ignore())
                .ForMember(d => d.D_LastUpdatedOn, o => o.Ignore()).ForMember(d => d.C_Modifier, o => o.Ignore());
            // Instructions ignore the same seven key and audit members as commands.
            CreateMap<DevInstructionViewModel, TDEV_Instruction>()
                .ForMember(d => d.C_ID, o => o.Ignore()).ForMember(d => d.C_CreateBy, o => o.Ignore()).ForMember(d => d.D_CreateOn, o => o.Ignore())
                .ForMember(d => d.C_Creator, o => o.Ignore()).ForMember(d => d.C_LastUpdatedBy, o => o.Ignore())
                .ForMember(d => d.D_LastUpdatedOn, o => o.Ignore()).ForMember(d => d.C_Modifier, o => o.Ignore());
            // Command-instruction links ignore only the key and the three creation members. Any
            // last-update members are mapped by name.
            CreateMap<DevCmdInstructionViewModel, TDEV_CmdInstruction>()
                .ForMember(d => d.C_ID, o => o.Ignore()).ForMember(d => d.C_CreateBy, o => o.Ignore())
                .ForMember(d => d.D_CreateOn, o => o.Ignore()).ForMember(d => d.C_Creator, o => o.Ignore());
            CreateMap<TdevDeviceTemplateViewModel, TDEV_DeviceTemplate>();
            CreateMap<TdevDeviceTemplateUpdateModel, TDEV_DeviceTemplate>();
            CreateMap<TDEV_DeviceTemplate, TdevDeviceTemplateViewModel>();
            CreateMap<TdevDeviceTempOpsContentViewModel, TDEV_DeviceTempOpsContent>();
            CreateMap<TdevDeviceTempOpsContentUpdateModel, TDEV_DeviceTempOpsContent>();
            CreateMap<TDEV_DeviceTempOpsContent, TdevDeviceTempOpsContentViewModel>();
            CreateMap<TdevDeviceTempArchivesViewModel, TDEV_DeviceTempArchives>();
            CreateMap<TdevDeviceTempArchivesUpdateModel, TDEV_DeviceTempArchives>();
            CreateMap<TDEV_DeviceTempArchives, TdevDeviceTempArchivesViewModel>();
            CreateMap<TdevDevicePartViewModel, TDEV_DevicePart>();
            CreateMap<TdevDevicePartUpdateModel, TDEV_DevicePart>();
            CreateMap<TDEV_DevicePart, TdevDevicePartViewModel>();


            // DEV: maintenance, web SCADA
            CreateMap<TDEV_MaintenanceTemplate, TdevMaintenanceTemplateViewModel>().ReverseMap();
            CreateMap<TdevMaintenanceTemplateUpdateModel, TDEV_MaintenanceTemplate>();
            CreateMap<TDEV_MaintenancePlan, TdevMaintenancePlanViewModel>().ReverseMap();
            CreateMap<TdevMaintenancePlanUpdateModel, TDEV_MaintenancePlan>();
            CreateMap<TDEV_MaintenancePlanContent, TdevMaintenancePlanContentViewModel>().ReverseMap();
            CreateMap<TdevMaintenancePlanContentUpdateModel, TDEV_MaintenancePlanContent>();
            CreateMap<TDEV_MaintenanceKnowledge, TdevMaintenanceKnowledgeViewModel>().ReverseMap();
            CreateMap<TdevMaintenanceKnowledgeUpdateModel, TDEV_MaintenanceKnowledge>();
            CreateMap<TDEV_WebScada, TdevWebScadaViewModel>().ReverseMap();
            CreateMap<TdevWebScadaUpdateModel, TDEV_WebScada>();
            // C_Public is assigned only when the create model's value is neither null nor empty.
            // For null or "", the destination keeps whatever value it already holds instead of
            // being overwritten.
            CreateMap<TdevWebScadaDevSpotCreateModel, TDEV_WebScadaDevSpot>()
                .ForMember(d => d.C_Public, o => o.Condition(s => !string.IsNullOrEmpty(s.C_Public)));
            CreateMap<TdevWebScadaDevSpotUpdateModel, TDEV_WebScadaDevSpot>();
            CreateMap<TDEV_WebScadaDevSpot, TdevWebScadaDevSpotViewModel>();
            // Two source shapes, the spot entity and TDEV_WebScadaDevSpotEndity, map into the same
            // spot view model, so either can be returned through one type.
            CreateMap<TDEV_WebScadaDevSpotEndity, TdevWebScadaDevSpotViewModel>();


            // LGS, VMC, TAIC
            CreateMap<LargeScreenViewModel, TLGS_LargeScreen>();
            CreateMap<LargeScreenControlViewModel, TLGS_LargeScreenControl>();
            CreateMap<LargeScreenEventViewModel, TLGS_LargeScreenEvent>();
            CreateMap<LGS_LargeScreenTemplateViewModel, TLGS_LargeScreenTemplate>();
            // Camera and camera template view models map only into the VMC entities.
            CreateMap<VmcCameraViewModel, TVMC_Camera>();
            CreateMap<VmcCameraTemplateViewModel, TVMC_CameraTemplate>();
            // The AI box template and the AI box pair with their models in both directions, while
            // AI box migrations map one way only.
            CreateMap<TaicAiboxTemplate, TaicTemplateModel>().ReverseMap();
            CreateMap<TaicAibox, AiBoxModel>().ReverseMap();
            CreateMap<AddAIBoxMigrateModel, TaicAiboxMigrate>();


            // scheduled tasks: an update copies all but the key, the creation stamps and the delete flag
            CreateMap<TasksQz, TasksQz>()
                .ForMember(d => d.Id, o => o.Ignore()).ForMember(d => d.CreateBy, o => o.Ignore()).ForMember(d => d.CreateTime, o => o.Ignore())
                .ForMember(d => d.IsDeleted, o => o.Ignore()).ForMember(d => d.Triggers, o => o.Ignore()).ForMember(d => d.TaskInfoDtos, o => o.Ignore());
        }
    }
}
