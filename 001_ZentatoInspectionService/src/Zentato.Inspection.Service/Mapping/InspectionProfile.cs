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


            // DEV: device stores
            CreateMap<TDEV_DevStore, TdevDevStoreViewModel>().ReverseMap();
            CreateMap<TdevDevStoreUpdateModel, TDEV_DevStore>();
            CreateMap<TDEV_DevStoreDoc, TdevDevStoreDocViewModel>();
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
            CreateMap<dev_HandModel, TDEV_Hand>()
                .ForMember(d => d.C_ID, o => o.Ignore()).ForMember(d => d.C_CreateBy, o => o.Ignore()).ForMember(d => d.D_CreateOn, o => o.Ignore())
                .ForMember(d => d.C_LastUpdatedBy, o => o.Ignore()).ForMember(d => d.D_LastUpdatedOn, o => o.Ignore());


            // DEV: boxes, commands, device templates


            // DEV: maintenance, web SCADA


            // LGS, VMC, TAIC
        }
    }
}
