/*
 * Two search models: maintenance templates filtered by code, type, status and IsPublic, and
 * standard ops contents filtered the same way but without store code or IsPublic.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenanceTemplateSearchModel : BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Type { get; set; }
        public string C_Status { get; set; }
        /// <summary>
        /// False unless set, matching the plan search model.
        /// </summary>
        public bool IsPublic { get; set; } = false;
    }

    /// <summary>
    /// 设备标准运维内容搜索模型
    /// <para>查询关键字：名称、设施类型编码</para>
    /// </summary>
    public class TdevDeviceTempOpsContentSearchModel : BaseSearchModel
    {
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        public string C_Type { get; set; }
        public string C_Status { get; set; }
    }
}
