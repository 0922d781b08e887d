/*
 * Holds record-item filters by two user ids, store, area and a date range, adding eight hours to
 * each date when it is assigned.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 巡视记录条目查询Model类
    /// </summary>
    public class TsecRecordItemsSearchModel : BaseSearchModel
    {

        public string IspUserId { get; set; }

        public string SecUserId { get; set; }

        private DateTime start;
        public DateTime Start
        {
            get => start;
            // For example, 00:00 is stored as 08:00 on the same day, and 20:00 becomes 04:00 on
            // the next day.
            set => start = value.AddHours(8);
        }

        private DateTime end;
        public DateTime End
        {
            get => end;
            set => end = value.AddHours(8);
        }
        public string C_StoreCode { get; set; }
        public string C_AreaCode { get; set; }
    }
}
