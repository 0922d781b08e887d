using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// I_Sort is a plain int here but int? in the create and update models, so an unset sort reads
    /// as 0 in a view. I_Cycle stays nullable, so a missing polling cycle shows as null, not 0.
    /// </summary>
    public class TdevDeviceTempOpsContentViewModel : BaseViewModel
    {
        /// <summary>
        /// Id
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 设备型号编码
        /// </summary>
        public string C_DevTempCode { get; set; }

        /// <summary>
        /// 类型（字典表）
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 报警等级（字典表）
        /// </summary>
        public string C_AlarmLevel { get; set; }

        /// <summary>
        /// 轮询周期
        /// </summary>
        public int? I_Cycle { get; set; }

        /// <summary>
        /// 顺序
        /// </summary>
        public int I_Sort { get; set; }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string C_Number { get; set; }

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
        /// 状态
        /// </summary>
        public string C_Status { get; set; }
    }
}
