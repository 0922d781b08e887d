/*
 * Builds fixed-length chart series from raw records: a 30-day daily series ending today, with
 * normal and abnormal counts, and a 13-month series ending with the current month. Each method
 * reads its input into a list once. It then walks a generated calendar range and counts the
 * matching rows, so days or months with no records still appear with zeros and the output is
 * always oldest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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

        /// <summary>
        /// 近30天的第一天
        /// </summary>
        public static DateTime FirstDay => DateTime.Today.AddDays(-29);

        /// <summary>
        /// 按天汇总近30天的记录（没有记录的日子为 0）
        /// </summary>
        public static List<Records30DaysStatisticsItem> ByDay(IEnumerable<(DateTime CreateOn, bool Abnormal)> records)
        {
            // The input is read into a list once because the 30 per-day filters below each
            // enumerate it again, and a lazy source would otherwise be re-run 30 times.
            var rows = records.ToList();
            // FirstDay is today minus 29 days, so offsets 0 through 29 end exactly at today;
            // offset 29 gives DateTime.Today itself.
            return Enumerable.Range(0, 30).Select(i => FirstDay.AddDays(i)).Select(day =>
            {
                // Comparing CreateOn.Date drops the time of day, so a record at 23:59 counts
                // toward its own calendar day.
                var dayRows = rows.Where(r => r.CreateOn.Date == day).ToList();
                var abnormal = dayRows.Count(r => r.Abnormal);
                // Normal is total minus abnormal: for example, 7 rows with 2 flagged give Normal
                // 5, Abnormal 2 and Total 7.
                return new Records30DaysStatisticsItem
                {
                    SpecificDay = day.ToString("yyyy-MM-dd"),
                    Normal = dayRows.Count - abnormal,
                    Abnormal = abnormal,
                    Total = dayRows.Count
                };
            }).ToList();
        }
    }

    /// <summary>
    /// 某一月的记录数
    /// </summary>
    public class Record12MonthStatisticsItem
    {
        public string SpecificMonth { get; set; }
        public int RecordCount { get; set; }

        /// <summary>
        /// 统计的第一个月：本月之前第12个月（共13个月，最早的在前，到本月为止）
        /// </summary>
        public static DateTime FirstMonth => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-12);

        /// <summary>
        /// 按月汇总记录时间
        /// </summary>
        public static List<Record12MonthStatisticsItem> ByMonth(IEnumerable<DateTime> days)
        {
            // The input is read once for the same reason as in ByDay: all 13 month counts scan it.
            var list = days.ToList();
            // FirstMonth is the first day of the month twelve months back, so 13 offsets cover
            // those twelve months plus the current one; matching on Year and Month ignores the
            // day.
            return Enumerable.Range(0, 13).Select(i => FirstMonth.AddMonths(i)).Select(month => new Record12MonthStatisticsItem
            {
                SpecificMonth = month.ToString("yyyy-MM"),
                RecordCount = list.Count(d => d.Year == month.Year && d.Month == month.Month)
            }).ToList();
        }
    }
}
