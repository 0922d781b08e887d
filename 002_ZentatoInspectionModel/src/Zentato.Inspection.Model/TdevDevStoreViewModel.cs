using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Flat facility row. Each template code (device, ops, repair, run, plan) is paired with its
    /// resolved template name, so the name fields hold whatever was filled in when the row was
    /// built.
    /// </summary>
    public class TdevDevStoreViewModel : BaseViewModel
    {
        #region Property
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        /// <summary>
        /// Lowercase c_ prefix, unlike its neighbours; serializers and mappers matching exact names
        /// see it as c_DevTempName.
        /// </summary>
        public string c_DevTempName { get; set; }
        public string C_StoreCode { get; set; }
        public string C_NumberCode { get; set; }
        /// <summary>
        /// Run spot config and user config are opaque strings in this model; no structure is
        /// checked here.
        /// </summary>
        public string C_RunSpotConfig { get; set; }
        public string C_UserConfig { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// Creation fields are non-nullable. Last-update fields and the two ops dates are nullable
        /// and may be null.
        /// </summary>
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
        public string C_OpsTempCode { get; set; }
        public string C_OpsTempName { get; set; }
        public string C_RepairTempCode { get; set; }
        public string C_RepairTempName { get; set; }
        public string C_RunTempCode { get; set; }
        public string C_RunTempName { get; set; }
        public string C_PlanTempCode { get; set; }
        public string C_PlanTempName { get; set; }
        public string C_ContractNumber { get; set; }
        /// <summary>
        /// The ops period here is nullable, matching the update model, while create requires both
        /// dates.
        /// </summary>
        public DateTime? D_DevOpsStart { get; set; }
        public DateTime? D_DevOpsEnd { get; set; }
        public string C_DevQRUrl { get; set; }
        public string C_Url { get; set; }
        public string C_StaticUrl { get; set; }
        /// <summary>
        /// C_GPS, LNG and LAT are independent strings; nothing in this type keeps them in step with
        /// each other.
        /// </summary>
        public string C_GPS { get; set; }
        public string LNG { get; set; }
        public string LAT { get; set; }
        public string C_RunRecord { get; set; } //关联的运行记录，程序生成，即MIGRATE迁移计划
        public string DevManager { get; set; } //设施管理员
        /// <summary>
        /// Plain int, so a row with no sort value set reads 0.
        /// </summary>
        public int I_Sort { get; set; }
        /// <summary>
        /// Kept as a string, not a DateTime, so no date format is enforced here.
        /// </summary>
        public string packageTime { get; set; } //称重拆包时间
        #endregion Property
    }


    /// <summary>
    /// 设备基础信息
    /// </summary>
    public class TdevDevStoreDetailViewModel
    {
        #region Property
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// GPS经纬度
        /// </summary>
        public string C_GPS { get; set; }

        /// <summary>
        /// 设备名称（一般在设施详情中显示设备型号名）
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 出厂编号
        /// </summary>
        public string C_MachineCode { get; set; }

        /// <summary>
        /// 设备追溯码
        /// </summary>
        public string C_QRCode { get; set; }

        /// <summary>
        /// 标志标识
        /// </summary>
        public string C_Marker { get; set; }

        /// <summary>
        /// 出厂日期
        /// </summary>
        public DateTime D_ProdDate { get; set; }

        /// <summary>
        /// 出厂地区
        /// </summary>
        public string C_ProdArea { get; set; }

        /// <summary>
        /// 性能参数
        /// </summary>
        public string C_PerformanceParameter { get; set; }

        /// <summary>
        /// 设备类型名称
        /// </summary>
        public string C_Category { get; set; }

        /// <summary>
        /// 设备生产商
        /// </summary>
        public string C_Manufacturer { get; set; }

        /// <summary>
        /// 设备镜像
        /// </summary>
        public string C_ImagePath { get; set; }

        /// <summary>
        /// 设备图标
        /// </summary>
        public string C_IconPath { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public string C_Parameter { get; set; }

        /// <summary>
        /// 设备生产商联系人
        /// </summary>
        public string C_Contacts { get; set; }

        /// <summary>
        /// 生产商联系人电话
        /// </summary>
        public string C_ContactPhone { get; set; }

        /// <summary>
        /// 生产商官网网址
        /// </summary>
        public string C_OfficialWebsiteUrl { get; set; }

        /// <summary>
        /// 有效期天数
        /// </summary>
        public int I_ValiDays { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 关联的运行记录，程序生成，即MIGRATE迁移计划
        /// </summary>
        public string C_RunRecord { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 最后修改人
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string C_Status { get; set; }

        /// <summary>
        /// 设施名称 DevStore
        /// </summary>
        public string DevStoreName { get; set; }
        /// <summary>
        /// 设施的扩展属性
        /// </summary>
        public string DevStoreNumberCode { get; set; }
        /// <summary>
        /// Facility remark, separate from the device's own C_Remark above.
        /// </summary>
        public string DevStoreRemark { get; set; }
        /// <summary>
        /// Facility status, separate from the device's own C_Status above.
        /// </summary>
        public string DevStoreStatus { get; set; }
        /// <summary>
        /// Facility URL, taken as a plain string.
        /// </summary>
        public string DevStoreUrl { get; set; }

        /// <summary>
        /// 设施DEVSPOT 运行参数ID 其中的
        /// </summary>
        public Guid SpotID { get; set; }

        #endregion Property
    }

    /// <summary>
    /// 设施运行信息统计
    /// </summary>
    public class DevStoreRunRecord
    {
        /// <summary>
        /// 总运行时长
        /// </summary>
        public string TotalRunDuration { get; set; }
        /// <summary>
        /// 总滞留时长
        /// </summary>
        public string TotalSpotDuration { get; set; }
        /// <summary>
        /// 运行时长
        /// </summary>
        public string RunDuration { get; set; }
        /// <summary>
        /// 初次上架时间
        /// </summary>
        public string FiratOnDate { get; set; }
        /// <summary>
        /// 最近下架时间
        /// </summary>
        public string LastOffDate { get; set; }

        /// <summary>
        /// 报废时间
        /// </summary>
        public string ScrapDate { get; set; }

        /// <summary>
        /// 维修工单数
        /// </summary>
        public int MTNRepairOrder { get; set; }
        /// <summary>
        /// 运维工单数
        /// </summary>
        public int MTNDevOps { get; set; }
        /// <summary>
        /// 巡检记录数
        /// </summary>
        public int ISPRecord { get; set; }

    }
}
