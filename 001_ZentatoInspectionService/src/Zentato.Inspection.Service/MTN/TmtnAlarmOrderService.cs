/*
 * Manages alarm orders: it creates them, updates them, moves them through status changes,
 * soft-deletes them, and reads lists, details and per-status counts. Simple writes go through the
 * order repository and its SaveAsync. CreateOrderAsync and OrderFlowAsync instead group the order,
 * a new handle record and its attachments in one unit-of-work transaction. Handle records point at
 * the order through C_AlarmOrderCode, which holds the order's C_ID. Attachments point at a record
 * through C_AlarmHandleRecordCode, which holds the record's C_ID, so each parent's generated ID
 * must exist before its children are built. Detail reads join the order view with its history
 * records, their attachments and the message files that share its C_MessageCode.
 */
using AutoMapper;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.MTN;
using Zentato.Inspection.Model.ViewModel.MTN;
using Zentato.Inspection.Model;
using Zentato.Inspection.Repository.MTN.Interface;
using Zentato.Inspection.Service.MTN.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Repository.SYS.Interface;

namespace Zentato.Inspection.Service.MTN
{
    /// <summary>
    /// Service for alarm orders, their handle records and the files attached to those records;
    /// every write stamps the caller's ApiUserId and the local time.
    /// </summary>
    public class TmtnAlarmOrderService : ITmtnAlarmOrderService
    {
        private readonly ITmtnAlarmOrderRepository _repository;
        /// <summary>
        /// Reads handle records as view models for the list and detail methods.
        /// </summary>
        private readonly ITmtnAlarmOrderRecordRepository _recorRrepository;
        /// <summary>
        /// Reads attachment rows by their C_AlarmHandleRecordCode.
        /// </summary>
        private readonly ITmtnAlarmOrderRecordAppRepository _recorAppRrepository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly InspectionDbContext _sqlDBContext;
		/// <summary>
		/// Opens, commits and rolls back the transactions used by CreateOrderAsync and
		/// OrderFlowAsync.
		/// </summary>
		private readonly IUnitOfWork _unitOfWork;
		/// <summary>
		/// Supplies the message files attached to an order's detail view.
		/// </summary>
		private readonly ITsysMessageFileRepository _tsysMessageFileRepository;
		#region [構造函數]

		public TmtnAlarmOrderService(IClaimsAccessor claims,
            InspectionDbContext sqlDBContext,
            ITmtnAlarmOrderRepository repository,
            IMapper mapper,
			IUnitOfWork unitOfWork,
			ITmtnAlarmOrderRecordRepository recorRrepository,
            ITmtnAlarmOrderRecordAppRepository recorAppRrepository,
			ITsysMessageFileRepository tsysMessageFileRepository)
        {
            this._repository = repository;
            this._mapper = mapper;
            this._claims = claims;
            this._sqlDBContext = sqlDBContext;
			this._unitOfWork = unitOfWork;
            this._recorRrepository = recorRrepository;
            this._recorAppRrepository = recorAppRrepository;
            this._tsysMessageFileRepository = tsysMessageFileRepository;
		}

        #endregion

        #region [新增]
        /// <summary>
        /// 新增/修改
        /// </summary>
        /// <param name="viewModel"></param>
        public async Task CreateOneAsync(AlarmOrderViewModel viewModel)
        {
            //判断編碼是否已存在
            var IsExit = await this._repository.GetByConditionAsync(t => t.C_MessageCode == viewModel.C_MessageCode);
            // Any existing order with the same C_MessageCode blocks creation, whatever its status,
            // including soft-deleted "0" rows.
            if (IsExit.Count() > 0)
            {
                throw new System.Exception("报警记录已存在");
            }

            // After mapping, the ID, creator, creation time and status are overwritten, so the
            // view model cannot set them; new orders always start in status "1".
            var content = this._mapper.Map<TMTN_AlarmOrder>(viewModel);
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = this._claims.ApiUserId.ToString();
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";

            //添加數據
            this._repository.Create(content);
            // SaveAsync reports failure as false rather than by throwing, so the result is turned
            // into an exception here.
            var result = await this._repository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("创建失败");
            }
        }
        #endregion

