/*
 * Serves inspection records: it creates and updates records, and creates a record's items and
 * images in one call that also pushes alarms for abnormal items. It also deletes records, runs
 * pass-through searches and builds chart data for the app and the full-screen display. Reads and
 * statistics go to the record, repair-order and maintenance repositories, and AutoMapper converts
 * between entities and view models. Writes stamp audit columns from the claims accessor and save
 * through the record repository, throwing an exception whenever a save reports false. The last
 * three interface members are not supported and throw.
 */
using AutoMapper;
using log4net;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Zentato.Core.Common.Extensions;
using Zentato.Core.Common.UserClaime;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.Shared;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Repository.Interface;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TispRecordService : ITispRecordService
    {
        /// <summary>
        /// Source of ApiUserId, which is written into the create and last-update audit columns of
        /// records and items.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        private readonly ITispRecordRepository _repository;
        private readonly ITmtnRepairOrderRepository _tmtnRepairOrderRepository;
        private readonly ITmtnDevOpsRepository _tmtnDevOpsRepository;
        private readonly ITispRecordItemRepository _tispRecordItemRepository;
        private readonly ITispRecordImageRepository _tispRecordImageRepository;
        private readonly IMapper _mapper;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ITsysUserRepository _tsysUserRepository;
        private readonly IPushMsgService _pushMsgService;

        public TispRecordService(IClaimsAccessor claims,
            ITispRecordRepository repository,
            ITmtnDevOpsRepository tmtnDevOpsRepository,
            ITmtnRepairOrderRepository tmtnRepairOrderRepository,
            ITispRecordItemRepository tispRecordItemRepository,
            ITispRecordImageRepository tispRecordImageRepository,
            IMapper mapper,
            IHttpClientFactory httpClientFactory,
            ITsysUserRepository tsysUserRepository,
            IPushMsgService pushMsgService)
        {
            _repository = repository;
            _tmtnRepairOrderRepository = tmtnRepairOrderRepository;
            _tmtnDevOpsRepository = tmtnDevOpsRepository;
            _tispRecordItemRepository = tispRecordItemRepository;
            _tispRecordImageRepository = tispRecordImageRepository;
            _mapper = mapper;
            _claims = claims;
            _httpClientFactory = httpClientFactory;
            _tsysUserRepository = tsysUserRepository;
            _pushMsgService = pushMsgService;
        }
        /// <summary>
        /// The repository already returns detail view models, so the search model is passed through
        /// and nothing is mapped here.
        /// </summary>
        public async Task<IEnumerable<TispRecordDetailViewModel>> GetRecordsConditionAsync(TispRecordSearchModel searchModel)
        {
            var returnResult = await _repository.GetRecordsConditionAsync(searchModel);

            return returnResult;
        }

        /// <summary>
        /// 创建巡检内容
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TispRecordViewModel viewModel)
        {
            // Both the creation and last-update stamps get the same user and local time, followed
            // by one Create and one save; a false save result becomes an exception.
            var record = _mapper.Map<TISP_Record>(viewModel);

            record.C_CreateBy = _claims.ApiUserId;
            record.D_CreateOn = DateTime.Now;

            record.C_LastUpdatedBy = _claims.ApiUserId;
            record.D_LastUpdatedOn = DateTime.Now;

            _repository.Create(record);

            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Creates an inspection record from the view model, then its items, then each item's
        /// images, and raises an alarm push for every abnormal item that has alarm details.
        /// </summary>
        public async Task CreateRecordAsync(TispRecordCreateViewModel viewModel)
        {
            var record = _mapper.Map<TISP_Record>(viewModel);
            // Ids are generated here rather than left to the store, because each item must carry
            // the record's C_ID in C_RecordCode and each image must carry its item's C_ID.
            record.C_ID = Guid.NewGuid();

            record.C_CreateBy = _claims.ApiUserId;
            record.D_CreateOn = DateTime.Now;
            // A single item with status "0" marks the whole record "2": item statuses "1", "0",
            // "1" give status "2". Otherwise the status is whatever the mapper copied from the
            // view model.
            if (viewModel.TispRecordItemList.Where(i => i.C_Status == "0").Any())
            {
                record.C_Status = "2";
            }

            // The record is created and saved before the loop, so each item saved below refers to
            // a record that has already been stored.
            await _repository.CreateOneAsync(record);

            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("创建失败");
            }
            // Items are handled one at a time: create and save the item, save its images, then
            // push an alarm if needed. A failed save throws, and later items are not reached.
            foreach (var itemViewModel in viewModel.TispRecordItemList)
            {
                var item = _mapper.Map<TISP_RecordItem>(itemViewModel);
                item.C_ID = Guid.NewGuid();
                item.C_RecordCode = record.C_ID;
                item.C_CreateBy = _claims.ApiUserId;
                item.D_CreateOn = DateTime.Now;
                await _tispRecordItemRepository.CreateOneAsync(item);

                var resultItem = await _repository.SaveAsync();
                if (!resultItem)
                {
                    throw new Exception("创建失败");
                }

                // A null or empty FilePaths list means the item has no images. Each path becomes
                // one image row with status "1", saved on its own.
                if (itemViewModel.FilePaths != null && itemViewModel.FilePaths.Any())
                {
                    foreach (var imgPath in itemViewModel.FilePaths)
                    {
                        await _tispRecordImageRepository.CreateOneAsync(new TISP_RecordImage { C_RecordItemCode = item.C_ID, C_ImageUrl = imgPath, C_Status = "1" });
                        var resultItemImage = await _repository.SaveAsync();
                        if (!resultItemImage)
                        {
                            throw new Exception("创建失败");
                        }
                    }
                }

                //异常推送
                if (item.C_Status == "0")
                {
                    var itemDetails = await _tispRecordItemRepository.GetAlarmRecordsByRecordItemIdAsync(item.C_ID);
                    var itemDetail = itemDetails.FirstOrDefault();
                    // With no alarm detail row there is nothing to push, so the loop goes on to
                    // the next item.
                    if (itemDetail == null)
                    {
                        continue;
                    }
                    // The push gets message type "MSG_TYPE_003", the first alarm detail row, the
                    // record's spot code, the item id and status "0" as strings, and null for the
                    // other two arguments.
                    await _pushMsgService.PushRecordMsgAsync("MSG_TYPE_003", itemDetail, null, record.C_SpotCode.ToString(), item.C_ID.ToString(), "0", null);
                }
            }
        }

        /// <summary>
        /// Maps every view model, then creates and saves each record in turn. Unlike
        /// CreateOneAsync, it sets only the two timestamps and no user ids.
        /// </summary>
        public async Task CreateRecordAndImageAsync(IEnumerable<TispRecordViewModel> viewModel)
        {
            var recordList = _mapper.Map<IEnumerable<TISP_Record>>(viewModel);

            foreach (var record in recordList)
            {
                record.D_CreateOn = DateTime.Now;
                record.D_LastUpdatedOn = DateTime.Now;
                _repository.Create(record);

                var result = await _repository.SaveAsync();
                if (!result)
                {
                    throw new Exception("创建失败");
                }
            }
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        public async Task DeleteAsync(Guid id)
        {
            // An unknown id raises an exception before any delete is attempted.
            var record = await _repository.GetByIdAsync(id);
            if (record == null)
            {
                throw new Exception("没有此巡检内容");
            }
            
            _repository.Delete(record);

            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 获取全部
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TispRecordViewModel>> GetAllAsync(string storeCode)
        {
            // The repository filters by store code; the result is mapped to view models and
            // materialised with ToList.
            var pagedList = await _repository.GetByStoreCodeAsync(storeCode);

            var recordDtoList = _mapper.Map<IEnumerable<TispRecordViewModel>>(pagedList);

            return recordDtoList.ToList();
        }

        public async Task<IEnumerable<AllSpotRecordWithDevViewModel>> GetAllSpotRecordAsync(AllSpotRecordSearchModel searchModel)
        {
            var pagedList = await _repository.GetAllSpotRecordAsync(searchModel);


            return pagedList;
        }
        public async Task<IEnumerable<AllSpotRecordViewModel>> GetUserSpotRecordAsync(UserSpotRecordSearchModel searchModel)
        {
            var pagedList = await _repository.GetUserSpotRecordAsync(searchModel);
            return pagedList;
        }

        public async Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodaySpotRecordsAsync(Guid id, string storeCode)
        {
            var pagedList = await _repository.GetUserTodaySpotRecordsAsync(Guid.Empty, storeCode);
            return pagedList;
        }

        public async Task<IEnumerable<AllSpotRecordViewModel>> GetUserTodayNotSpotRecordsAsync(Guid id, string storeCode)
        {
            var pagedList = await _repository.GetUserTodayNotSpotRecordsAsync(Guid.Empty, storeCode);
            return pagedList;
        }


        public async Task<int> GetUserTodaySpotRecordCountAsync(Guid id, string storeCode)
        {
            var result = 0;
            // The count comes from a repository query that takes only the store code, and the
            // initial 0 is always replaced by it.
            result = await _repository.GetAllTodaySpotRecordCountAsync(storeCode);
            return result;
        }

        public async Task<int> GetUserTodayNotSpotRecordCountAsync(Guid id, string storeCode)
        {
            var result = 0;
            // Same pattern as the count above, using the query for spots not yet inspected today.
            result = await _repository.GetAllTodayNotSpotRecordCountAsync(storeCode);
            return result;
        }


        /// <summary>
        /// 按ID查询
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TispRecordViewModel> GetByIdAsync(Guid id)
        {

            // No null check here, so an unknown id yields whatever AutoMapper maps from a null
            // source.
            var record = await _repository.GetByIdAsync(id);

            var recordDto = _mapper.Map<TispRecordViewModel>(record);

            return recordDto;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="id"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(Guid id, TispRecordUpdateViewModel updateModel)
        {
            // The record is loaded first so that the mapping below changes only the members the
            // update model maps, and other stored values are kept.
            var record = await _repository.GetByIdAsync(id);
            if (record == null)
            {
                throw new Exception("没有此巡检记录");
            }
            // The audit fields are set before the mapping, so if the update model's mapping also
            // writes these members, its values win.
            record.C_LastUpdatedBy = _claims.ApiUserId;
            record.D_LastUpdatedOn = DateTime.Now;
            _mapper.Map(updateModel, record);

            _repository.Update(record);

            var result = await _repository.SaveAsync();

            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        #region app统计
        public async Task<TispRecord30DaysStatisticsViewModel> GetRecords30DaysStatisticsAsync(string storeCode)
        {
            var pagedList = await _repository.GetRecords30DaysStatisticsAsync(storeCode);
            var model = new TispRecord30DaysStatisticsViewModel();
            // The "normal" series holds totals, not normal counts: Normal 5 and Abnormal 2 give
            // "7". Convert.ToInt32 treats a null value as 0, and each total is stored as a string
            // in an object array.
            object[] g = pagedList.Select(d => (Convert.ToInt32(d.Normal) + Convert.ToInt32(d.Abnormal)).ToString()).ToArray();
            object[] normal = g;
            // The abnormal, total and day arrays are projected from the same row order, so index i
            // in each array refers to the same day.
            var abnormal = pagedList.Select(d => d.Abnormal).ToArray();
            var specificDay = pagedList.Select(d => d.SpecificDay).ToArray();
            model.AbnormalArray = abnormal;
            model.NormalArray = normal;
            model.SpecificDayArray = specificDay;
            return model;
        }
        public async Task<TispAlarmRecovery7DaysStatisticsViewModel> GetAlarmRecovery7DaysStatisticsAsync(string storeCode)
        {
            var pagedList = await _repository.GetAlarmRecovery7DaysStatisticsAsync(storeCode);
            var model = new TispAlarmRecovery7DaysStatisticsViewModel();
            // The three arrays come from the same rows, so they stay parallel by index, one entry
            // per day returned by the repository.
            var alarm = pagedList.Select(d => d.Alarm).ToArray();
            var recovery = pagedList.Select(d => d.Recovery).ToArray();
            var specificDay = pagedList.Select(d => d.SpecificDay).ToArray();
            model.AlarmArray = alarm;
            model.RecoveryArray = recovery;
            model.SpecificDayArray = specificDay;
            return model;
        }
        public async Task<TodaySpotStatistics> GetTodaySpotStatisticsAsync(string storeCode)
        {
            var model = await _repository.GetTodaySpotStatisticsAsync(storeCode);
            return model;
        }
        public async Task<TodaySpotContentStatistics> GetTodaySpotContentStatisticsAsync(string storeCode)
        {
            var model = await _repository.GetTodaySpotContentStatisticsAsync(storeCode);
            return model;
        }
        public async Task<Record12MonthStatisticsViewModel> GetRecord12MonthStatisticsAsync(string storeCode)
        {
            var pagedList = await _repository.GetRecord12MonthStatisticsAsync(storeCode);
            var model = new Record12MonthStatisticsViewModel();
            // Counts and month labels share the repository's row order, so the chart pairs them by
            // index.
            var recordCount = pagedList.Select(d => d.RecordCount).ToArray();
            var specificMonth = pagedList.Select(d => d.SpecificMonth).ToArray();
            model.RecordCountArray = recordCount;
            model.SpecificMonthArray = specificMonth;
            return model;
        }

        public async Task<IEnumerable<FullScreenRecordItem>> GetRecord12MonthStatisticsFullScreenAsync(string storeCode)
        {
            var pagedList = await _repository.GetRecord12MonthStatisticsAsync(storeCode);
            // A null or empty result returns null rather than an empty sequence, so callers must
            // handle null.
            if (pagedList == null || (pagedList != null && !pagedList.Any()))
            {
                List<FullScreenRecordItem> recordItemDetail = null;
                return await Task.FromResult(recordItemDetail);
            }
            // x is the month label and y is the count as a string. The Select is deferred and runs
            // when the caller enumerates it.
            var q = pagedList.Select(b => new FullScreenRecordItem()
            {
                x = b.SpecificMonth,
                y = Convert.ToString(b.RecordCount)

            });
            return q;

        }


        /// <summary>
        /// Builds three labelled series for the full-screen chart: inspections, repair orders and
        /// maintenance. Each uses part of its own repository's monthly statistics.
        /// </summary>
        public async Task<IEnumerable<FullScreenRecordItem>> GetAllDevOpsRecord12MonthStatisticsFullScreenAsync(string storeCode)
        {
            var recordPagedList = await _repository.GetRecord12MonthStatisticsAsync(storeCode);
            var repairOrderPagedList = await _tmtnRepairOrderRepository.GetRecord12MonthStatisticsAsync(storeCode);
            var devOpsPagedList = await _tmtnDevOpsRepository.GetRecord12MonthStatisticsAsync(storeCode);

            // Only the inspection list decides the null return. The other two lists are used as
            // they come.
            if (recordPagedList == null || (recordPagedList != null && !recordPagedList.Any()))
            {
                List<FullScreenRecordItem> recordItemDetail = null;
                return await Task.FromResult(recordItemDetail);
            }

            // Skip(7) then Take(6): with twelve monthly rows, this yields rows 8 to 12, which is
            // five items. Here the axes are the reverse of the previous method, with x as the
            // count and y as the month.
            var qRecord = recordPagedList.Skip(7).ToList().Take(6).Select(b => new FullScreenRecordItem()
            {
                colorField = "点检",
                x = Convert.ToString(b.RecordCount),
                y = b.SpecificMonth
            });

            // Same slice and layout as the inspection series, labelled as repair so the chart can
            // tell the series apart by colorField.
            var qRepairOrder = repairOrderPagedList.Skip(7).ToList().Take(6).Select(b => new FullScreenRecordItem()
            {
                colorField = "维修",
                x = Convert.ToString(b.RecordCount),
                y = b.SpecificMonth
            });


            // Same slice and layout again, with the maintenance label.
            var qDevOps = devOpsPagedList.Skip(7).ToList().Take(6).Select(b => new FullScreenRecordItem()
            {
                colorField = "维保",
                x = Convert.ToString(b.RecordCount),
                y = b.SpecificMonth
            });



            // Union joins the three series and drops items that are equal under
            // FullScreenRecordItem's equality. The result is lazy and is evaluated when
            // enumerated.
            return qRecord.Union(qRepairOrder).Union(qDevOps);

        }
        #endregion

        /// <summary>
        /// Alias that returns the same mapped view model as GetByIdAsync.
        /// </summary>
        public Task<TispRecordViewModel> GetRecordAsync(Guid id) => GetByIdAsync(id);

        /// <summary>
        /// Not supported by this service; any call throws NotSupportedException.
        /// </summary>
        public Task<int> UpdateOneAsync(TispRecordViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported; any call throws NotSupportedException.
        /// </summary>
        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported; any call throws NotSupportedException, so filtering must go through the
        /// search-model methods above.
        /// </summary>
        public Task<IEnumerable<TispRecordViewModel>> GetByConditionAsync(Expression<Func<TispRecordViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
