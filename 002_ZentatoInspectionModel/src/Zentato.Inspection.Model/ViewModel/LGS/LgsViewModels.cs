/*
 * Plain row shapes for the large-screen statistics: per-day counts of operations orders, repair
 * orders and inspection records, and per-day status values that are either counts or minutes.
 */
namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// 某一天的运维单、报修单、巡检记录数（大屏看板）
    /// </summary>
    public class DevOpsRepairISPDaysStatistics
    {
        public string SpecificDay { get; set; }
        public int DevOps { get; set; }
        public int RepairOrder { get; set; }
        public int ISP { get; set; }
    }

    /// <summary>
    /// 某一天某一状态的统计值（数量或分钟，大屏看板）
    /// </summary>
    public class DaysStatusStatistics
    {
        public string SpecificDay { get; set; }
        public string Status { get; set; }
        public double Value { get; set; }
    }
}