        #region [报警处理上报]
        /// <summary>
        /// 报警处理上报
        /// </summary>
        /// <param name="viewModel"></param>
        public async Task<TMTN_AlarmOrder> CreateOrderAsync(AddAlarmOrderViewModel viewModel)
        {
            //判断編碼是否已存在
            var IsExit = await this._repository.GetByConditionAsync(t => t.C_MessageCode == viewModel.C_MessageCode);
            // This duplicate check runs before the transaction opens, so it reads committed data
            // only.
            if (IsExit.Count() > 0)
            {
                throw new System.Exception("报警记录已存在");
            }

            // Decides in the finally block whether to commit. On the success path it ends up true,
            // because every step that returns false throws first.
            bool result = false;
            TMTN_AlarmOrder content = null;
            try
            {
                // The transaction opens before any registration, so the order, its record and its
                // attachments commit or roll back together.
                this._unitOfWork.BeginTransaction();
                // The order's C_ID is generated here and then reused as the record's
                // C_AlarmOrderCode below.
                content = this._mapper.Map<TMTN_AlarmOrder>(viewModel);
                content.C_ID = Guid.NewGuid().ToString();
                content.C_CreateBy = this._claims.ApiUserId.ToString();
                content.D_CreateOn = DateTime.Now;
                content.C_Status = "1";

                //添加數據-報警單
                result = await _unitOfWork.RegisterNew<TMTN_AlarmOrder>(content);
                if (!result)
                {
                    throw new System.Exception("创建失败");
                }

                TMTN_AlarmHandleRecord record = new TMTN_AlarmHandleRecord();
                record.C_ID = Guid.NewGuid().ToString();
                record.C_AlarmOrderCode = content.C_ID;
                // An empty or null C_Record from the caller is replaced with a fixed default text,
                // so the first handle record always has content.
                record.C_Record = !string.IsNullOrEmpty(viewModel.C_Record) ? viewModel.C_Record : "上报处理报警";
                record.C_CreateBy = this._claims.ApiUserId.ToString();
                record.D_CreateOn = DateTime.Now;
                record.C_Status = "1";

                //添加數據-处理记录
                result = await _unitOfWork.RegisterNew<TMTN_AlarmHandleRecord>(record);
                if (!result)
                {
                    throw new System.Exception("创建失败");
                }
                //添加數據-附件
                if (viewModel.fileList != null && viewModel.fileList.Count > 0)
                {
                    // Each uploaded file becomes one attachment row tied to the new record's C_ID,
                    // with status "1". An empty or null list adds no rows and leaves result true
                    // from the record step.
                    List<TMTN_AlarmHandleRecordApp> fileList = new List<TMTN_AlarmHandleRecordApp>();
                    foreach (var item in viewModel.fileList)
                    {
                        var app = new TMTN_AlarmHandleRecordApp()
                        {
                            C_ID = Guid.NewGuid().ToString(),
                            C_AlarmHandleRecordCode = record.C_ID,
                            C_Name = item.C_Name,
                            C_Url = item.C_Url,
                            C_Type = item.C_Type,
                            C_CreateBy = this._claims.ApiUserId.ToString(),
                            D_CreateOn = DateTime.Now,
                            C_Status = "1"
                        };
                        fileList.Add(app);
                    }
                    if (fileList.Count > 0)
                    {
                        // All attachments are registered in one call, so one failure aborts the
                        // whole report.
                        result = await _unitOfWork.RegisterRangeNew<TMTN_AlarmHandleRecordApp>(fileList);
                        if (!result)
                        {
                            throw new System.Exception("创建失败");
                        }
                    }
                }
            }
			catch
			{
				// Resetting result keeps the finally block from committing after a rollback. The
				// bare throw passes the original exception on to the caller.
				result = false;
				_unitOfWork.Rollback();
				throw;
			}
			finally
			{
				// Commit runs only when no step failed; a rolled-back transaction is never
				// committed.
				if (result) await _unitOfWork.CommitAsync();
			}
            // Returns the mapped entity with its generated C_ID, so callers can refer to the new
            // order.
            return content;
        }
        #endregion

        #region [修改信息]

