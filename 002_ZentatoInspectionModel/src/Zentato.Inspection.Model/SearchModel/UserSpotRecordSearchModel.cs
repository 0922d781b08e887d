/*
 * Holds per-user spot-record filters by user, an inspection flag, store and a date range.
 */
using System;

namespace Zentato.Inspection.Model.SearchModel
{
    /// <summary>
    /// 个人巡视记录 模糊查询Model类
    /// </summary>
    public class UserSpotRecordSearchModel : BaseSearchModel
    {
        /// <summary>
        /// userId, bInspection, start and end are value types, so they are never null.
        /// </summary>
        public Guid userId { get; set; }

        public bool bInspection { get; set; }

        public DateTime start { get; set; }

        public DateTime end { get; set; }

        /// <summary>
        /// 运营公司
        /// </summary>
        public string C_StoreCode { get; set; }
    }
}
