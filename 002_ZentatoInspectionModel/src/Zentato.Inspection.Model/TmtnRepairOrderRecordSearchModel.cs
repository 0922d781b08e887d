/*
 * Filter set for searching repair-order records by user, spot, area, store, status, order code,
 * name and a date range.
 */
using System;
using Basic.Enums;

namespace Zentato.Inspection.Model
{
    public class TmtnRepairOrderRecordSearchModel : BaseSearchModel
    {

        #region


        /// <summary>
        /// Backing fields for C_UserID, Start and End, which the accessors only read and write with
        /// no checks.
        /// </summary>
        private string userID;
        private DateTime start;
        private DateTime end;

        public String C_UserID
        {
            get { return userID; }
            set { userID = value; }
        }
        public String C_SpotID
        {
            get;
            set;
        }
        public String C_AreaCode
        {
            get;
            set;
        }
        /// <summary>
        /// Start and End are non-nullable DateTime, so unset ones hold DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime Start
        {
            get { return start; }
            set { start = value; }
        }
        public DateTime End
        {
            get { return end; }
            set { end = value; }
        }
        public String C_StoreCode
        {
            get;
            set;
        }
        /// <summary>
        /// Status is a free string, and no range is checked here.
        /// </summary>
        public String C_Status
        {
            get;
            set;
        }
        public String C_DevStoreCode
        {
            get;
            set;
        }
        public String C_RepairOrderCode
        {
            get;
            set;
        }

        public String C_Name
        {
            get;
            set;
        }
        /// <summary>
        /// 是否只返回异常状态的维修单
        /// </summary>
        public bool Abnormal { get; set; } = false;
        #endregion
    }
}
