using System;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_Device实体
    /// </summary>
    public class TDEV_Device
    {
        /// <summary>
        /// The public parameterless constructor lets EF Core and serializers create instances.
        /// D_ProdDate is a string here but a DateTime? in TDEV_DeviceTemplate. I_ValiDays is a
        /// string here but an int? there. Copying between the two therefore needs parsing and
        /// formatting.
        /// </summary>
        public TDEV_Device()
        {
        }

        /// <summary>
        /// 设备档案编码
        /// </summary>
        public string? C_Code { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string? C_Name { get; set; }

        /// <summary>
        /// 产品类型编码
        /// </summary>
        public Guid C_ProductCode { get; set; }

        /// <summary>
        /// 出厂编码
        /// </summary>
        public string? C_MachineCode { get; set; }

        /// <summary>
        /// 出厂标号
        /// </summary>
        public string? C_Marker { get; set; }

        /// <summary>
        /// 生产日期
        /// </summary>
        public string? D_ProdDate { get; set; }

        /// <summary>
        /// 生产区域
        /// </summary>
        public string? C_ProdArea { get; set; }

        /// <summary>
        /// 性能参数
        /// </summary>
        public string? C_PerformanceParameter { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string? C_Category { get; set; }

        /// <summary>
        /// 制造商
        /// </summary>
        public string? C_Manufacturer { get; set; }

        /// <summary>
        /// 关联图片路径
        /// </summary>
        public string? C_ImagePath { get; set; }

        /// <summary>
        /// 关联图标路径
        /// </summary>
        public string? C_IconPath { get; set; }

        /// <summary>
        /// 关联参数信息
        /// </summary>
        public string? C_Parameter { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string? C_Contacts { get; set; }

        /// <summary>
        /// 联系人电话
        /// </summary>
        public string? C_ContactPhone { get; set; }

        /// <summary>
        /// 官网地址
        /// </summary>
        public string? C_OfficialWebsiteUrl { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public string? I_ValiDays { get; set; }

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
        /// Declared virtual so that EF Core lazy-loading proxies can override it when enabled.
        /// Otherwise it stays null until loaded explicitly or through Include.
        /// </summary>
        public virtual TSYS_User? C_CreateByNavigation { get; set; }
        /// <summary>
        /// Null when not loaded, and also when C_LastUpdatedBy is null.
        /// </summary>
        public virtual TSYS_User? C_LastUpdatedByNavigation { get; set; }
    }
}
