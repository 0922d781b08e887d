namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Filters areas by store, area code, name or status string.
    /// </summary>
    public class TpntAreaSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 许可证门店CODE
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 区域CODE
        /// </summary>
        public string C_Code { get; set; }

        /// <summary>
        /// 区域名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }

    }
}
