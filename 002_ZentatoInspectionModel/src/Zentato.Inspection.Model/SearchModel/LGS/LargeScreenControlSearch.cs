namespace Zentato.Inspection.Model.SearchModel.LGS
{
    /// <summary>
    /// 大屏控件查询实体
    /// </summary>
    public class LargeScreenControlSearch:BaseSearchModel
    {
        /// <summary>
        /// CodeId
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 大屏编码
        /// </summary>
        public string C_LargeScreenCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_ControlName { get; set; }

        /// <summary>
        /// 控件类型
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 状态（0，无效。1，有效
        /// </summary>
        public string C_Status { get; set; }
    }
}
