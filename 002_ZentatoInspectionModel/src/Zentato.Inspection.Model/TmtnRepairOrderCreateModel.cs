/*
 * Input for creating a repair order: name, store, content, reviewer, file path and remark. Unlike
 * the update and view models, the reviewer C_ExamineBy is a string here, not a Guid, and the model
 * carries no status or review time.
 */
using System.ComponentModel.DataAnnotations;
using Basic.Enums;

namespace Zentato.Inspection.Model
{
    public class TmtnRepairOrderCreateModel
    {
        /// <summary>
        /// 维修单名称
        /// </summary>
        [Display(Name = "维修单名称")]
        public string C_Name { get; set; }

        /// <summary>
        /// 维修门店
        /// </summary>
        [Display(Name = "维修门店")]
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 维修内容
        /// </summary>
        [Display(Name = "维修内容")]
        public string C_RepairContent { get; set; }

        /// <summary>
        /// 审核人
        /// </summary>
        [Display(Name = "审核人")]
        public string C_ExamineBy { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        [Display(Name = "文件路径")]
        public string C_Url { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")]
        public string C_Remark { get; set; }
    }
}
