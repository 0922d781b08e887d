using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Service.Interface
{
    /// <summary>
    /// 检查项
    /// </summary>
    public interface ITispRecordItemService : IBaseService<TispRecordItem>, IBaseServiceById<TispRecordItem, Guid>
    {
        /// <summary>
        /// 根据记录Id查找检查项及检查项中的图片
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        Task<List<List<TispRecordItemDetailViewModel>>> GetRecordItemsByRecordIdAsync(Guid recordId);
        /// <summary>
        /// 获取记录检查结果
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordsConditionAsync(Guid recordId);

        /// <summary>
        /// 获取记录详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordItemByIdAsync(Guid id);

        /// <summary>
        /// 获取警情记录
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRecordItemDetailViewModel>> GetAlarmRecordsAsync(TispRecordAlarmSearchModel searchModel);

        /// <summary>
        /// 获取警情列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRecordItemDetailViewModel>> GetAlarmRecordListAsync(TispRecordAlarmSearchModel searchModel);


        /// <summary>
        /// 获取已经消除的警情记录
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRecordItemDetailViewModel>> GetAlarmRecoveryRecordsAsync(TispRecordAlarmSearchModel searchModel);
        /// <summary>
        /// 获取记录项条数
        /// </summary>
        /// <returns></returns>
        Task<int> GetAlarmRecordsCountAsync(TispRecordAlarmSearchModel searchModel);
        /// <summary>
        /// 获取已经消除的警情记录
        /// </summary>
        /// <returns></returns>
        Task<int> GetAlarmRecoveryRecordsCountAsync(TispRecordAlarmSearchModel searchModel);

        /// <summary>
        /// Cancels the alarm on one record item. It takes the same
        /// TispRecoveryRecordItemAlarmUpdateViewModel as RecoveryRecordItemAlarmAsync and
        /// ConfirmRecordItemAlarmAsync, so adding or removing a field on that model changes what
        /// all three alarm operations receive. The item is chosen by the recordItemId argument, not
        /// by any field inside the model.
        /// </summary>
        Task CancelRecordItemAlarmAsync(Guid recordItemId, TispRecoveryRecordItemAlarmUpdateViewModel updateModel);
        /// <summary>
        /// Recovers the alarm on one record item. It shares its update model with the cancel and
        /// confirm operations, and the Guid argument selects the item.
        /// </summary>
        Task RecoveryRecordItemAlarmAsync(Guid recordItemId, TispRecoveryRecordItemAlarmUpdateViewModel updateModel);
        /// <summary>
        /// Updates a record item's own data. Unlike the three alarm operations, it takes
        /// TispRecordItemUpdateViewModel, so ordinary edits and alarm changes use separate models
        /// and can change independently.
        /// </summary>
        Task UpdateRecordItemAsync(Guid recordItemId, TispRecordItemUpdateViewModel updateModel);

        /// <summary>
        /// 获取警情记录
        /// </summary>
        /// <param name="QRCode"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByQRCodeAsync(string QRCode, string storeCode);
        /// <summary>
        /// 获取正常记录
        /// </summary>
        /// <param name="QRCode"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetNewRecordByQRCodeAsync(string QRCode, string storeCode);

        /// <summary>
        /// Confirms the alarm on one record item, using the same update model as cancel and
        /// recovery.
        /// </summary>
        Task ConfirmRecordItemAlarmAsync(Guid recordItemId, TispRecoveryRecordItemAlarmUpdateViewModel updateModel);
        /// <summary>
        /// 获取消防月度巡检一览表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<FirePreventionWeekRecordViewModel>> GetFirePreventionWeekRecordAsync(DateTime start, DateTime end, string storeCode);
        /// <summary>
        /// 获取消防设施运行周报表（周六至周五统计）
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<FireFightingFacilitiesWeekRecordViewModel>> GetFireFightingFacilitiesAsync(DateTime start, DateTime end, string storeCode);
        /// <summary>
        /// 获取消防巡检周计划表.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<IEnumerable<FireInspectionRecordViewModel>> GetFireInspectionRecordAsync(DateTime start, DateTime end, string storeCode);

        /// <summary>
        /// 隐患整改验收表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        Task<HiddenDangerRectificationAcceptanceFormViewModel> HiddenDangerRectificationAcceptanceForm(DateTime start, DateTime end, string storeCode);
        /// <summary>
        /// 巡检工单流水周报表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="storeCode"></param>
        /// <param name="devCode"></param>
        /// <returns></returns>
        Task<IEnumerable<InspectionWorkOrderModel>> GetInspectionWorkOrderAsync(DateTime start, DateTime end,string storeCode,string devCode);

        /// <summary>
        /// Looks up a status string by a record Guid and a content Guid. Both keys are Guids even
        /// though they are named as codes. It returns a Task although the name has no Async suffix,
        /// so callers must await it.
        /// </summary>
        Task<string> GetRecordItemNewStatusByRecordCode(Guid recordCode,Guid contentCode);
    }
}
