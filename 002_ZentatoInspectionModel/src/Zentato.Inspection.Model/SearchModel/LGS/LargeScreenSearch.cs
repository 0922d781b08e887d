namespace Zentato.Inspection.Model.SearchModel.LGS
{
    /// <summary>
    /// 大屏管理查询实体
    /// </summary>
    public class LargeScreenSearch : BaseSearchModel
    {
        /// <summary>
        /// id
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 使用模板Id
        /// </summary>
        public string C_LargeScreenTemplateCode { get; set; }

        /// <summary>
        /// 机构code
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 状态（0，无效。1，有效
        /// </summary>
        public string C_Status { get; set; }
    }
}
