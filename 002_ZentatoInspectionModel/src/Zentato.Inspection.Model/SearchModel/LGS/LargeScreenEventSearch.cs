namespace Zentato.Inspection.Model.SearchModel.LGS
{
    /// <summary>
    /// 控件事件检索
    /// </summary>
    public class LargeScreenEventSearch:BaseSearchModel
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 控件编码
        /// </summary>
        public string C_ControlCode { get; set; }

        /// <summary>
        /// 设备运营商
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 设备箱编码
        /// </summary>
        public string C_BoxCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 状态（0，无效。1，有效
        /// </summary>
        public string C_Status { get; set; }
    }
}
