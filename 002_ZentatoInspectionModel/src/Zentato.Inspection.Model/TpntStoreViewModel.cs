using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Store as returned, joined with its type name and its province, city and district codes and
    /// names. AreaCode is the district code, while C_AreaCode is the store area code, and the two
    /// names differ only by their prefix. StoreOrgType is a string; per its comment a value of 1 or
    /// more means the caller has rights. Compare it as a number, because string order puts "10"
    /// before "2".
    /// </summary>
    public class TpntStoreViewModel : BaseViewModel
    {
        /// <summary>
        /// 门店ID
        /// </summary>
        public Guid C_ID { get; set; }

        /// <summary>
        /// 许可证CODE
        /// </summary>
        public string C_LicenseCode { get; set; }

        /// <summary>
        /// 区域门店CODE
        /// </summary>
        public string C_AreaCode { get; set; }

        /// <summary>
        /// 门店CODE
        /// </summary>
        public string C_Code { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 门店简称
        /// </summary>
        public string C_SName { get; set; }

        /// <summary>
        /// 门店类型CODE
        /// </summary>
        public Guid C_TypeCode { get; set; }

        /// <summary>
        /// 门店地址
        /// </summary>
        public string C_Address { get; set; }

        /// <summary>
        /// 门店位置
        /// </summary>
        public string C_GPS { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 大屏展示位置
        /// </summary>
        public string C_LargeScreenGPS { get; set; }

        /// <summary>
        /// 大屏展示缩放级别
        /// </summary>
        public string C_LargeScreenZoom { get; set; }


        /// <summary>
        /// 门店LOGO
        /// </summary>
        public string C_Logo { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }

        //所属机构类型，1-餐饮接 2-超市,
        public string OrgTypeCode { get; set; }
        //门店类型名称
        public string TypeName { get; set; }

        //省份CODE
        public string ProvCode { get; set; }
        //省份名称
        public string ProvName { get; set; }

        //城市CODE
        public string CityCode { get; set; }
        //城市名称
        public string CityName { get; set; }

        //区县CODE
        public string AreaCode { get; set; }
        //区县名称
        public string AreaName { get; set; }

        /// <summary>
        /// 组织类型（如果类型 》=1则是有权限的否则是无权限）
        /// </summary>
        public string StoreOrgType { get; set; }
    }
}
