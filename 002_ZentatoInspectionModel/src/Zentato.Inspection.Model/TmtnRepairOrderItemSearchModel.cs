namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Filters repair log entries by entry ID, parent order ID or record text.
    /// </summary>
    public class TmtnRepairOrderItemSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 维修记录ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 维修单ID
        /// </summary>
        public string C_RepairCode { get; set; }

        /// <summary>
        /// 维修记录
        /// </summary>
        public string C_RepairRecord { get; set; }
    }
}
