namespace Zentato.Inspection.Model.SearchModel.LGS
{
    /// <summary>
    /// 大屏模板查询实体
    /// </summary>
    public class LargeScreenTemplateSearch:BaseSearchModel
    {
        /// <summary>
        /// 大屏模板ID
        /// </summary>

        public string C_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 类型：0，低频数据模板；1，高频数据模板；2；串流模板
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 状态（0，无效。1，有效
        /// </summary>
        public string C_Status { get; set; }

    }
}
