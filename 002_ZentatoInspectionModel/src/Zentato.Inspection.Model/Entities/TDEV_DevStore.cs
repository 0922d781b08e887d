using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_DevStore实体
    /// </summary>
    public class TDEV_DevStore
    {
        /// <summary>
        /// The key has no default and must be assigned before insert. The 50-character cap matches
        /// the C_DevStoreCode fields in the other entities, so a longer ID could not be referenced
        /// from them. C_RunTempCode, C_PlanTempCode, C_ContractNumber, C_RunSpotConfig,
        /// C_UserConfig and C_RunRecord carry no MaxLength, so any limit comes from the column
        /// mapping. The JSON formats described for C_RunSpotConfig and C_UserConfig are plain
        /// strings here, and nothing in this class parses or checks them. C_Status starts as "1"
        /// and holds a single character. I_Sort defaults to 0 when not set.
        /// </summary>
        [Key]
        [MaxLength(50)]
        public string? C_ID { get; set; }

        /// <summary>
        /// 台帐编码
        /// </summary>
        [MaxLength(100)]
        [Required]
        public string? C_Name { get; set; }

        /// <summary>
        /// 设备模板编码
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string? C_DevTempCode { get; set; }

        /// <summary>
        /// 机器编码
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string? C_StoreCode { get; set; }

        /// <summary>
        /// 机器编号
        /// </summary>
        [MaxLength(50)]
        public string? C_NumberCode { get; set; }

        /// <summary>
        /// 设备运营内容模板编码
        /// </summary>
        [MaxLength(50)]
        public string? C_OpsTempCode { get; set; }

        /// <summary>
        /// 返修内容模板编码
        /// </summary>
        [MaxLength(50)]
        public string? C_RepairTempCode { get; set; }

        /// <summary>
        /// 运行内容模板编码
        /// </summary>
        public string? C_RunTempCode { get; set; }

        /// <summary>
        /// 巡检计划内容模板编码
        /// </summary>
        public string? C_PlanTempCode { get; set; }

        /// <summary>
        /// 合同编号
        /// </summary>
        public string? C_ContractNumber { get; set; }

        /// <summary>
        /// 设备投运日期
        /// </summary>
        public DateTime? D_DevOpsStart { get; set; }

        /// <summary>
        /// 设备报废日期
        /// </summary>
        public DateTime? D_DevOpsEnd { get; set; }

        /// <summary>
        /// 设备二维码地址
        /// </summary>
        public string? C_DevQRUrl { get; set; }

        /// <summary>
        /// GPS位置
        /// </summary>
        public string? C_GPS { get; set; }

        /// <summary>
        /// 运行数据配置
        ///格式{“WaterLevel”:[{"BPCode":"xxx","PartCode":"xxx","Identity":"xxx"},{"BPCode":"xxx","PartCode":"xxx","Identity":"xxx"}]}，
        ///例：JSON内JSON 水质-》浊度1，浊度2；水质-》TP1，TP2
        /// </summary>
        public string? C_RunSpotConfig { get; set; }

        /// <summary>
        /// 配置用户和点信息权限数据：
        /// {
        ///    "ReadWrite":[{"Code":"用户或组织机构编码","Point":"点位或子节点1;点位或子节点2","Type":""}],
        ///    "Readonly" :[{"Code":"用户或组织机构编码","Point":"点位或子节点1;点位或子节点2","Type":""}]
        /// }
        /// </summary>
        public string? C_UserConfig { get; set; }

        /// <summary>
        /// Url
        /// </summary>
        [MaxLength(255)]
        public string? C_Url { get; set; }

        /// <summary>
        /// StaticUrl
        /// </summary>
        [MaxLength(255)]
        public string? C_StaticUrl { get; set; }

        /// <summary>
        /// 档案记录
        /// </summary>
        public string? C_RunRecord { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Display(Name = "备注")]
        [MaxLength(1024)]
        public string? C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        [Display(Name = "创建人")]
        [Required]
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Display(Name = "创建时间")]
        [Required]
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 更新者
        /// </summary>
        [Display(Name = "更新者")]
        public Guid? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [Display(Name = "更新时间")]
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int I_Sort { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [Display(Name = "状态")]
        [Required]
        [MaxLength(1)]
        public string C_Status { get; set; } = "1";
    }
}
