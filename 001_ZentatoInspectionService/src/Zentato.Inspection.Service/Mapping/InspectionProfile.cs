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
        public InspectionProfile()
        {
            // ISP
            CreateMap<TISP_Region, TispRegionViewModel>().ReverseMap();
            CreateMap<TispRegionUpdateViewModel, TISP_Region>();
            CreateMap<TISP_Route, TispRouteViewModel>().ReverseMap();
            CreateMap<TispRouteUpdateViewModel, TISP_Route>();


            // SYS: users, roles, privileges, organisations, posts, login log, versions


            // SYS: licences, messages; BDM
            CreateMap<TSYS_License, TsysLicenseViewModel>().ReverseMap();
            CreateMap<TsysLicenseUpdateModel, TSYS_License>();
            CreateMap<TSYS_LicenseType, TsysLicenseTypeViewModel>();
            CreateMap<LicenseLargeScreenTemplateModel, TSYS_LicenseLargeScreenTemplate>();
            CreateMap<TSYS_Message, TsysMessageViewModel>().ReverseMap();
            CreateMap<TsysMessageViewModel, TsysMessageModel>();
            CreateMap<TsysMessageUpdateModel, TSYS_Message>()
                .ForMember(d => d.C_ID, o => o.Ignore())
                .ForMember(d => d.C_CreateBy, o => o.Ignore())
                .ForMember(d => d.C_Creator, o => o.Ignore())
                .ForMember(d => d.D_CreateOn, o => o.Ignore());
            CreateMap<TBDM_CodeMain, TbdmCodeViewModel>().ReverseMap();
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
            CreateMap<TISP_Content, TISP_Content>();
            CreateMap<TispContentUpdateViewModel, TISP_Content>();
            CreateMap<TISP_ContentGroup, TispContentGroupViewModel>().ReverseMap();
            CreateMap<TispContentUpdateGroupViewModel, TISP_ContentGroup>();
            CreateMap<TISP_ContentGroupItem, TispContentGroupItemViewModel>().ReverseMap();
            CreateMap<TISP_SpotContent, TispSpotContentViewModel>().ReverseMap();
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
            CreateMap<TispRecordItemCreateViewModel, TISP_RecordItem>();
            CreateMap<TispRecordUpdateViewModel, TISP_Record>();
            CreateMap<TispRecordImageViewModel, TISP_RecordImage>();
            CreateMap<ReportViewModel, TISP_Report>();
            CreateMap<ReportUpdateViewModel, TISP_Report>();
            CreateMap<TSEC_Record, TsecRecordViewModel>().ReverseMap();
            CreateMap<TsecRecordUpdateViewModel, TSEC_Record>();
            CreateMap<TISP_SecurityItem, TsecRecordItemViewModel>().ReverseMap();


            // DEV: device stores


            // DEV: boxes, commands, device templates
            CreateMap<TdevBoxViewModel, TDEV_Box>();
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
            CreateMap<DevInstructionViewModel, TDEV_Instruction>()
                .ForMember(d => d.C_ID, o => o.Ignore()).ForMember(d => d.C_CreateBy, o => o.Ignore()).ForMember(d => d.D_CreateOn, o => o.Ignore())
                .ForMember(d => d.C_Creator, o => o.Ignore()).ForMember(d => d.C_LastUpdatedBy, o => o.Ignore())
                .ForMember(d => d.D_LastUpdatedOn, o => o.Ignore()).ForMember(d => d.C_Modifier, o => o.Ignore());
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


            // LGS, VMC, TAIC
        }
    }
}
