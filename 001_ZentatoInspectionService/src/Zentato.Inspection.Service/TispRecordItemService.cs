/*
 * Wraps the inspection record item repository. Query and report methods pass straight through, and
 * the paged alarm queries also copy the total row count back into the search model. The cancel,
 * recovery and confirm actions all follow one sequence on a record item. First the existing row is
 * stamped with last-updated fields and saved. The same object is then given a new ID, status and
 * creator and inserted as a fresh history row, with any uploaded image paths attached to it.
 * Finally the parent record's status is set and a push message is sent. Several generic interface
 * members throw NotSupportedException instead of doing work.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Transactions;
using IsolationLevel = System.Data.IsolationLevel;
using Zentato.Inspection.Common;
using Zentato.Inspection.Model.SearchModel;

namespace Zentato.Inspection.Service
{
    public class TispRecordItemService : ITispRecordItemService
    {
        /// <summary>
        /// Holds the record item rows. Every write in this class, including image inserts, is
        /// committed through its SaveAsync.
        /// </summary>
        private readonly ITispRecordItemRepository _repository;
        private readonly ITispRecordImageRepository _tispRecordImageRepository;
        private readonly ITispRecordRepository _tispRecordRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies the ApiUserId written into the created-by and last-updated-by audit fields.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ITsysUserRepository _tsysUserRepository;
        /// <summary>
        /// Sends the notification that ends each alarm action, once the alarm detail lookup finds a
        /// row.
        /// </summary>
        private readonly IPushMsgService _pushMsgService;
        /// <summary>
        /// All dependencies arrive through the constructor and are kept in readonly fields, so the
        /// service holds no per-call state of its own.
        /// </summary>
        public TispRecordItemService
            (
            IClaimsAccessor claims,
            IHttpClientFactory httpClientFactory,
            ITispRecordItemRepository repository,
            ITispRecordImageRepository tispRecordImageRepository,
            ITispRecordRepository tispRecordRepository,
            ITsysUserRepository tsysUserRepository,
            IMapper mapper,
            IPushMsgService pushMsgService)
        {
            _repository = repository;
            _tispRecordImageRepository = tispRecordImageRepository;
            _tispRecordRepository = tispRecordRepository;
            _mapper = mapper;
            _claims = claims;
            _httpClientFactory = httpClientFactory;
            _tsysUserRepository = tsysUserRepository;
            _pushMsgService = pushMsgService;
        }

        /// <summary>
        /// Generic create, delete, get-by-id, exists and update members are not supported here.
        /// Callers must use the specific alarm and update methods, which write history rows
        /// themselves.
        /// </summary>
        public Task CreateOneAsync(TispRecordItem viewModel)
        {
            throw new NotSupportedException();
        }

        public Task DeleteAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<TispRecordItem> GetByIdAsync(Guid id)
        {
            throw new NotSupportedException();
        }
        #region 查询
        public async Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordsConditionAsync(Guid recordId)
        {
            var result = await _repository.GetRecordsConditionAsync(recordId);
            return result;
        }

        /// <summary>
        /// Returns the items already split into groups. How the rows are grouped is decided by the
        /// repository.
        /// </summary>
        public async Task<List<List<TispRecordItemDetailViewModel>>> GetRecordItemsByRecordIdAsync(Guid recordId)
        {
            var result = await _repository.GetRecordItemsByRecordIdAsync(recordId);
            return result;
        }
        /// <summary>
        /// The weekly and fire report queries take a date range and store code and return whatever
        /// the repository builds, with no filtering here.
        /// </summary>
        public async Task<IEnumerable<FirePreventionWeekRecordViewModel>> GetFirePreventionWeekRecordAsync(DateTime start, DateTime end, string storeCode)
        {
            var result = await _repository.GetFirePreventionWeekRecordAsync(start, end, storeCode);
            return result;
        }

        public async Task<IEnumerable<FireFightingFacilitiesWeekRecordViewModel>> GetFireFightingFacilitiesAsync(DateTime start, DateTime end, string storeCode)
        {
            var result = await _repository.GetFireFightingFacilitiesAsync(start, end, storeCode);
            return result;
        }

        public async Task<IEnumerable<FireInspectionRecordViewModel>> GetFireInspectionRecordAsync(DateTime start, DateTime end, string storeCode)
        {
            var result = await _repository.GetFireInspectionRecordAsync(start, end, storeCode);
            return result;
        }
        public async Task<HiddenDangerRectificationAcceptanceFormViewModel> HiddenDangerRectificationAcceptanceForm(DateTime start, DateTime end, string storeCode)
        {
            var result = await _repository.HiddenDangerRectificationAcceptanceForm(start, end, storeCode);
            return result;
        }
        #endregion
        #region 警示记录

        /// <summary>
        /// The repository returns a page object. Its Totals value is written back into
        /// searchModel.TotalCount so the caller can page, and only Rows is returned. If the page
        /// object is null, TotalCount becomes 0 and the result is null rather than an empty list.
        /// </summary>
        public async Task<IEnumerable<TispRecordItemDetailViewModel>> GetAlarmRecordsAsync(TispRecordAlarmSearchModel searchModel)
        {
            var pageData = await _repository.GetAlarmRecordsAsync(searchModel);
            searchModel.TotalCount = pageData?.Totals ?? 0;
            return pageData?.Rows;
        }

        public async Task<IEnumerable<TispRecordItemDetailViewModel>> GetAlarmRecordListAsync(TispRecordAlarmSearchModel searchModel)
        {
            var pageData = await _repository.GetAlarmRecordListAsync(searchModel);
            searchModel.TotalCount = pageData?.Totals ?? 0;
            return pageData?.Rows;
        }
        public async Task<IEnumerable<TispRecordItemDetailViewModel>> GetAlarmRecoveryRecordsAsync(TispRecordAlarmSearchModel searchModel)
        {
            var pageData = await _repository.GetAlarmRecoveryRecordsAsync(searchModel);
            searchModel.TotalCount = pageData?.Totals ?? 0;
            return pageData?.Rows;
        }

        /// <summary>
        /// Returns only the count and does not touch searchModel.TotalCount, unlike the paged
        /// methods above.
        /// </summary>
        public async Task<int> GetAlarmRecordsCountAsync(TispRecordAlarmSearchModel searchModel)
        {
            var count = await _repository.GetAlarmRecordsCountAsync(searchModel);
            return count;
        }

        public async Task<int> GetAlarmRecoveryRecordsCountAsync(TispRecordAlarmSearchModel searchModel)
        {
            var count = await _repository.GetAlarmRecoveryRecordsCountAsync(searchModel);
            return count;
        }

        public async Task<IEnumerable<TispRecordItemDetailViewModel>> GetRecordItemByIdAsync(Guid id)
        {
            var result = await _repository.GetRecordItemByIdAsync(id);
            return result;
        }
        /// <summary>
        /// Looks up alarm details by QR code within one store. Both arguments are passed through
        /// unchanged.
        /// </summary>
        public async Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetAlarmRecordsByQRCodeAsync(string QRCode, string storeCode)
        {
            var result = await _repository.GetAlarmRecordsByQRCodeAsync(QRCode, storeCode);
            return result;
        }
        public async Task<IEnumerable<TispRecordItemAlarmDetailViewModel>> GetNewRecordByQRCodeAsync(string QRCode, string storeCode)
        {
            var result = await _repository.GetNewRecordByQRCodeAsync(QRCode, storeCode);
            return result;
        }
        #endregion
        #region 添加反馈
        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<int> UpdateOneAsync(TispRecordItem viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task CancelRecordItemAlarmAsync(Guid recordItemId, TispRecoveryRecordItemAlarmUpdateViewModel updateModel)
        {
            // Loads the row by the ID passed in. An unknown ID throws before anything is written.
            var recordItem = await _repository.GetByIdAsync(recordItemId);
            if (recordItem == null)
            {
                throw new Exception("取消失败，没有此巡检内容记录");
            }

            // Stamps the current row with the user and time before the copy is made. A non-null
            // D_LastUpdatedOn is what excludes this row from the open-item check further down.
            recordItem.C_LastUpdatedBy = _claims.ApiUserId;
            recordItem.D_LastUpdatedOn = DateTime.Now;
            _repository.Update(recordItem);
            var result = await _repository.SaveAsync();

            // Reuses the same entity instance under a new Guid, so the inserted row keeps every
            // field not reassigned here, such as C_RecordCode and C_ContentCode. The row therefore
            // forms a new history entry for the same item.
            recordItem.C_ID = Guid.NewGuid();
            recordItem.C_Remark = updateModel.C_Remark;
            recordItem.C_Status = ((int)TispRecordPatrolStatus.Cancel).ToString();
            recordItem.C_CreateBy = _claims.ApiUserId;
            recordItem.D_CreateOn = DateTime.Now;
            // Clears the last-updated fields on the new row so it counts as current. Only rows
            // with no D_LastUpdatedOn take part in the record status check.
            recordItem.C_LastUpdatedBy = null;
            recordItem.D_LastUpdatedOn = null;
            _repository.Create(recordItem);

            result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("取消失败");
            }

            // Each image path is inserted and saved one at a time under the new row's ID. A failed
            // save throws after earlier images and the new item row are already saved, and this
            // method does not undo them.
            if (updateModel.FilePaths != null && updateModel.FilePaths.Any())
            {
                foreach (var imgPath in updateModel.FilePaths)
                {
                    await _tispRecordImageRepository.CreateOneAsync(new TISP_RecordImage()
                    {
                        C_RecordItemCode = recordItem.C_ID,
                        C_ImageUrl = imgPath,
                        C_Status = ((int)TispRecordPatrolStatus.Cancel).ToString()
                    });
                    var resultItemImage = await _repository.SaveAsync();
                    if (!resultItemImage)
                    {
                        throw new Exception("取消失败");
                    }
                }
            }


            //修改record表状态
            var recordItems = await _repository.GetByConditionAsync(i => i.C_RecordCode == recordItem.C_RecordCode);
            // Because && binds tighter than ||, the filter matches items that are BeReported with
            // no update stamp, or UnConfirm with no update stamp. If any such open item remains,
            // the record is left unchanged. Otherwise its C_Status is set to "1". Example: if the
            // row just cancelled was the only open one, its old copy is now stamped and its new
            // copy has Cancel status, so nothing matches and the record is updated.
            var record = await _tispRecordRepository.GetByIdAsync(recordItem.C_RecordCode);
            if (recordItems != null && recordItems.Where(i => i.C_Status == ((int)TispRecordPatrolStatus.BeReported).ToString() && !i.D_LastUpdatedOn.HasValue || i.C_Status == ((int)TispRecordPatrolStatus.UnConfirm).ToString() && !i.D_LastUpdatedOn.HasValue)?.Any() == true)
            {

            }
            else
            {
                record.C_Status = "1";
                record.C_LastUpdatedBy = _claims.ApiUserId;
                record.D_LastUpdatedOn = DateTime.Now;
                _tispRecordRepository.Update(record);
                await _tispRecordRepository.SaveAsync();
            }



            // The alarm detail is fetched by the original recordItemId, not by the new row's ID
            // now held in recordItem.C_ID. If nothing is found, the method returns without pushing
            // a message.
            var itemDetails = await _repository.GetAlarmRecordsByRecordItemIdAsync(recordItemId);
            var itemDetail = itemDetails.FirstOrDefault();
            if (itemDetail == null)
            {
                return;
            }
            // Sends message type MSG_TYPE_005 carrying the record's spot code and the record's ID.
            await _pushMsgService.PushRecordMsgAsync("MSG_TYPE_005", itemDetail, null, record.C_SpotCode.ToString(), record.C_ID.ToString(), null, null);
        }

        /// <summary>
        /// 恢复整改
        /// </summary>
        /// <param name="recordItemId"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task RecoveryRecordItemAlarmAsync(Guid recordItemId, TispRecoveryRecordItemAlarmUpdateViewModel updateModel)
        {
            // Recovery follows the same history-row sequence as cancel, but writes the literal
            // status "2" to both the new item row and its images.
            var recordItem = await _repository.GetByIdAsync(recordItemId);
            if (recordItem == null)
            {
                throw new Exception("更新失败，没有此巡检内容记录");
            }
            recordItem.C_LastUpdatedBy = _claims.ApiUserId;
            recordItem.D_LastUpdatedOn = DateTime.Now;
            _repository.Update(recordItem);
            // Here a failed save of the stamped row throws "恢复失败" before the new row is created.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("恢复失败");
            }

            recordItem.C_ID = Guid.NewGuid();
            recordItem.C_Remark = updateModel.C_Remark;
            recordItem.C_Status = "2";
            recordItem.C_CreateBy = _claims.ApiUserId;
            recordItem.D_CreateOn = DateTime.Now;
            recordItem.C_LastUpdatedBy = null;
            recordItem.D_LastUpdatedOn = null;
            _repository.Create(recordItem);
            result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("恢复失败");
            }

            // Images are linked to the new row's ID with status "2", each saved separately. A
            // failure throws "创建失败".
            if (updateModel.FilePaths != null && updateModel.FilePaths.Any())
            {
                foreach (var imgPath in updateModel.FilePaths)
                {
                    await _tispRecordImageRepository.CreateOneAsync(new TISP_RecordImage()
                    {
                        C_RecordItemCode = recordItem.C_ID,
                        C_ImageUrl = imgPath,
                        C_Status = "2"
                    });
                    var resultItemImage = await _repository.SaveAsync();
                    if (!resultItemImage)
                    {
                        throw new Exception("创建失败");
                    }
                }
            };

            //修改record表状态
            var recordItems = await _repository.GetByConditionAsync(i => i.C_RecordCode == recordItem.C_RecordCode);
            var record = await _tispRecordRepository.GetByIdAsync(recordItem.C_RecordCode);
            if (recordItems != null && recordItems.Where(i => i.C_Status == ((int)TispRecordPatrolStatus.BeReported).ToString() && !i.D_LastUpdatedOn.HasValue || i.C_Status == ((int)TispRecordPatrolStatus.UnConfirm).ToString() && !i.D_LastUpdatedOn.HasValue)?.Any() == true)
            {

            }
            else
            {
                record.C_Status = "1";
                record.C_LastUpdatedBy = _claims.ApiUserId;
                record.D_LastUpdatedOn = DateTime.Now;
                _tispRecordRepository.Update(record);
                await _tispRecordRepository.SaveAsync();
            }


            var itemDetails = await _repository.GetAlarmRecordsByRecordItemIdAsync(recordItemId);
            var itemDetail = itemDetails.FirstOrDefault();
            if (itemDetail == null)
            {
                return;
            }
            // Pushes the same message type as cancel, with the record's ID as the identifier.
            await _pushMsgService.PushRecordMsgAsync("MSG_TYPE_005", itemDetail, null, record.C_SpotCode.ToString(), record.C_ID.ToString(), null, null);

        }

        /// <summary>
        /// 确认警报（警报——》未确认）
        /// </summary>
        /// <returns></returns>
        public async Task ConfirmRecordItemAlarmAsync(Guid recordItemId, TispRecoveryRecordItemAlarmUpdateViewModel updateModel)
        {
            // Confirm moves an alarm into UnConfirm status, using the same stamp-then-copy
            // sequence as the other two actions.
            var recordItem = await _repository.GetByIdAsync(recordItemId);
            if (recordItem == null)
            {
                throw new Exception("确认失败，没有此巡检内容记录");
            }
            recordItem.C_LastUpdatedBy = _claims.ApiUserId;
            recordItem.D_LastUpdatedOn = DateTime.Now;
            _repository.Update(recordItem);
            var result = await _repository.SaveAsync();

            recordItem.C_ID = Guid.NewGuid();
            recordItem.C_Remark = updateModel.C_Remark;
            // The new row and its images get the UnConfirm status value.
            recordItem.C_Status = ((int)TispRecordPatrolStatus.UnConfirm).ToString();
            recordItem.C_CreateBy = _claims.ApiUserId;
            recordItem.D_CreateOn = DateTime.Now;
            recordItem.C_LastUpdatedBy = null;
            recordItem.D_LastUpdatedOn = null;
            _repository.Create(recordItem);
            result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("确认失败");
            }

            if (updateModel.FilePaths != null && updateModel.FilePaths.Any())
            {
                foreach (var imgPath in updateModel.FilePaths)
                {
                    await _tispRecordImageRepository.CreateOneAsync(new TISP_RecordImage()
                    {
                        C_RecordItemCode = recordItem.C_ID,
                        C_ImageUrl = imgPath,
                        C_Status = ((int)TispRecordPatrolStatus.UnConfirm).ToString()
                    });
                    var resultItemImage = await _repository.SaveAsync();
                    if (!resultItemImage)
                    {
                        throw new Exception("创建失败");
                    }
                }
            }

            //修改record表状态
            var record = await _tispRecordRepository.GetByIdAsync(recordItem.C_RecordCode);
            record.C_Status = ((int)TispRecordPatrolStatus.UnConfirm).ToString();
            record.C_LastUpdatedBy = _claims.ApiUserId;
            record.D_LastUpdatedOn = DateTime.Now;
            _tispRecordRepository.Update(record);
            await _tispRecordRepository.SaveAsync();


            var itemDetails = await _repository.GetAlarmRecordsByRecordItemIdAsync(recordItemId);
            var itemDetail = itemDetails.FirstOrDefault();
            if (itemDetail == null)
            {
                return;
            }
            // Unlike cancel and recovery, this passes the new item row's ID and the record's new
            // status, and uses message type MSG_TYPE_004.
            await _pushMsgService.PushRecordMsgAsync("MSG_TYPE_004", itemDetail, null, record.C_SpotCode.ToString(), recordItem.C_ID.ToString(), record.C_Status, null);
        }

        /// <summary>
        /// 更新巡检内容记录（人脸、红外更新）
        /// </summary>
        /// <param name="recordItemId"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateRecordItemAsync(Guid recordItemId, TispRecordItemUpdateViewModel updateModel)
        {
            // Updates the row in place without creating a history copy, so the previous status and
            // remark are overwritten.
            var recordItem = await _repository.GetByIdAsync(recordItemId);
            if (recordItem == null)
            {
                throw new Exception("更新失败，没有此巡检内容记录");
            }
            recordItem.C_Remark = updateModel.C_Remark;
            // The incoming status is converted with ToString, because C_Status is stored as a
            // string everywhere in this class.
            recordItem.C_Status = updateModel.C_Status.ToString();
            recordItem.C_LastUpdatedBy = _claims.ApiUserId;
            recordItem.D_LastUpdatedOn = DateTime.Now;
            _repository.Update(recordItem);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// 获取巡检工单<子项目>
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="storeCode"></param>
        /// <param name="devCode"></param>
        /// <returns></returns>
        public async Task<IEnumerable<InspectionWorkOrderModel>> GetInspectionWorkOrderAsync(DateTime start, DateTime end, string storeCode, string devCode)
        {
            // Returns the repository's work-order rows for the range, store and device code
            // unchanged.
            return await _repository.GetInspectionWorkOrderAsync(start, end, storeCode, devCode);
        }

        /// <summary>
        /// 获取proRecordItem中是否存在记录
        /// </summary>
        /// <param name="recordCode"></param>
        /// <returns></returns>
        public async Task<string> GetRecordItemNewStatusByRecordCode(Guid recordCode, Guid contentCode)
        {
            // Reads every history row for one record and content pair.
            var recordItems = await _repository.GetByConditionAsync(i => i.C_RecordCode == recordCode && i.C_ContentCode == contentCode);
            // Sorts newest first by D_CreateOn, so the status of the latest history row wins.
            // Example: rows created at 09:00 with status "2" and at 10:00 with the Cancel value
            // return the Cancel value. If no rows are found, the method returns an empty string.
            var firstModel = recordItems.OrderByDescending(i => i.D_CreateOn).FirstOrDefault();
            var status = firstModel == null ? "" : firstModel.C_Status;
            return status;
        }
        #endregion
    }
}
