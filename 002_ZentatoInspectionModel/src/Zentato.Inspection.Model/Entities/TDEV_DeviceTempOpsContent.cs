using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_DeviceTempOpsContent实体
    /// </summary>
    public class TDEV_DeviceTempOpsContent
    {
        /// <summary>
        /// No length or required attributes are declared, so the only limits are those of the
        /// column mapping. I_Sort and I_Cycle are nullable, so code that orders by I_Sort must
        /// decide where unset rows go. C_Number links to an instruction by string value.
        /// </summary>
        [Key]
        public string? C_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string? C_Name { get; set; }

        /// <summary>
        /// 设备模板编码
        /// </summary>
        public string? C_DevTempCode { get; set; }

        /// <summary>
        /// 类型；关联字典
        /// </summary>
        public string? C_Type { get; set; }

        /// <summary>
        /// 报警等级：关联字典
        /// </summary>
        public string? C_AlarmLevel { get; set; }

        /// <summary>
        /// 周期
        /// </summary>
        public int? I_Cycle { get; set; }

        /// <summary>
        /// 序号 数字越大越优先
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 绑定的 指令编码
        /// </summary>
        public string? C_Number { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string? C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 更新者
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string? C_Status { get; set; }
    }
}
