/*
 * Filters for listing dev stores by C_ID, name, several codes and status, plus
 * DevStoreStatusGroup, which pairs a status string with a nullable long count.
 */
namespace Zentato.Inspection.Model
{
    public class TdevDevStoreSearchModel : BaseSearchModel
    {
        #region Property

        /// <summary>
        /// A free-form type string kept apart from the C_ fields; the model itself attaches no
        /// values to it.
        /// </summary>
        public string type { get; set; }

        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_NumberCode { get; set; }
        public string C_Status { get; set; }
        public string C_OrgCode { get; set; }

        #endregion Property
    }

    /// <summary>
    /// 设备统计：设施状态与数量分组模型
    /// </summary>
    public class DevStoreStatusGroup
    {
        /// <summary>
        /// 设施状态
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 设施数量
        /// </summary>
        public long? cut { get; set; }
    }
}
