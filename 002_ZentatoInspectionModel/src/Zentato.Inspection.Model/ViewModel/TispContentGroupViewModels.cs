/*
 * Defines request and response shapes for inspection contents, content groups and the links
 * between groups and contents. The full group view model mirrors a group row with its audit
 * fields. The update and create models carry only editable fields, with no ID or audit columns.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 修改巡检内容
    /// </summary>
    public class TispContentUpdateViewModel
    {
        public string C_Name { get; set; }
        public string C_AlarmLevel { get; set; }
        /// <summary>
        /// Nullable, so a missing sort order stays null instead of becoming 0.
        /// </summary>
        public int? I_Sort { get; set; }
        public string C_Number { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// 巡检内容分组
    /// </summary>
    public class TispContentGroupViewModel : BaseViewModel
    {
        public Guid G_ID { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public int I_Type { get; set; }
        public string C_PatrolItem { get; set; }
        public Guid G_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// The last-update pair is nullable, so a group that was never edited can carry no editor
        /// and no time.
        /// </summary>
        public Guid? G_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// 修改巡检内容分组
    /// </summary>
    public class TispContentUpdateGroupViewModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// Not nullable, unlike I_Sort: if the caller leaves it out, it is 0.
        /// </summary>
        public int I_Type { get; set; }
        public string C_PatrolItem { get; set; }
    }

    /// <summary>
    /// 巡检内容分组项目
    /// </summary>
    public class TispContentGroupItemViewModel : BaseViewModel
    {
        public Guid G_ID { get; set; }
        /// <summary>
        /// The two Guid codes tie one content to one group.
        /// </summary>
        public Guid G_ContentGroupCode { get; set; }
        public Guid G_ContentCode { get; set; }
    }

    /// <summary>
    /// 添加巡检内容分组项目
    /// </summary>
    public class TispContentGroupItemCreateViewModel
    {
        public Guid G_ContentGroupCode { get; set; }
        public Guid G_ContentCode { get; set; }
    }
}
