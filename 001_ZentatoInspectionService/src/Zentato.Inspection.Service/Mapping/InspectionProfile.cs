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


            // ISP: spots, contents


            // ISP: records, reports; SEC


            // DEV: device stores


            // DEV: boxes, commands, device templates


            // DEV: maintenance, web SCADA


            // LGS, VMC, TAIC
        }
    }
}
