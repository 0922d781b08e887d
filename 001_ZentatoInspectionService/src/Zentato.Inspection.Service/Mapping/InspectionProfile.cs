using AutoMapper;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;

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
        }
    }
}
