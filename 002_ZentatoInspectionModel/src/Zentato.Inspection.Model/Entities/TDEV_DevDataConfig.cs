using System;

namespace Zentato.Inspection.Model.Entities
{

    /// <summary>
    /// TDEV_DevDataConfig实体
    /// </summary>
    public class TDEV_DevDataConfig
    {
        /// <summary>
        /// 采集项编码
        /// </summary>
        public string? C_Code { get; set; }

        /// <summary>
        /// 采集项名称
        /// </summary>
        public string? C_Name { get; set; }

        /// <summary>
        /// 采集间隔
        /// </summary>
        public int I_Interval { get; set; }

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
        /// Declared virtual so that EF Core lazy-loading proxies can override it when they are
        /// enabled. Otherwise it stays null until loaded through Include or an explicit load.
        /// </summary>
        public virtual TSYS_User? C_CreateByNavigation { get; set; }
        /// <summary>
        /// C_LastUpdatedBy is nullable, so this navigation can be null even after loading when the
        /// row was never updated.
        /// </summary>
        public virtual TSYS_User? C_LastUpdatedByNavigation { get; set; }
    }
}
