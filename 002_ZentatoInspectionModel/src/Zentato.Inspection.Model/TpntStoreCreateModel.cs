using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// New store input. C_TypeCode is a non-nullable Guid matching TpntTypeViewModel.C_Code, so it
    /// always holds a value even when the sender leaves it out. C_GPS, C_LargeScreenGPS and
    /// C_LargeScreenZoom are plain strings with no format checked here.
    /// </summary>
    public class TpntStoreCreateModel
    {
        /// <summary>
        /// 许可证CODE
        /// </summary>
        public string C_LicenseCode { get; set; }

        /// <summary>
        /// 区域门店CODE
        /// </summary>
        public string C_AreaCode { get; set; }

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


    }
}
