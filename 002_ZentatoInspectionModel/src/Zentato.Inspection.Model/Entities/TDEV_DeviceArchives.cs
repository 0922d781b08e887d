using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_DeviceArchives实体
    /// </summary>
    public class TDEV_DeviceArchives
    {
        /// <summary>
        /// 授权码
        /// </summary>
        public string? C_LicenseCode { get; set; }

        /// <summary>
        /// 组织机构编码
        /// </summary>
        public Guid C_Code { get; set; }

        /// <summary>
        /// 组织机构名称
        /// </summary>
        public string? C_Name { get; set; }

        /// <summary>
        /// 简称
        /// </summary>
        public string? C_SName { get; set; }

        /// <summary>
        /// 全称
        /// </summary>
        public string? C_LName { get; set; }

        /// <summary>
        /// 级别
        /// </summary>
        public string? C_Level { get; set; }

        /// <summary>
        /// 上级组织机构编码
        /// </summary>
        public Guid? C_ParentCode { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string? C_Type { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string? C_Phone { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string? C_Linker { get; set; }

        /// <summary>
        /// GIS位置
        /// </summary>
        public string? C_GIS { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int? I_Sort { get; set; }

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

        /// <summary>
        /// The initializer already gives each new instance a non-empty Guid. EF Core sends a
        /// non-default value set on a store-generated key instead of letting the database produce
        /// one. The database value is used only when C_ID is reset to Guid.Empty before insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid C_ID { get; set; } = Guid.NewGuid();
    }
}
