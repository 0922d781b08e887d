using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{

    #region 创建实体
    /// <summary>
    /// 设备操作记录创建实体
    /// </summary>
    public class TmtnDevOperateRecordCreateModel
    {
        /// <summary>
        /// 测点编号 5101_0311
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 操作记录
        /// </summary>
        public string C_Record { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
    }
    #endregion

    #region 搜索实体
    /// <summary>
    /// 设备操作记录搜索实体
    /// </summary>
    public class TmtnDevOperateRecordSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 唯一标识GUID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 测点编号 5101_0311
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 操作记录
        /// </summary>
        public string C_Record { get; set; }

    }
    #endregion

    #region 更新实体
    /// <summary>
    /// 设备操作记录更新实体
    /// </summary>
    public class TmtnDevOperateRecordUpdateModel
    {
        /// <summary>
        /// 测点编号 5101_0311
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 操作记录
        /// </summary>
        public string C_Record { get; set; }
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
    /// 设备操作记录视图实体
    /// </summary>
    public class TmtnDevOperateRecordViewModel : BaseViewModel
    {
        #region 基础属性
        /// <summary>
        /// 唯一标识GUID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 测点编号 5101_0311
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 操作记录
        /// </summary>
        public string C_Record { get; set; }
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

    #region 工单记录详细信息视图模型
    /// <summary>
    /// 工单记录详细信息视图模型
    /// </summary>
    public class TmtnDevOperateRecordDetailViewMode
    {

        /// <summary>
        /// 工单号
        /// </summary>
        public string C_RepairCode { get; set; }

        /// <summary>
        /// 设备生产厂家
        /// </summary>
        public string C_Manufacturer { get; set; }

        /// <summary>
        /// 设备参数 载频:5ACH 输入电平:0dBm 输出功率:2×30W 电源供给:AC 220V/50HZ
        /// </summary>
        public string C_Parameter { get; set; }

        /// <summary>
        /// 标识(图片或图标)
        /// </summary>
        public string C_Marker { get; set; }

        /// <summary>
        /// 仓库名
        /// </summary>
        public string StoreName { get; set; }

        /// <summary>
        /// 负责人
        /// </summary>
        public string DevManager { get; set; }

        /// <summary>
        /// 检修人
        /// </summary>
        public string? DevOpser { get; set; }

        /// <summary>
        /// 日计划生成的那一刻的时间
        /// </summary>
        public DateTime DevCreateOn { get; set; }

        /// <summary>
        /// 设备型号
        /// </summary>
        public string C_Logo { get; set; }

        /// <summary>
        /// 维修工单多条记录信息
        /// </summary>
        public IEnumerable<DevOperateRecordViewMode> RepairOrderRecordItems { get; set; }

    }
    #endregion

    #region 工单检测记录信息
    /// <summary>
    /// 工单检测记录信息
    /// </summary>
    public class DevOperateRecordViewMode
    {

        /// <summary>
        /// 工单记录主表ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 工单单号
        /// </summary>
        public string C_RepairCode { get; set; }
        /// <summary>
        /// 检测记录
        /// </summary>
        public string C_RepairRecord { get; set; }
        /// <summary>
        /// 资源URL
        /// </summary>
        public string C_Url { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 检测人：创建人
        /// </summary>
        public string CreateUserName { get; set; }
        /// <summary>
        /// 完成时间:创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 4已审核
        /// </summary>
        public string C_Status { get; set; }
    }
    #endregion
    #endregion
}
