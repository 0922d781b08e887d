/*
 * View models for inspection content and patrol regions carry the key and the audit fields, while
 * the region and route update models carry only editable fields. Because InspectionProfile maps
 * the update models one way into the entities, the members they lack are left as the destination
 * entity has them. The audit fields differ in type between these view models: content uses Guid
 * creators with a nullable last-update time, and region uses string creators with a non-nullable
 * last-update time.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检内容
    /// </summary>
    public class TispContentViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public string C_StoreCode { get; set; }
        public string C_Name { get; set; }
        public string C_AlarmLevel { get; set; }
        public int? I_Sort { get; set; }
        public string C_Number { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// 巡更区域
    /// </summary>
    public class TispRegionViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// Here the creator and last updater are strings, unlike the Guid fields in
        /// TispContentViewModel.
        /// </summary>
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public DateTime D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    public class TispRegionUpdateViewModel
    {
        public string C_Name { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Remark { get; set; }
    }

    public class TispRouteUpdateViewModel
    {
        public string C_StoreCode { get; set; }
        public string C_Name { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Remark { get; set; }
    }
}
