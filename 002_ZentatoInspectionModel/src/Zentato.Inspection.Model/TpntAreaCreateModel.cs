using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// New area within a store. No C_Code or status is given, and I_Sort may be left null.
    /// </summary>
    public class TpntAreaCreateModel
    {
        /// <summary>
        /// 许可证门店CODE
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 区域名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 简称
        /// </summary>
        public string C_SName { get; set; }

        /// <summary>
        /// 区域图片
        /// </summary>
        public string C_ImageUrl { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

    }
}
