/*
 * Holds alarm-record filters by creating user, updating user, spot, store, area and a date range.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    public class TispRecordAlarmSearchModel : BaseSearchModel
    {
        public string CreateUserId { get; set; }

        public string UpdateUserId { get; set; }

        private DateTime start;
        /// <summary>
        /// Start and End store exactly what is assigned, with no hour shift, and stay
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime Start
        {
            get => start;
            set => start = value;
        }

        private DateTime end;
        public DateTime End
        {
            get => end;
            set => end = value;
        }

        public string SpotId { get; set; }

        public string C_StoreCode { get; set; }

        public string C_AreaCode { get; set; }
    }
}
