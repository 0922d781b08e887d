namespace Zentato.Inspection.Repository
{
    /// <summary>
    /// 某一天的记录数：正常、异常与合计
    /// </summary>
    public class Records30DaysStatisticsItem
    {
        public string SpecificDay { get; set; }
        public int Normal { get; set; }
        public int Abnormal { get; set; }
        public int Total { get; set; }
    }

    /// <summary>
    /// 某一月的记录数
    /// </summary>
    public class Record12MonthStatisticsItem
    {
        public string SpecificMonth { get; set; }
        public int RecordCount { get; set; }
    }
}
