/*
 * Holds report filters for inspection items by id, name, type, group, store and a date range,
 * where End is shifted when it is assigned.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    public class ReportSearchModel : BaseSearchModel
    {
        public string Id { get; set; }

        //巡视项内容
        public string C_Name { get; set; }

        //巡视项类型
        public int I_Type { get; set; }


        /// <summary>
        /// 分组名称
        /// </summary>
        public string C_GroupName { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTimeOffset start;
        public DateTimeOffset Start
       {
            get => start;
            set => start = value;
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTimeOffset end;
        /// <summary>
        /// Start keeps the value it is given, but End stores the assigned value plus one day and
        /// eight hours, keeping its offset.
        /// </summary>
        public DateTimeOffset End
        {
            get => end;
            // For example, 00:00 on some day is stored as 08:00 on the next day, and assigning End
            // its own value shifts it again.
            set => end = value.AddDays(1).AddHours(8);
        }
        public string StoreCode { get; set; }
    }
}
