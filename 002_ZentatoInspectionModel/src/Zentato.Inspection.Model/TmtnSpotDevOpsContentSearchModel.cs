namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Filters spot maintenance links by link ID, spot code or maintenance code.
    /// </summary>
    public class TmtnSpotDevOpsContentSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 巡检点设备明细CODE
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 巡检点明细CODE
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 维护明细CODE
        /// </summary>
        public string C_DevOpsContentCode { get; set; }

    }
}
