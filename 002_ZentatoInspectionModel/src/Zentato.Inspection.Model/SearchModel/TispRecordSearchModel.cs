/*
 * Holds inspection-record filters: an abnormal-only flag, user, spot, store, device store, area
 * and a date range. SendRecordToEmailModel derives from it and reuses all of them.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 巡视记录查询Model类
    /// </summary>
    public class TispRecordSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 查询是否只包括有异常条目
        /// </summary>
        public bool Abnormal { get; set; } = false;
        private string userID;
        /// <summary>
        /// C_UserID, Start and End pass straight through to private fields, so each value is kept
        /// exactly as assigned.
        /// </summary>
        public string C_UserID
        {
            get => userID;
            set => userID = value;
        }
        private DateTime start;
        /// <summary>
        /// An unset Start or End stays DateTime.MinValue.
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
        public string C_SpotID { get; set; }

        /// <summary>
        /// 设备运营商
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 设备运营商
        /// </summary>
        public string C_DevStoreCode { get; set; }
        public string C_AreaCode { get; set; }

    }
}
