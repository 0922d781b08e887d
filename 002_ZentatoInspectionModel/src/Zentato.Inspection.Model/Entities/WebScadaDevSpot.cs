/*
 * Describes one device parameter bound into a Scada page. C_ControlID and C_DevSpotCode tie it to
 * a control and a device point under C_DevCode, and C_Type sets its kind. Optional fields give a
 * formula, group, unit, box spot and box number.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// Scada页面模版/设备参数
    /// </summary>
    public class TDEV_WebScadaDevSpot
    {
        [Key] //添加主键
        [MaxLength(50)]
        public string C_ID { get; set; }
        [MaxLength(100)]
        [Required]
        public string C_Name { get; set; }
        [MaxLength(50)]
        [Required]
        public string C_DevCode { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_ControlID { get; set; }
        [Required]
        [MaxLength(50)]
        public string C_DevSpotCode { get; set; }
        /// <summary>
        /// 01 普通测点
        /// c 计算参数
        /// x 系统参数
        /// </summary>
        [MaxLength(1)]
        public string C_Type { get; set; }
        /// <summary>
        /// The formula text can be up to 1024 characters; nothing in this class checks it against
        /// C_Type.
        /// </summary>
        [MaxLength(1024)]
        public string C_CalFormula { get; set; }
        [MaxLength(50)]
        public string C_GroupName { get; set; }
        [MaxLength(50)]
        public string C_UnitName { get; set; }
        [MaxLength(50)]
        public string C_BoxSpot { get; set; }
        [MaxLength(50)]
        public string C_BoxNo { get; set; }
        [MaxLength(50)]
        public string C_StoreCode { get; set; }

        /// <summary>
        /// I_Sort is a non-nullable int, so parameters without an order all sort as 0.
        /// </summary>
        public int I_Sort { get; set; }
        /// <summary>
        /// C_Run holds at most one character and has no default, so it is null on new objects.
        /// </summary>
        [MaxLength(1)]
        public string C_Run { get; set; }
        [Display(Name = "备注")]
        [MaxLength(1024)]
        public string C_Remark { get; set; }
        [Display(Name = "创建人")]
        [Required]
        public Guid C_CreateBy { get; set; }
        [Display(Name = "创建时间")]
        [Required]
        public DateTime D_CreateOn { get; set; }
        [Display(Name = "更新者")]
        public Guid? C_LastUpdatedBy { get; set; }
        [Display(Name = "更新时间")]
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// New rows start with status "1". The next property, C_Public, also starts as "1", which
        /// its doc comment ties to calculation on the server.
        /// </summary>
        [Display(Name = "状态")]
        [Required]
        [MaxLength(1)]
        public string C_Status { get; set; } = "1";
        /// <summary>
        /// 计算参数 1  服务端  2 Scada
        /// </summary>
        [Required]
        [MaxLength(1)]
        public string C_Public { get; set; } = "1";
        /// <summary>
        /// 是否历史趋势测点 1 是
        /// </summary>
        [MaxLength(1)]
        public string C_IsHisTrend { get; set; }
    }
}
