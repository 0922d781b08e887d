namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Filters repair orders by ID, name, store or status. Unlike the record search it has no date
    /// range or user filter.
    /// </summary>
    public class TmtnRepairOrderSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 维修单ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 维修单名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 维修门店
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 维修单状态
        /// </summary>
        public string C_Status { get; set; }
    }
}
