using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    #region 创建实体
    /// <summary>
    /// 设备检修记录表创建实体
    /// </summary>
    public class TmtnDevOpsCreateModel
    {
        /// <summary>
        /// 检修名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 检查人
        /// </summary>
        public string C_ExamineBy { get; set; }
        /// <summary>
        /// 检查时间
        /// </summary>
        public string C_ExamineOn { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
    }
    #endregion

    #region 创建实体
    /// <summary>
    /// 设备检修记录表创建实体
    /// </summary>
    public class TmtnDevOpsRecordCreateModel
    {
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotDevOpsContentCode { get; set; }
        /// <summary>
        /// 记录
        /// </summary>
        public string C_Record { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 图片文件名
        /// </summary>
        public IList<string> FilePaths { get; set; }

        /// <summary>
        /// File names sent alongside FilePaths. Nothing here ties the two lists together, so code
        /// that pairs them by index must cope with different lengths or a null list.
        /// </summary>
        public IList<string> FileNames { get; set; }

        /// <summary>
        /// 备品备件使用记录
        /// </summary>
        public SolidWaste DevOpsRecordSolidWaste { get; set; }
    }

    /// <summary>
    /// 备品备件使用记录
    /// </summary>
    public class SolidWaste
    {
        /// <summary>
        /// 名称及规格
        /// </summary>
        public string NameSpecification { get; set; }
        /// <summary>
        /// 领料规格数量
        /// </summary>
        public string SpecificationNumber { get; set; }
        /// <summary>
        /// 领料规格数量单位
        /// </summary>
        public string SpecificationUnit { get; set; }
        /// <summary>
        /// 消耗数量
        /// </summary>
        public string SolidWasteNumber { get; set; }
        /// <summary>
        /// 消耗数量单位
        /// </summary>
        public string SolidWasteUnit { get; set; }
        /// <summary>
        /// 退库数量
        /// </summary>
        public string DropNumber { get; set; }
        /// <summary>
        /// 退库数量单位
        /// </summary>
        public string DropUnit { get; set; }
    }

    /// <summary>
    /// 设备检修记录列表创建实体
    /// </summary>
    public class TmtnDevOpsRecordListCreateModel
    {
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 检修名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 检查人
        /// </summary>
        public string C_ExamineBy { get; set; }
        /// <summary>
        /// 检查时间
        /// </summary>
        public string C_ExamineOn { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 检修记录列表
        /// </summary>
        public IEnumerable<TmtnDevOpsRecordCreateModel> TmtnRecordItemList { get; set; }
    }

    /// <summary>
    /// 设备检修记录列表更新实体
    /// </summary>
    public class TmtnDevOpsRecordListUpdataModel
    {
        /// <summary>
        /// 工单号
        /// </summary>
        public string C_DevOpsCode { get; set; }
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 检修名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 检查人
        /// </summary>
        public string C_ExamineBy { get; set; }
        /// <summary>
        /// 检查时间
        /// </summary>
        public string C_ExamineOn { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }
        /// <summary>
        /// 检修记录列表
        /// </summary>
        public IEnumerable<TmtnDevOpsRecordCreateModel> TmtnRecordItemList { get; set; }
    }
    #endregion

    #region 搜索实体
    /// <summary>
    /// 设备检修记录表搜索实体
    /// </summary>
    public class TmtnDevOpsRecordSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotDevOpsContentCode { get; set; }
        /// <summary>
        /// 记录
        /// </summary>
        public string C_Record { get; set; }
    }

    /// <summary>
    /// 设备检修记录表搜索实体
    /// </summary>
    public class TmtnDevOpsSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 检修名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 检查人
        /// </summary>
        public string C_ExamineBy { get; set; }
        /// <summary>
        /// 检查时间
        /// </summary>
        public DateTime? C_ExamineOn { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }
    }
    #endregion
    #region 设备检修工单列表
    /// <summary>
    /// 设备检修工单列表
    /// </summary>
    public class TmtnDevOpsOrderSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 仓库所属派出所编号
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }
}
    #endregion

    #region 设备检修工单列表
    /// <summary>
    /// 设备检修工单列表
    /// </summary>
    public class DevOpsItemSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }      
    }
    #endregion

    #region 设备检修工单列表
    /// <summary>
    /// 设备检修工单列表
    /// </summary>
    public class TmtnDevOpsOrderRecordSearchModel : BaseSearchModel
    {
        /// <summary>
        /// The backing field adds no logic, so C_UserID behaves like an auto-property.
        /// </summary>
        private string userID;
        /// <summary>
        /// 设备检修人表主键ID
        /// </summary>
        public string C_UserID { get => userID; set => userID = value; }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string C_SpotID { get; set; }
        /// <summary>
        /// 仓库ID
        /// </summary>
        public string C_AreaCode { get; set; }
        /// <summary>
        /// Start is a non-nullable DateTime. When it is not sent it stays DateTime.MinValue, so a
        /// filter cannot tell "not given" apart from that value.
        /// </summary>
        private DateTime start;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime Start { get => start; set => start = value; }
        /// <summary>
        /// End has the same rule as Start: when it is not sent it is DateTime.MinValue, not null.
        /// </summary>
        private DateTime end;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime End { get => end; set => end = value; }

        /// <summary>
        /// 派出所
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 是否异常
        /// </summary>
        public bool Abnormal { get; set; } = false;
    }
    #endregion

    #region 设备检修工单列表
    /// <summary>
    /// 设备检修工单列表
    /// </summary>
    public class TmtnDevOpsRecordDetailSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 工单号
        /// </summary>
        public string C_DevOpsCode { get; set; }
        /// <summary>
        /// The backing field adds no logic, so C_UserID behaves like an auto-property.
        /// </summary>
        private string userID;
        /// <summary>
        /// 设备检修人表主键ID
        /// </summary>
        public string C_UserID { get => userID; set => userID = value; }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string C_SpotID { get; set; }
        /// <summary>
        /// 仓库ID
        /// </summary>
        public string C_AreaCode { get; set; }
        /// <summary>
        /// When Start is not sent it stays DateTime.MinValue. This model has no nullable form of
        /// it.
        /// </summary>
        private DateTime start;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime Start { get => start; set => start = value; }
        /// <summary>
        /// When End is not sent it stays DateTime.MinValue, so a range filter on it needs an
        /// explicit check.
        /// </summary>
        private DateTime end;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime End { get => end; set => end = value; }

        /// <summary>
        /// 派出所
        /// </summary>
        public string? C_StoreCode { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 是否异常
        /// </summary>
        public bool Abnormal { get; set; } = false;
        /// <summary>
        /// 是否有备品备件
        /// </summary>
        public bool bSolidWaste { get; set; } = false;
    }
    #endregion

    /// <summary>
    /// 设备检修工单列表
    /// </summary>
    public class TmtnDevOpsDetailSearchModel : BaseSearchModel
    {
        /// <summary>
        /// The backing field adds no logic, so C_UserID behaves like an auto-property.
        /// SendDevOpsToEmailModel inherits it with every other filter here.
        /// </summary>
        private string userID;
        /// <summary>
        /// 设备检修人表主键ID
        /// </summary>
        public string C_UserID { get => userID; set => userID = value; }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string C_SpotID { get; set; }
        /// <summary>
        /// 仓库ID
        /// </summary>
        public string C_AreaCode { get; set; }
        /// <summary>
        /// When Start is not sent it stays DateTime.MinValue. SendDevOpsToEmailModel inherits it.
        /// </summary>
        private DateTime start;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime Start { get => start; set => start = value; }
        /// <summary>
        /// When End is not sent it stays DateTime.MinValue. SendDevOpsToEmailModel inherits it.
        /// </summary>
        private DateTime end;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime End { get => end; set => end = value; }
        /// <summary>
        /// 派出所
        /// </summary>
        public string? C_StoreCode { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
		public string? C_Status { get; set; }

        /// <summary>
        /// 工单ID
        /// </summary>
        public string C_DevOpsCode { get; set; }

        /// <summary>
        /// 工单状态 待检测、待验收
        /// </summary>
		public string? DevOpsStatus { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 是否异常
        /// </summary>
        public bool Abnormal { get; set; } = false;
    }

    #region 设备检修工单列表
    /// <summary>
    /// 通知模型
    /// </summary>
    public class SendDevOpsToEmailModel : TmtnDevOpsDetailSearchModel
    {
        /// <summary>
        /// 派出所/换综所
        /// </summary>
        public string DevName { get; set; }

        /// <summary>
        /// 邮件地址
        /// </summary>
        public List<string> Mails { get; set; }
    }
    #endregion

    #region 更新实体
    /// <summary>
    /// 设备检修记录表更新实体
    /// </summary>
    public class TmtnDevOpsUpdateModel
    {
        /// <summary>
        /// Work order name. This update model has no examiner or examine time, so those fields
        /// cannot be changed through it.
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 仓库名
        /// </summary>
        public string C_DevStoreName { get; set; }
    }

    /// <summary>
    /// 设备检修记录表更新实体
    /// </summary>
    public class TmtnDevOpsRecordUpdateModel
    {
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotDevOpsContentCode { get; set; }
        /// <summary>
        /// 记录
        /// </summary>
        public string C_Record { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }
    }
    #endregion

    #region 视图实体
    /// <summary>
    /// 设备检修记录表视图实体
    /// </summary>
    public class TmtnDevOpsViewModel : BaseViewModel
    {
        #region 基础属性
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 检修名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 检查人
        /// </summary>
        public string C_ExamineBy { get; set; }
        /// <summary>
        /// 检查时间
        /// </summary>
        public string C_ExamineOn { get; set; }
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
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }
        /// <summary>
        /// Image paths of the work order. Nothing initialises the list, so it stays null unless it
        /// is filled.
        /// </summary>
        public IList<string> FilePaths { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 仓库名
        /// </summary>
        public string C_DevStoreName { get; set; }
        #endregion
    }
    #endregion

    #region 视图实体
    /// <summary>
    /// 设备检修记录表视图实体
    /// </summary>
    public class TmtnDevOpsRecordViewModel : BaseViewModel
    {
        #region 基础属性
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotDevOpsContentCode { get; set; }
        /// <summary>
        /// 工单编码
        /// </summary>
        public string C_DevOpsCode { get; set; }
        /// <summary>
        /// 记录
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
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }

        #endregion
    }
    #endregion
    #region 视图实体
    /// <summary>
    /// 设备检修记录表视图实体
    /// </summary>
    public class TmtnDevOpsDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// 工单号
        /// </summary>
        public string C_DevOpsCode { get; set; }
        /// <summary>
        /// 相关仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 相关仓库名称
        /// </summary>
        public string DevStoreName { get; set; }
        /// <summary>
        /// 相关仓库编号
        /// </summary>
        public string DevStoreNumberCode { get; set; }
        /// <summary>
        /// 日工单模板ID
        /// </summary>
        public string C_OpsTempCode { get; set; }
        /// <summary>
        /// 季工单模块ID
        /// </summary>
        public string C_PlanTempCode { get; set; }
        /// <summary>
        /// 维修工单模块ID
        /// </summary>
        public string C_RepairTempCode { get; set; }
        /// <summary>
        /// 启动工单模块ID
        /// </summary>
        public string C_RunTempCode { get; set; }

        /// <summary>
        /// 设备检修项目名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 设备编号
        /// </summary>
        public string C_Number { get; set; }
        /// <summary>
        /// 设备位置
        /// </summary>
        public string C_Position { get; set; }
        /// <summary>
        /// 设备二维码标签
        /// </summary>
        public string C_ImageUrl { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string C_CreateByName { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 工单状态 待检测、待验收
        /// </summary>
		public string? C_Status { get; set; }

        /// <summary>
        /// 工单名称 
        /// </summary>
        public string? DevOpsName { get; set; }
        /// <summary>
        /// 工单状态 待检测、待验收
        /// </summary>
		public string? DevOpsStatus { get; set; }
    }
    #endregion
    #region 视图实体
    /// <summary>
    /// 设备检修记录表视图实体
    /// </summary>
    public class TmtnDevOpsRecordDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// 相关仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 相关仓库名称
        /// </summary>
        public string DevStoreName { get; set; }
        /// <summary>
        /// 相关仓库编号
        /// </summary>
        public string DevStoreNumberCode { get; set; }
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 测点编码
        /// </summary>
        public Guid C_SpotCode { get; set; }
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
        public Guid C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string C_CreateByName { get; set; }
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 最后更新人名称
        /// </summary>
        public string C_LastUpdatedByName { get; set; }

        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }

        /// <summary>
        /// 检修项目编号
        /// </summary>
		public string C_Number { get; set; }
        /// <summary>
        /// 检修项目名称
        /// </summary>
		public string C_Name { get; set; }
        /// <summary>
        /// 检修项目-设备位置
        /// </summary>
        public string C_Position { get; set; }
        /// <summary>
        /// 检修项目对应的二维码位置
        /// </summary>
        public string C_QRCode { get; set; }
        /// <summary>
        /// 坐标
        /// </summary>
        public string C_GPS { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
		public string C_Remark { get; set; }
        /// <summary>
        /// 二维码标签
        /// </summary>
		public string C_ImageUrl { get; set; }
        /// <summary>
        /// 备品备件使用记录
        /// </summary>
        public string? C_SolidWaste { get; set; }


    }
    #endregion
    /// <summary>
    /// 工单检修记录检测图片表视图实体
    /// </summary>
    public class TmtnDevOpsRecordWithImageViewModel 
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 工单检修内容编码
        /// </summary>
        public string C_SpotDevOpsContentCode { get; set; }
        /// <summary>
        /// 记录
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
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4 已完成
        /// </summary>
		public string C_Status { get; set; }
        /// <summary>
        /// 告警等级 1 快捷 2一般 3重要
        /// </summary>
		public string C_AlarmLevel { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
		public string C_Name { get; set; }

        /// <summary>
        /// 记录图片表主键ID
        /// </summary>
        public string? C_RecordImageId { get; set; }
        /// <summary>
        /// 图片资源URL
        /// </summary>
        public string? C_ImageURL { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除
        /// </summary>
		public string? RecordImageStatus { get; set; }
        /// <summary>
        /// 图片名称
        /// </summary>
        public string? RecordImageName { get; set; }

        /// <summary>
        /// 检修记录人
        /// </summary>
        public string? ReportUserName { get; set; }
        /// <summary>
        /// 备品备件使用记录
        /// </summary>
        public string? C_SolidWaste { get; set; }
        /// <summary>
        /// 工单名称 
        /// </summary>
        public string? DevOpsName { get; set; }

    }
    /// <summary>
    /// Grouped form of TmtnDevOpsRecordWithImageViewModel. The four image fields of that flat model
    /// appear here as MtnRecordImage entries in RecordImageList. The spare-part record is a
    /// SolidWaste object here instead of the C_SolidWaste string.
    /// </summary>
    public class TmtnDevOpsRecordDetailWithImageViewModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 工单检修内容编码
        /// </summary>
        public string C_SpotDevOpsContentCode { get; set; }
        /// <summary>
        /// 记录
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
        /// 状态 1 可用(默认) 2 禁用 3 删除，4已维检测
        /// </summary>
		public string C_Status { get; set; }
        /// <summary>
        /// 告警等级 1 快捷 2一般 3重要
        /// </summary>
		public string C_AlarmLevel { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
		public string C_Name { get; set; }
        /// <summary>
        /// 工单检测人
        /// </summary>
        public string? ReportUserName { get; set; }

        /// <summary>
        /// 工单名称 
        /// </summary>
        public string? DevOpsName { get; set; }
        /// <summary>
        /// 记录图片实体集合
        /// </summary>
        public IEnumerable<MtnRecordImage> RecordImageList { get; set; }

        /// <summary>
        /// 备品备件使用记录
        /// </summary>
        public SolidWaste? DevOpsRecordSolidWaste { get; set; }

    }
    /// <summary>
    /// 记录图片实体
    /// </summary>
    public class MtnRecordImage
    {
        /// <summary>
        /// 记录图片表主键ID
        /// </summary>
        public string? C_RecordImageId { get; set; }
        /// <summary>
        /// 图片资源URL
        /// </summary>
        public string? C_ImageURL { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除
        /// </summary>
		public string? RecordImageStatus { get; set; }
        /// <summary>
        /// 图片名称
        /// </summary>
        public string? RecordImageName { get; set; }
    }
    #region 派出所/换综所工单模型
    /// <summary>
    /// 派出所/换综所工单模型
    /// </summary>
    public class TmtnDevOpsWithImageViewModel : BaseViewModel
    {
        #region 基础属性
        /// <summary>
        /// 唯一标识
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 检修名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 测点编码
        /// </summary>
        public string C_SpotCode { get; set; }
        /// <summary>
        /// 检查人
        /// </summary>
        public Guid C_ExamineBy { get; set; }
        /// <summary>
        /// 检查时间
        /// </summary>
        public DateTime? C_ExamineOn { get; set; }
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
        /// 最后更新人
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string? DevStoreCode { get; set; }
        /// <summary>
        /// 仓库名称
        /// </summary>
        public string? DevStoreName { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string? DevStoreNumberCode { get; set; }
        /// <summary>
        /// 检修设备外键SpotCode
        /// </summary>
        public string? SpotName { get; set; }
        /// <summary>
        /// 维护人员姓名
        /// </summary>
        public string? UserName { get; set; }

        /// <summary>
        /// 求检查页面URL路径
        /// </summary>

        public string? DevUrl { get; set; }
        #endregion
    }
    #endregion

    #region 推送结果表创建实体
    /// <summary>
    /// 推送结果表创建实体
    /// </summary>
    public class TmtnPushMsgResultCreateModel
    {
        /// <summary>
        /// 推送研判对象编码
        /// </summary>
        public string C_PushMsgToCode { get; set; }
        /// <summary>
        /// 推送内容
        /// </summary>
        public string C_Content { get; set; }
        /// <summary>
        /// 资源URL
        /// </summary>
        public string C_URL { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
    }
    #endregion

    #region 推送结果列表搜索实体
    /// <summary>
    /// 推送结果列表搜索实体
    /// </summary>
    public class TmtnPushMsgResultSearchModel : BaseSearchModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 推送研判对象编码
        /// </summary>
        public string C_PushMsgToCode { get; set; }
        /// <summary>
        /// 消息类型表类型编码
        /// </summary>
        public string C_MsgTypeCode { get; set; }

        /// <summary>
        /// 消息类型表类型编码列表
        /// </summary>
        public List<string> MsgTypeList { get; set; }
        /// <summary>
        /// 推送内容
        /// </summary>
        public string C_Content { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }
        /// <summary>
        /// 派出所
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string? C_DevStoreCode { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? D_Start { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? D_End { get; set; }
        /// <summary>
        /// 请求来源类型 1-人工 2-自动生成
        /// </summary>
        public int? I_GenerationType { get; set; }
        /// <summary>
        /// 待维检测/维检完成/待验收/验收完成
        /// </summary>
        public List<int>? MsgStatus { get; set; }
}
    #endregion
    /// <summary>
    /// 通知模型
    /// </summary>
    public class SendPushMsgResultsToEmailModel : TmtnPushMsgResultSearchModel
    {
        /// <summary>
        /// 派出所/换综所
        /// </summary>
        public string DevName { get; set; }
        /// <summary>
        /// 邮件地址
        /// </summary>
        public List<string> Mails { get; set; }
    }

    #region 推送结果表更新实体
    /// <summary>
    /// 推送结果表更新实体
    /// </summary>
    public class TmtnPushMsgResultUpdateModel
    {
        /// <summary>
        /// 消息编码 C_MessageCode
        /// </summary>
        public string C_MessageCode { get; set; }
        /// <summary>
        /// 推送类型编码
        /// </summary>
        public string C_PushTypeCode { get; set; }
        /// <summary>
        /// 推送研判对象编码
        /// </summary>
        public string C_PushMsgToCode { get; set; }
        /// <summary>
        /// 推送内容
        /// </summary>
        public string C_Content { get; set; }
        /// <summary>
        /// 资源URL
        /// </summary>
        public string C_URL { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }
        /// <summary>
        /// 所属仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 状态 2，2 待验收，3 已验收
        /// </summary>
        public int? C_MsgStatus { get; set; }
    }
    #endregion

    #region 推送结果表视图实体
    /// <summary>
    /// 推送结果表视图实体
    /// </summary>
    public class TmtnPushMsgResultViewModel : BaseViewModel
    {
        #region 基础属性
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 推送研判对象编码
        /// </summary>
        public string C_PushMsgToCode { get; set; }
        /// <summary>
        /// 推送内容
        /// </summary>
        public string C_Content { get; set; }
        /// <summary>
        /// 消息编码 C_MessageCode
        /// </summary>
        public string C_MessageCode { get; set; }
        /// <summary>
        /// 推送类型编码
        /// </summary>
        public string C_PushTypeCode { get; set; }
        /// <summary>
        /// 资源URL
        /// </summary>
        public string C_URL { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string? C_DevStoreCode { get; set; }
        /// <summary>
        /// 消息类型表类型编码
        /// </summary>
        public string? C_MsgTypeCode { get; set; }

        /// <summary>
        /// Name of the message type given by C_MsgTypeCode. TMTN_PushMsgResult has no such column,
        /// so the value does not come from that entity.
        /// </summary>
        public string? C_MsgTypeName { get; set; }

        /// <summary>
        /// 主题[系统提醒、个人提醒、设备告警]
        /// </summary>
        public string? C_Subject { get; set; }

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
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; }

        /// <summary>
        /// 是否为视频消息
        /// </summary>
        public long? IsVideo { get; set; }


        /// <summary>
        /// 请求来源类型 1-人工处理 2-自动生成
        /// </summary>
        public int? I_GenerationType { get; set; }

        /// <summary>
        /// 状态 2 待维检测，3 维检完成  4 待验收，5 已验收
        /// </summary>
        public int? I_MsgStatus { get; set; }
        #endregion
        /// <summary>
        /// 推送消息模型
        /// </summary>

        public TpushMsgModel? PushMsg { get; set; }
    }
    #endregion

    /// <summary>
    /// Holds the push result fields of TmtnPushMsgResultViewModel without BaseViewModel or PushMsg.
    /// Here C_Status defaults to "1". IsVideo, C_MsgTypeName, I_GenerationType and I_MsgStatus have
    /// no column in TMTN_PushMsgResult.
    /// </summary>
    public class TMTN_PushMsgResultModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 推送内容
        /// </summary>
        public string C_Content { get; set; }
        /// <summary>
        /// 推送研判对象编码
        /// </summary>
        public string C_PushMsgToCode { get; set; }
        /// <summary>
        /// 消息编码 C_MessageCode
        /// </summary>
        public string C_MessageCode { get; set; }
        /// <summary>
        /// 推送类型编码
        /// </summary>
        public string C_PushTypeCode { get; set; }
        /// <summary>
        /// 资源URL
        /// </summary>
        public string C_URL { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 消息类型表类型编码
        /// </summary>
        public string C_MsgTypeCode { get; set; }
        /// <summary>
        /// 消息类型表类型名称
        /// </summary>
        public string C_MsgTypeName { get; set; }
        /// <summary>
        /// 主题
        /// </summary>
        public string C_Subject { get; set; }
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
        /// 状态 1 可用(默认) 2 禁用 3 删除 ，4为已完成
        /// </summary>
        public string C_Status { get; set; } = "1";

        /// <summary>
        /// 是否为视频消息
        /// </summary>
        public long? IsVideo { get; set; }


        /// <summary>
        /// 请求来源类型 1-人工 2-自动生成
        /// </summary>
        public int? I_GenerationType { get; set; }

        /// <summary>
        /// 待维检测/维检完成/待验收/验收完成
        /// </summary>
        public int? I_MsgStatus { get; set; }

    }
    /// <summary>
    /// 设备告警统计
    /// </summary>
    public class DevAlarmCount
    {
        /// <summary>
        /// 设备首次上电时间
        /// </summary>
        public string? FiratOnDate { get; set; }
        /// <summary>
        /// 设备最后掉电时间 
        /// </summary>
        public string? LastOffDate { get; set; }
        /// <summary>
        /// 站点当前时间
        /// </summary>
        public string? nowTime { get; set; }
        /// <summary>
        /// 站点总时间
        /// </summary>
        public string? TotalTime { get; set; }

        /// <summary>
        /// 测点当前时间
        /// </summary>
        public string? nowSpotTime { get; set; }
        /// <summary>
        /// 测点总时间
        /// </summary>
        public string? TotalSpotTime { get; set; }

    }

    /// <summary>
    /// 推送消息列表创建实体
    /// </summary>
    public class TmtnPushMsgToListCreateModel
    {
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 推送人员编码
        /// </summary>
        public string C_PushPersonCode { get; set; }
        /// <summary>
        /// 消息类型表类型编码
        /// </summary>
        public IEnumerable<string> MsgTypeCodeList { get; set; }
        /// <summary>
        /// 推送类型编码
        /// </summary>
        public IEnumerable<string> PushTypeCodeList { get; set; }
    }
    #region 推送消息表创建实体
    /// <summary>
    /// 推送消息创建实体
    /// </summary>
    public class TmtnPushMsgToCreateModel
    {
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 推送人员编码
        /// </summary>
        public string C_PushPersonCode { get; set; }
        /// <summary>
        /// 消息类型表类型编码
        /// </summary>
        public string C_MsgTypeCode { get; set; }
        /// <summary>
        /// 推送类型编码
        /// </summary>
        public string C_PushTypeCode { get; set; }
    }
    #endregion
}
