using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Repair log entry as returned to callers. FilePaths and CreateByName have no field in the
    /// create model. DevOpsRecordSolidWaste is a single SolidWaste, unlike the list on
    /// TmtnDevOpsRecordItemDetailViewMode. Unset references stay null.
    /// </summary>
    public class TmtnRepairOrderItemViewModel : BaseViewModel
    {
        /// <summary>
        /// 维修记录ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 维修单ID
        /// </summary>
        public string C_RepairCode { get; set; }
        /// <summary>
        /// 维修记录
        /// </summary>
        public string C_RepairRecord { get; set; }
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

        /// <summary>
        /// 上传文件
        /// </summary>
        public IList<string> FilePaths { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateByName { get; set; }

        /// <summary>
        /// 关联巡检传上来的废弃物列表
        /// </summary>
        public SolidWaste DevOpsRecordSolidWaste { get; set; }
        
    }
}
