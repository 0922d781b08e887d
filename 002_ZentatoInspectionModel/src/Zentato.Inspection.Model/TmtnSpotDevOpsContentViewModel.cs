using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Stored link between a spot and a maintenance item. C_CreateBy and D_CreateOn are
    /// non-nullable, so they always hold a value. The last-update pair is nullable.
    /// </summary>
    public class TmtnSpotDevOpsContentViewModel : BaseViewModel
    {
        /// <summary>
        /// 巡检点设备明细CODE
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 巡检点明细CODE
        /// </summary>
        public string C_SpotCode { get; set; }

        /// <summary>
        /// 维护明细CODE
        /// </summary>
        public string C_DevOpsContentCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// 更新人
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }

    }
}
