using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Repair order as listed, with the creator name and uploaded file paths added to the stored
    /// fields. C_ExamineOn is non-nullable, so an unset review time reads as DateTime.MinValue.
    /// C_LastUpdatedBy and D_LastUpdatedOn are nullable and may be null.
    /// </summary>
    public class TmtnRepairOrderViewModel : BaseViewModel
    {
        /// <summary>
        /// 维修单ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 维修单名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 维修门店
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 维修内容
        /// </summary>
        public string C_RepairContent { get; set; }
        /// <summary>
        /// 审核人
        /// </summary>
        public Guid C_ExamineBy { get; set; }
        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime C_ExamineOn { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string C_Url { get; set; }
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
        /// 维修单状态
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
    }
}