        /// <summary>
        /// Overwrites name, remark and status from the model. It records the examiner only on the
        /// first update, while C_ExamineBy is still empty; later updates keep the original examiner
        /// and time.
        /// </summary>
        public async Task UpdateAsync(string code,AlarmOrderViewModel updateModel)
        {
            // The lookup is by the order's C_ID; if nothing matches, the method throws before
            // changing anything.
            var items = await this._repository.GetByConditionAsync(C => C.C_ID == code);
            TMTN_AlarmOrder content = items.FirstOrDefault();
            if (content == null)
            {
                throw new System.Exception("没有此数据");
            }

            content.C_Name = updateModel.C_Name;
            if(string.IsNullOrEmpty(content.C_ExamineBy))
            {
                content.C_ExamineBy = this._claims.ApiUserId.ToString();
                content.D_ExamineOn = DateTime.Now;
            }
            content.C_Remark = updateModel.C_Remark;
            content.C_LastUpdatedBy = this._claims.ApiUserId.ToString();
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = updateModel.C_Status;

            this._repository.Update(content);
            var result = await this._repository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("更新失败");
            }

        }
        #endregion

        #region [报警流转处理]
        /// <summary>
        /// 报警流转处理
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        public async Task OrderFlowAsync(string code,UpdateAlarmOrderViewModel updateModel)
        {
            //判断存不存
            var items = await this._repository.GetByConditionAsync(C => C.C_ID == code);
            TMTN_AlarmOrder content = items.FirstOrDefault();
            if (content == null)
            {
                throw new System.Exception("没有此数据");
            }

            bool result = false;
            try
            {
                this._unitOfWork.BeginTransaction();
                // The examiner is stamped only once, on the first move to status "2", "3" or "5"
                // while none is set. For example, a move to "4" with no examiner leaves both
                // fields empty; a later move to "3" then fills them.
                if (string.IsNullOrEmpty(content.C_ExamineBy) && (updateModel.C_Status == "2" || updateModel.C_Status == "3" || updateModel.C_Status == "5"))
                {
                    content.C_ExamineBy = this._claims.ApiUserId.ToString();
                    content.D_ExamineOn = DateTime.Now;
                }
                content.C_LastUpdatedBy = this._claims.ApiUserId.ToString();
                content.D_LastUpdatedOn = DateTime.Now;
                // Any status string from the model is accepted as is; no transition order is
                // enforced here.
                content.C_Status = updateModel.C_Status;

                //修改-报警
                result = await _unitOfWork.RegisterDirty<TMTN_AlarmOrder>(content);
                if (!result)
                {
                    throw new System.Exception("更新失败");
                }

                //添加數據-处理记录
                TMTN_AlarmHandleRecord record = new TMTN_AlarmHandleRecord();
                record.C_ID = Guid.NewGuid().ToString();
                record.C_AlarmOrderCode = content.C_ID;
                // Unlike CreateOrderAsync, the record text is copied without a default, so it may
                // be empty.
                record.C_Record = updateModel.C_Record;
                record.C_Remark = updateModel.C_Remark;
                record.C_CreateBy = this._claims.ApiUserId.ToString();
                record.D_CreateOn = DateTime.Now;
                // The record's status mirrors the order's new status, giving a status history; the
                // attachments below still get status "1".
                record.C_Status = updateModel.C_Status;
                result = await _unitOfWork.RegisterNew<TMTN_AlarmHandleRecord>(record);
                if (!result)
                {
                    throw new System.Exception("创建失败");
                }

                //添加數據-附件
                if (updateModel.fileList != null && updateModel.fileList.Count > 0)
                {
                    // Same attachment handling as in CreateOrderAsync, tied to this flow record's
                    // C_ID.
                    List<TMTN_AlarmHandleRecordApp> fileList = new List<TMTN_AlarmHandleRecordApp>();
                    foreach (var item in updateModel.fileList)
                    {
                        var app = new TMTN_AlarmHandleRecordApp()
                        {
                            C_ID = Guid.NewGuid().ToString(),
                            C_AlarmHandleRecordCode = record.C_ID,
                            C_Name = item.C_Name,
                            C_Url = item.C_Url,
                            C_Type = item.C_Type,
                            C_CreateBy = this._claims.ApiUserId.ToString(),
                            D_CreateOn = DateTime.Now,
                            C_Status = "1"
                        };
                        fileList.Add(app);
                    }
                    if (fileList.Count > 0)
                    {
                        result = await _unitOfWork.RegisterRangeNew<TMTN_AlarmHandleRecordApp>(fileList);
                        if (!result)
                        {
                            throw new System.Exception("创建失败");
                        }
                    }
                }
            }
			catch
			{
				// As in CreateOrderAsync, clearing result before the rollback keeps the finally
				// block from committing.
				result = false;
				_unitOfWork.Rollback();
				throw;
			}
			finally
			{
				if (result) await _unitOfWork.CommitAsync();
			}
        }
        #endregion

        #region [删除]
        /// <summary>
        /// 删除一条记录
        /// </summary>
        /// <param name="id"></param>
        public async Task DeleteAsync(string id)
        {
            // Deletion is soft: the row stays and only its status, last updater and update time
            // change.
            var content = await this._repository.GetByIdAsync(id.ToString());

            if (content == null)
            {
                throw new System.Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = this._claims.ApiUserId.ToString();
            content.D_LastUpdatedOn = DateTime.Now;
            // Status "0" marks the order deleted; the duplicate check in the create methods still
            // sees such rows.
            content.C_Status = "0";
            this._repository.Update(content);
            var result = await this._repository.SaveAsync();
            if (!result)
            {
                throw new System.Exception("删除失败");
            }
        }

        #endregion

        #region [分頁調用]

        /// <summary>
        /// 获取分頁列表
        /// </summary>
        /// <param name="searchModel">报警記錄的查詢條件</param>
        /// <returns></returns>
        public async Task<IEnumerable<AlarmOrderViewModel>> GetAlarmOrderList(AlarmOrderSearchModel searchModel)
        {
            // Filtering and paging are done entirely by the repository from the search model.
            var content = await this._repository.GetAlarmOrderList(searchModel);
            return content;
        }
        #endregion

        #region [統計]
        /// <summary>
        /// 获取报警統計
        /// </summary>
        /// <param name="storeCode">门店編碼</param>
        /// <returns></returns>
        public async Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode)
        {
            // Passes the store code straight to the repository, which builds the statistics.
            var content = await this._repository.GetAlarmOrderStatisticsAsync(storeCode);
            return content;
        }
        /// <summary>
        /// 获取门店报警統計
        /// </summary>
        /// <param name="storeCode">门店編碼</param>
        /// <returns></returns>
        public async Task<RepairStatistics> GetAlarmOrderStatisticsAsync(string storeCode, int months)
        {
            var content = await this._repository.GetAlarmOrderStatisticsAsync(storeCode, months);
            return content;
        }
        #endregion

        #region [报警记录分頁調用]

        /// <summary>
        /// 获取报警记录分頁列表
        /// </summary>
        /// <param name="searchModel">报警記錄的查詢條件</param>
        /// <returns></returns>
        public async Task<IEnumerable<AlarmOrderRecordViewModel>> GetAlarmOrderRecordList(AlarmOrderSearchModel searchModel)
        {
            // Fills each record's attachments with one query per record. Records without
            // attachments keep the fileList the repository returned, and null entries are skipped.
            var list = await this._recorRrepository.GetAlarmOrderRecordList(searchModel);
            foreach (var record in list)
            {
                if (record != null)
                {
                    var fileList = await this._recorAppRrepository.GetByConditionAsync(t => t.C_AlarmHandleRecordCode == record.C_ID);
                    if (fileList.Count() > 0)
                    {
                        // AutoMapper converts the attachment entities to AlarmOrderFile view
                        // models, and they are materialized into a list for the record.
                        var file = this._mapper.Map<IEnumerable<TMTN_AlarmHandleRecordApp>, IEnumerable<AlarmOrderFile>>(fileList);
                        record.fileList = file.ToList();
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获取报警记录附件
        /// </summary>
        /// <param name="RecordId">处理记录编码</param>
        /// <returns></returns>
        public async Task<IEnumerable<AlarmOrderFile>> GetAlarmOrderRecordAppList(string RecordId)
        {
            // Returns the attachments of one handle record; an ID with no matches maps to an empty
            // sequence.
            var fileList = await this._recorAppRrepository.GetByConditionAsync(t => t.C_AlarmHandleRecordCode == RecordId);
            var list = this._mapper.Map<IEnumerable<TMTN_AlarmHandleRecordApp>, IEnumerable<AlarmOrderFile>>(fileList);
            return list;
        }
        #endregion

        #region [詳情]

        /// <summary>
        /// 根据Id获取详情
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<AlarmOrderViewModel> GetByIdAsync(string id)
        {
            // Paging is turned off, so the single matching order is not dropped by page bounds.
            var searchModel = new AlarmOrderSearchModel() { IsPagination = false };
            searchModel.C_ID = id;
            var content = await this._repository.GetAlarmOrderList(searchModel);
            var entity = content.FirstOrDefault();
            if (entity != null)
            {
                // The same search model, carrying C_ID, is handed to the record repository to
                // fetch this order's history.
                var list = await this._recorRrepository.GetAlarmOrderRecordList(searchModel);
                foreach (var record in list)
                {
                    if (record != null)
                    {
                        var fileList = await this._recorAppRrepository.GetByConditionAsync(t => t.C_AlarmHandleRecordCode == record.C_ID);
                        if (fileList.Count() > 0)
                        {
                            var file = this._mapper.Map<IEnumerable<TMTN_AlarmHandleRecordApp>, IEnumerable<AlarmOrderFile>>(fileList);
                            record.fileList = file.ToList();
                        }
                    }
                }
                // The history, with attachments filled in above, is attached to the order view.
                entity.historyRecord = list.ToList();
				//查詢通告文件
				var fileSearch = new TsysMessageFileSearchModel();
				fileSearch.C_MessageCode = entity.C_MessageCode;
				fileSearch.IsPagination = false;
				fileSearch.C_Status = "1";
				// The repository result is cast to List, which the messageFile property needs.
				entity.messageFile = (List<MessageFileViewModel>)await _tsysMessageFileRepository.GetList(fileSearch);
			}
            // Returns the first matching order, or null when no order has this ID; in that case no
            // history or files are loaded.
            return content.FirstOrDefault();
        }

		/// <summary>
		/// 根据MessageCode获取详情
		/// </summary>
		/// <param name="messageCode"></param>
		/// <returns></returns>
		public async Task<AlarmOrderViewModel> GetByMessageCodeAsync(string messageCode)
        {
            // Same steps as GetByIdAsync, but the order is found by C_MessageCode instead of C_ID.
            var searchModel = new AlarmOrderSearchModel() { IsPagination = false };
            searchModel.C_MessageCode = messageCode;
            var content = await this._repository.GetAlarmOrderList(searchModel);
            var entity = content.FirstOrDefault();
            if (entity != null)
            {
                // The record repository receives the search model carrying C_MessageCode, not
                // C_ID.
                var list = await this._recorRrepository.GetAlarmOrderRecordList(searchModel);
                foreach (var record in list)
                {
                    if (record != null)
                    {
                        var fileList = await this._recorAppRrepository.GetByConditionAsync(t => t.C_AlarmHandleRecordCode == record.C_ID);
                        if (fileList.Count() > 0)
                        {
                            var file = this._mapper.Map<IEnumerable<TMTN_AlarmHandleRecordApp>, IEnumerable<AlarmOrderFile>>(fileList);
                            record.fileList = file.ToList();
                        }
                    }
                }
                entity.historyRecord = list.ToList();
				//查詢通告文件
				var fileSearch = new TsysMessageFileSearchModel();
				fileSearch.C_MessageCode = entity.C_MessageCode;
				fileSearch.IsPagination = false;
				fileSearch.C_Status = "1";
				entity.messageFile = (List<MessageFileViewModel>)await _tsysMessageFileRepository.GetList(fileSearch);
			}
            // Returns null when no order has this message code.
            return content.FirstOrDefault();
        }
        #endregion

        #region [统计报修记录]
        /// <summary>
        /// 统计报修记录
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<AlarmOrderStatistics> AlarmOrderStatistics(AlarmOrderSearchModel searchModel)
        {
            // Loads every order that matches the search model, then counts them by status in
            // memory.
            var content = await this._repository.GetAlarmOrderList(searchModel);
            // A null or empty result gives an object with all seven counts at zero, never null.
            if (content == null || content.Count() == 0)
            {
                return new AlarmOrderStatistics()
                {
                    Approval = 0,
                    Confirm = 0,
                    RepairOn = 0,
                    Complete = 0,
                    Cancel = 0,
                    RepairRework = 0,
                    RepairCompleted = 0
                };
            }

            // Each count covers one status code from "1" to "7". For example, statuses
            // "1","1","3","7" give Approval 2, RepairOn 1, RepairCompleted 1 and zero for the
            // rest. Orders in "0" or any other code fall into no count.
            AlarmOrderStatistics statistics = new AlarmOrderStatistics()
            {
                Approval = content.Where(t => t.C_Status == "1").Count(),
                Confirm = content.Where(t => t.C_Status == "2").Count(),
                RepairOn = content.Where(t => t.C_Status == "3").Count(),
                Complete = content.Where(t => t.C_Status == "4").Count(),
                Cancel = content.Where(t => t.C_Status == "5").Count(),
                RepairRework = content.Where(t => t.C_Status == "6").Count(),
                RepairCompleted = content.Where(t => t.C_Status == "7").Count()
            };

            return statistics;
        }
        #endregion

        /// <summary>
        /// Part of the interface but always throws NotSupportedException; updates go through
        /// UpdateAsync or OrderFlowAsync.
        /// </summary>
        public Task<int> UpdateOneAsync(AlarmOrderViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Always throws NotSupportedException; the create methods check existence themselves by
        /// C_MessageCode.
        /// </summary>
        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
