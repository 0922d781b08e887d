/*
 * Shapes chart data: a 30-day view with normal, abnormal and day-label series typed dynamic, and
 * single string x/y points that carry a color field.
 */
namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 近30天统计（图表数组）
    /// </summary>
    public class TispRecord30DaysStatisticsViewModel
    {
        public dynamic NormalArray { get; set; }
        public dynamic AbnormalArray { get; set; }
        public dynamic SpecificDayArray { get; set; }
    }

    /// <summary>
    /// 全屏图表的一个点
    /// </summary>
    public class FullScreenRecordItem
    {
        public string x { get; set; }
        public string y { get; set; }
        public string colorField { get; set; }
    }
}
