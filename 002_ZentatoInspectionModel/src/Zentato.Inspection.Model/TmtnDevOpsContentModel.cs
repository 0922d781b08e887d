using System;

namespace Zentato.Inspection.Model
{
    #region 创建实体

    /// <summary>
    /// 设备检修内容表创建实体
    /// </summary>
    public class TmtnDevOpsContentCreateModel
    {
        /// <summary>
        /// 设备检修项目名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 告警等级 1 快捷 2一般 3重要
        /// </summary>
        public string C_AlarmLevel { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int I_Sort { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string C_Number { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
    }
    #endregion

    #region 搜索实体
    /// <summary>
    /// 设备检修内容表搜索实体
    /// </summary>
    public class TmtnDevOpsContentSearchModel : BaseSearchModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 设备检修项目名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除
        /// </summary>
        public string C_Status { get; set; }
    }
    #endregion

    #region 更新实体
    /// <summary>
    /// 设备检修内容表更新实体
    /// </summary>
    public class TmtnDevOpsContentUpdateModel
    {
        /// <summary>
        /// 设备检修项目名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 告警等级 1 快捷 2一般 3重要
        /// </summary>
        public string C_AlarmLevel { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int I_Sort { get; set; }
        /// <summary>
        /// 编号
        /// </summary>
        public string C_Number { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除
        /// </summary>
        public string C_Status { get; set; }
    }
    #endregion

    #region 视图实体
    /// <summary>
    /// 设备检修内容表视图实体
    /// </summary>
    public class TmtnDevOpsContentViewModel : BaseViewModel
    {
        #region 基础属性
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 设备检修项目名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 告警等级 1 快捷 2一般 3重要
        /// </summary>
        public string C_AlarmLevel { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int I_Sort { get; set; }
        /// <summary>
        /// 编号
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
        /// 最后更新人
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除
        /// </summary>
        public string C_Status { get; set; }

        #endregion
    }
    #endregion
}
