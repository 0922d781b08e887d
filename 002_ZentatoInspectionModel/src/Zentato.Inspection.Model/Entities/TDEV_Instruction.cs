using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_Instruction实体
    /// </summary>
    public class TDEV_Instruction
    {
        /// <summary>
        /// The public parameterless constructor lets EF Core and serializers create instances. The
        /// audit fields C_CreateBy and C_LastUpdatedBy are strings here, unlike the Guid fields in
        /// the other entities, so user IDs must be converted when compared across them. C_Status
        /// starts as "1" but may still be set to null.
        /// </summary>
        public TDEV_Instruction()
        {
        }

        /// <summary>
        /// 指令编码
        /// </summary>
        [Key]
        public string? C_ID { get; set; }

        /// <summary>
        /// 指令名称
        /// </summary>
        public string? C_Name { get; set; }

        /// <summary>
        /// 指令编号
        /// </summary>
        public string? C_Number { get; set; }

        /// <summary>
        /// 采集协议
        /// </summary>
        public string? C_Protocol { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public string? C_Params { get; set; }

        /// <summary>
        /// 编辑器盒子编号
        /// </summary>
        public string? C_BoxCode { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string? C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string? C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 创建者
        /// </summary>
        public string? C_Creator { get; set; }

        /// <summary>
        /// 更新者
        /// </summary>
        public string? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 修改者
        /// </summary>
        public string? C_Modifier { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string? C_Status { get; set; } = "1";
    }
}
