using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Full view of one repair order together with its store, device and log entries. C_ExamineBy,
    /// C_ExamineOn, C_CreateBy, D_CreateOn and DevCreateOn are non-nullable. An unset one therefore
    /// reads as its type's default value rather than null, for example DateTime.MinValue for the
    /// dates, so check for that before display.
    /// </summary>
    public class TmtnRepairOrderRecordDetailViewMode : BaseViewModel
    {
        /// <summary>
        /// 维修单ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 维修单名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 维修门店
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 维修内容
        /// </summary>
        public string C_RepairContent { get; set; }
        /// <summary>
        /// 审核人
        /// </summary>
        public Guid C_ExamineBy { get; set; }
        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime C_ExamineOn { get; set; }
        /// <summary>
        /// 运维模板CODE
        /// </summary>
        public string C_OpsTempCode { get; set; }
        /// <summary>
        /// 计划模板CODE
        /// </summary>
        public string C_PlanTempCode { get; set; }
        /// <summary>
        /// 维修模板CODE
        /// </summary>
        public string C_RepairTempCode { get; set; }
        /// <summary>
        /// 运行模板CODE
        /// </summary>
        public string C_RunTempCode { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string C_Url { get; set; }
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
        /// 维修单状态
        /// </summary>
        public string C_Status { get; set; }

        /// <summary>
        /// 门店照片
        /// </summary>
        public string DevStoreImage { get; set; }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string DevName { get; set; }
        /// <summary>
        ///设备编号 
        /// </summary>
        public string DevNumberCode { get; set; }
        /// <summary> 
        /// 设备照片
        /// </summary>
        public string DevTempImage { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateByName { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string LastUpdatedByName { get; set; }

        /// <summary>
        /// 生产厂商
        /// </summary>
        public string C_Manufacturer { get; set; }
        /// <summary>
        /// 已撰写运行参数
        /// </summary>
        public string C_Parameter { get; set; }
        /// <summary>
        /// 设备铭牌可识别文字
        /// </summary>
        public string C_Marker { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string StoreName { get; set; }
        /// <summary>
        /// 设备管理员
        /// </summary>
        public string DevManager { get; set; }
        /// <summary>
        /// 设备运维员
        /// </summary>
        public string DevOpser { get; set; }
        /// <summary>
        /// 运维日期
        /// </summary>
        public DateTime DevCreateOn { get; set; }

        /// <summary>
        /// Log entries of this order; each item's C_RepairCode equals this C_ID. The list is not
        /// initialised here, so it is null until assigned rather than empty.
        /// </summary>
        public IEnumerable<RepairOrderItemViewMode> RepairOrderRecordItems { get; set; }
    }

    /// <summary>
    /// Lightweight repair log entry for nesting inside detail views. It names the creator in
    /// CreateUserName, where TmtnRepairOrderItemViewModel uses CreateByName. As a result the
    /// serialised keys differ between the two types.
    /// </summary>
    public class RepairOrderItemViewMode
    {
        /// <summary>
        /// 维修记录ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 维修单ID
        /// </summary>
        public string C_RepairCode { get; set; }
        /// <summary>
        /// 维修记录
        /// </summary>
        public string C_RepairRecord { get; set; }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string C_Url { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserName { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 维修记录状态
        /// </summary>
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Maintenance counterpart of RepairOrderItemViewMode, used in devops detail views.
    /// C_SolidWaste keeps the waste and quantity list as one string.
    /// TmtnDevOpsRecordItemDetailViewMode.DevOpsRecordSolidWasteItems holds SolidWaste objects
    /// instead.
    /// </summary>
    public class DevOpsRecordItemViewMode
    {
        /// <summary>
        /// 运维记录ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 维修单ID
        /// </summary>
        public string C_RepairCode { get; set; }
        /// <summary>
        /// 运维记录
        /// </summary>
        public string C_Record { get; set; }
        /// <summary>
        /// 运维明细CODE
        /// </summary>
        public string C_SpotDevOpsContentCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserName { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 维修记录状态
        /// </summary>
        public string C_Status { get; set; }

        /// <summary>
        /// 废弃物和数量列表
        /// </summary>
        public string C_SolidWaste { get; set; }
    }

    /// <summary>
    /// Header of a repair detail view, made of store, device and logo data plus the log entries. It
    /// shares its device and store fields with TmtnDevOpsRecordItemDetailViewMode, so keep the two
    /// in step when adding a field to one.
    /// </summary>
    public class TmtnRepairOrderItemDetailViewMode
    {
        /// <summary>
        /// 维修单ID
        /// </summary>
        public string C_RepairCode { get; set; }
        /// <summary>
        /// 生产厂商
        /// </summary>
        public string C_Manufacturer { get; set; }
        /// <summary>
        /// 已撰写运行参数
        /// </summary>
        public string C_Parameter { get; set; }
        /// <summary>
        /// 设备铭牌可识别文字
        /// </summary>
        public string C_Marker { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string StoreName { get; set; }
        /// <summary>
        /// 设备管理员
        /// </summary>
        public string DevManager { get; set; }
        /// <summary>
        /// 设备运维员
        /// </summary>
        public string DevOpser { get; set; }
        /// <summary>
        /// 运维日期
        /// </summary>
        public DateTime DevCreateOn { get; set; }

        /// <summary>
        /// 维修门店LOGO
        /// </summary>
        public string C_Logo { get; set; }

        /// <summary>
        /// 维修记录
        /// </summary>
        public IEnumerable<RepairOrderItemViewMode> RepairOrderRecordItems { get; set; }
    }

    /// <summary>
    /// Same header as TmtnRepairOrderItemDetailViewMode, keyed by C_DevOpsCode instead of
    /// C_RepairCode. It holds maintenance entries and a waste tally list, and both lists stay null
    /// until assigned.
    /// </summary>
    public class TmtnDevOpsRecordItemDetailViewMode
    {
        /// <summary>
        /// 维修单ID
        /// </summary>
        public string C_DevOpsCode { get; set; }
        /// <summary>
        /// 生产厂商
        /// </summary>
        public string C_Manufacturer { get; set; }
        /// <summary>
        /// 已撰写运行参数
        /// </summary>
        public string C_Parameter { get; set; }
        /// <summary>
        /// 设备铭牌可识别文字
        /// </summary>
        public string C_Marker { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string StoreName { get; set; }
        /// <summary>
        /// 设备管理员
        /// </summary>
        public string DevManager { get; set; }
        /// <summary>
        /// 设备运维员
        /// </summary>
        public string DevOpser { get; set; }
        /// <summary>
        /// 运维日期
        /// </summary>
        public DateTime DevCreateOn { get; set; }

        /// <summary>
        /// 维修门店LOGO
        /// </summary>
        public string C_Logo { get; set; }

        /// <summary>
        /// 维修记录
        /// </summary>
        public IEnumerable<DevOpsRecordItemViewMode> DevOpsRecordItems { get; set; }

        /// <summary>
        /// 列表废弃物统计
        /// </summary>
        public List<SolidWaste> DevOpsRecordSolidWasteItems { get; set; }
    }

    /// <summary>
    /// Counts of repair orders per status. The properties are typed object, so any value can be
    /// assigned and is serialised by its runtime type. Callers cannot assume an int.
    /// </summary>
    public class RepairStatistics : BaseViewModel
    {
        /// <summary>
        /// 待审批数量
        /// </summary>
        public Object Approval { get; set; }

        /// <summary>
        /// 待确认数量
        /// </summary>
        public Object Confirm { get; set; }

        /// <summary>
        /// 维修中数量
        /// </summary>
        public Object RepairOn { get; set; }

        /// <summary>
        /// 已完结数量
        /// </summary>
        public Object Complete { get; set; }

        /// <summary>
        /// 被退回数量
        /// </summary>
        public Object Cancel { get; set; }

        /// <summary>
        /// 重修中数量
        /// </summary>
        public object RepairRework { get; set; }

        /// <summary>
        /// 维修完成待审批数量
        /// </summary>
        public object RepairCompleted { get; set; }
    }
}
