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


            // DEV: maintenance, web SCADA


            // LGS, VMC, TAIC
        }
    }
}
