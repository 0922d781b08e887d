/*
 * Defines the data shapes for inspection records: what the app submits, what the record, item and
 * image views return, chart series for dashboards, and rows of the fire-safety and rectification
 * reports. A submission nests items inside a record and image paths inside each item, so one
 * payload carries a whole inspection. Detail models place names and spot fields next to the raw
 * Guid codes. Statuses are strings; for items "1" means normal and "0" means abnormal. Apart from
 * one computed property, these classes only hold data and check or derive nothing.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel
{
    /// <summary>
    /// 巡检记录
    /// </summary>
    public class TispRecordViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_SpotCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// app 提交的巡检记录：检查项及其图片
    /// </summary>
    public class TispRecordCreateViewModel : BaseViewModel
    {
        public Guid C_SpotCode { get; set; }
        /// <summary>
        /// Defaults to "1" when the caller does not set it; on items, "1" means normal.
        /// </summary>
        public string C_Status { get; set; } = "1";
        /// <summary>
        /// It has no initializer, so it is null, not empty, when no items are sent.
        /// </summary>
        public IEnumerable<TispRecordItemCreateViewModel> TispRecordItemList { get; set; }
    }

    /// <summary>
    /// 提交的一个检查项（C_Status："0" 异常，"1" 正常）
    /// </summary>
    public class TispRecordItemCreateViewModel : BaseViewModel
    {
        public Guid C_ContentCode { get; set; }
        public string C_InspectionContent { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        /// <summary>
        /// Paths of the images taken for this item; null unless the caller supplies them.
        /// </summary>
        public IList<string> FilePaths { get; set; }
    }

    /// <summary>
    /// Update body for a record; status is the only field it carries.
    /// </summary>
    public class TispRecordUpdateViewModel
    {
        public string C_Status { get; set; }
    }

    /// <summary>
    /// 巡检记录及其巡检点、巡检人
    /// </summary>
    public class TispRecordDetailViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_SpotCode { get; set; }
        /// <summary>
        /// Name, number and image of the spot given by C_SpotCode, placed beside the code for
        /// display.
        /// </summary>
        public string SpotName { get; set; }
        public string SpotNumber { get; set; }
        public string SpotImage { get; set; }
        public Guid C_CreateBy { get; set; }
        public string UserName { get; set; }
        public DateTime D_CreateOn { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// 巡检记录的检查项
    /// </summary>
    public class TispRecordItem : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_RecordCode { get; set; }
        public Guid C_ContentCode { get; set; }
        public string C_InspectionContent { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// 检查项及其巡检内容、巡检点、人员与图片
    /// </summary>
    public class TispRecordItemDetailViewModel : BaseViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_RecordCode { get; set; }
        public Guid C_ContentCode { get; set; }
        /// <summary>
        /// Backing field read both by the InspectionContent property and by the computed option
        /// list below.
        /// </summary>
        private string inspectionContent;
        public string InspectionContent { get => inspectionContent; set => inspectionContent = value; }
        /// <summary>
        /// Computed on every read: GetInspectionContentoptions runs on the current raw text each
        /// time, so no parsed list is stored and a new InspectionContent changes the next result.
        /// </summary>
        public List<Option> InspectionContentoptions => GetInspectionContentoptions(inspectionContent);
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public Guid C_CreateBy { get; set; }
        public string CreateByName { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public string LastUpdatedByName { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string ContentName { get; set; }
        public string ContentAlarmLevel { get; set; }
        public Guid SpotCode { get; set; }
        public string SpotName { get; set; }
        public string SpotNumber { get; set; }
        public string SpotImage { get; set; }
        public IEnumerable<MtnRecordImage> RecordImageList { get; set; }
    }

    public class TispRecordItemUpdateViewModel
    {
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// 警情的取消、恢复、确认：说明及图片
    /// </summary>
    public class TispRecoveryRecordItemAlarmUpdateViewModel
    {
        public string C_Remark { get; set; }
        /// <summary>
        /// Images attached to the cancel, recover or confirm step; null unless the caller supplies
        /// them.
        /// </summary>
        public IList<string> FilePaths { get; set; }
    }

    public class TispRecordImageViewModel
    {
        public Guid C_ID { get; set; }
        public Guid C_RecordItemCode { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// 近7天警情与恢复（图表数组）
    /// </summary>
    public class TispAlarmRecovery7DaysStatisticsViewModel
    {
        /// <summary>
        /// Typed dynamic, so member access on these series is bound only at run time, and a wrong
        /// shape shows up as a runtime error, not a compile error.
        /// </summary>
        public dynamic AlarmArray { get; set; }
        public dynamic RecoveryArray { get; set; }
        public dynamic SpecificDayArray { get; set; }
    }

    /// <summary>
    /// 近12个月记录数（图表数组）
    /// </summary>
    public class Record12MonthStatisticsViewModel
    {
        /// <summary>
        /// Same dynamic typing as above: a count series and its month labels.
        /// </summary>
        public dynamic RecordCountArray { get; set; }
        public dynamic SpecificMonthArray { get; set; }
    }

    /// <summary>
    /// 巡检点及其最近一次巡检记录
    /// </summary>
    public class AllSpotRecordViewModel : BaseViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_Number { get; set; }
        public string C_QRCode { get; set; }
        public string C_AreaCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public string C_ImageUrl { get; set; }
        /// <summary>
        /// The record fields are nullable so that a spot with no record can still be listed, with
        /// these left null.
        /// </summary>
        public Guid? RecordId { get; set; }
        public string RecordStatus { get; set; }
        public DateTime? D_RecordOn { get; set; }
        public string RecordUserName { get; set; }
    }

    /// <summary>
    /// Adds C_DevStoreCode, its name and C_DevNumberCode to each spot row, on top of all the base
    /// fields.
    /// </summary>
    public class AllSpotRecordWithDevViewModel : AllSpotRecordViewModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_DevStoreName { get; set; }
        public string C_DevNumberCode { get; set; }
    }

    /// <summary>
    /// 消防月度巡检一览表：巡检点的一项巡检内容在期间内的巡检情况
    /// </summary>
    public class FirePreventionWeekRecordViewModel
    {
        public string SpotName { get; set; }
        public string SpotNumber { get; set; }
        public string ContentName { get; set; }
        /// <summary>
        /// InspectionTimes and AbnormalTimes are counts over the period; LastInspectionTime is
        /// nullable, so a content not inspected in the period can still have a row.
        /// </summary>
        public int InspectionTimes { get; set; }
        public int AbnormalTimes { get; set; }
        public DateTime? LastInspectionTime { get; set; }
        public string LastStatus { get; set; }
    }

    /// <summary>
    /// 消防设施运行周报表：一台设施在期间内的运行情况
    /// </summary>
    public class FireFightingFacilitiesWeekRecordViewModel
    {
        public string DevStoreName { get; set; }
        public string DevNumberCode { get; set; }
        public string SpotName { get; set; }
        public int InspectionTimes { get; set; }
        public int AbnormalTimes { get; set; }
        /// <summary>
        /// Four independent counts; nothing here relates them to each other.
        /// </summary>
        public int RecoveryTimes { get; set; }
        public int OpenAlarmCount { get; set; }
    }

    /// <summary>
    /// 消防巡检周计划表：巡检点、巡检人及期间内巡检的日期
    /// </summary>
    public class FireInspectionRecordViewModel
    {
        public string SpotName { get; set; }
        public string SpotNumber { get; set; }
        public string Inspectors { get; set; }
        /// <summary>
        /// PlanDays is a count, while InspectedDays lists days as strings; InspectionTimes is kept
        /// apart from the number of entries in InspectedDays.
        /// </summary>
        public int PlanDays { get; set; }
        public List<string> InspectedDays { get; set; }
        public int InspectionTimes { get; set; }
    }

    /// <summary>
    /// 隐患整改验收表
    /// </summary>
    public class HiddenDangerRectificationAcceptanceFormViewModel
    {
        public string StoreName { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        /// <summary>
        /// Total, Rectified and Unrectified are set independently; this class does not keep Total
        /// equal to the sum of the other two.
        /// </summary>
        public int Total { get; set; }
        public int Rectified { get; set; }
        public int Unrectified { get; set; }
        public List<HiddenDangerRectificationItem> Items { get; set; }
    }

    /// <summary>
    /// 一条隐患：发现（异常上报）与整改（恢复/取消）
    /// </summary>
    public class HiddenDangerRectificationItem
    {
        public string SpotName { get; set; }
        public string SpotNumber { get; set; }
        public string ContentName { get; set; }
        public string Description { get; set; }
        public string FoundBy { get; set; }
        public DateTime FoundOn { get; set; }
        public string Status { get; set; }
        public string RectifiedBy { get; set; }
        /// <summary>
        /// Nullable, so an item that is still open can have no rectification time.
        /// </summary>
        public DateTime? RectifiedOn { get; set; }
        public string RectifyRemark { get; set; }
    }

    /// <summary>
    /// 巡检工单流水：一条巡检记录
    /// </summary>
    public class InspectionWorkOrderModel
    {
        public Guid RecordId { get; set; }
        public string SpotName { get; set; }
        public string SpotNumber { get; set; }
        public string DevStoreName { get; set; }
        public string DevNumberCode { get; set; }
        public string UserName { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Status { get; set; }
        /// <summary>
        /// ItemCount and AbnormalCount are stored values for the record's items, not computed from
        /// a list here.
        /// </summary>
        public int ItemCount { get; set; }
        public int AbnormalCount { get; set; }
    }

    /// <summary>
    /// 保存的报表（C_Data 为报表数据 JSON）
    /// </summary>
    public class ReportViewModel : BaseViewModel
    {
        public Guid G_ID { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_Name { get; set; }
        public int I_Type { get; set; }
        public string C_GroupName { get; set; }
        public DateTime? D_Start { get; set; }
        public DateTime? D_End { get; set; }
        public DateTime? D_CreateTime { get; set; }
        /// <summary>
        /// C_Data holds the report payload as JSON text; this model does not parse it.
        /// </summary>
        public string C_Data { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Edit body for a saved report with only name, group and remark, so type, period and data
    /// cannot be changed through it.
    /// </summary>
    public class ReportUpdateViewModel
    {
        public string C_Name { get; set; }
        public string C_GroupName { get; set; }
        public string C_Remark { get; set; }
    }
}
