/*
 * Turns repository results for device maintenance records into dashboard series and status counts,
 * and creates, soft-deletes, updates and queries those records. Statistics and full-screen methods
 * call one repository query each and reshape the rows, returning null or zeroed counts when
 * nothing comes back. Write methods fill audit fields from the current user claims and commit with
 * SaveAsync, throwing when the save reports false. Image paths live in a second repository as rows
 * whose C_DevOpsContentCode holds the parent record's C_ID. Deletion only sets C_Status to "0",
 * and the list query keeps only rows whose status is "1".
 */
using AutoMapper;
using LinqKit;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zentato.Inspection.Service
{
    public class TmtnDevOpsService : ITmtnDevOpsService
    {
        /// <summary>
        /// Main record store; every statistics, full-screen and CRUD query below goes through it.
        /// </summary>
        private readonly ITmtnDevOpsRepository _repository;
        /// <summary>
        /// Holds image rows tied to a record through C_DevOpsContentCode; CreateDevOpsAsync writes
        /// them and GetConditionAsync reads them back.
        /// </summary>
        private readonly ITmtnDevOpsRecordAppRepository _tmtnDevOpsAppRepository;
        private readonly ITmtnDevOpsRecordRepository _tmtnDevOpsRecordRepository;

        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, which every write stamps into the creator, updater or examiner
        /// fields.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        public TmtnDevOpsService(IClaimsAccessor claims, ITmtnDevOpsRecordRepository tmtnDevOpsRecordRepository,
            ITmtnDevOpsRepository repository, ITmtnDevOpsRecordAppRepository tmtnDevOpsAppRepository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _tmtnDevOpsAppRepository = tmtnDevOpsAppRepository;
            _tmtnDevOpsRecordRepository = tmtnDevOpsRecordRepository;
        }

        /// <summary>
        /// //设备运维统计
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        public async Task<TispRecord30DaysStatisticsViewModel> GetRecords30DaysStatisticsAsync(string storeCode)
        {
            // The three arrays below are built from the same row sequence in the same order, so
            // index i in each refers to one day; for example, three returned rows give
            // three-element arrays whose first entries all describe the first row.
            var pagedList = await _repository.GetRecords30DaysStatisticsAsync(storeCode);
            var model = new TispRecord30DaysStatisticsViewModel();
            var normal = pagedList.Select(d => (object)d.Normal).ToArray();
            var abnormal = pagedList.Select(d => (object)d.Abnormal).ToArray();
            var specificDay = pagedList.Select(d => d.SpecificDay).ToArray();
            model.AbnormalArray = abnormal;
            model.NormalArray = normal;
            model.SpecificDayArray = specificDay;
            return model;
        }

        /// <summary>
        /// //全屏运维统计
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        public async Task<IEnumerable<FullScreenRecordItem>> GetRecords30DaysStatisticsFullScreenAsync(string storeCode)
        {
            // Same repository query as the chart method, but each row becomes one x/y point
            // instead of separate series.
            var pagedList = await _repository.GetRecords30DaysStatisticsAsync(storeCode);
            // With no rows the caller receives null (the default of an interface type), not an
            // empty sequence.
            if (pagedList == null || !pagedList.Any())
            {
                var recordItemDetail = default(IEnumerable<FullScreenRecordItem>);
                return await Task.FromResult(recordItemDetail);
            }
            // Select is deferred, so the conversion runs each time the caller enumerates the
            // result; y is the row's Total as text, e.g. Total 12 gives "12".
            var q = pagedList.Select(b => new FullScreenRecordItem
            {
                x = b.SpecificDay,
                y = Convert.ToString(b.Total)
            });
            return q;
        }

        /// <summary>
        /// //全屏设备运维(通过设备ID查询)
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<DevOpsFullScreenRecord>> GetDevOpsFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel)
        {
            var pagedList = await _repository.GetDevOpsFullScreenByDevIdAsync(searchModel);
            // FirstOrDefault() is null both for an empty sequence and for one whose first element
            // is null, and either case returns null to the caller.
            if (pagedList == null || pagedList.FirstOrDefault() == null)
            {
                var recordItemDetail = default(IEnumerable<DevOpsFullScreenRecord>);
                return await Task.FromResult(recordItemDetail);
            }
            return pagedList;
        }

        /// <summary>
        /// //全屏设备报修(通过设备ID查询)
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<DevOpsFullScreenRecord>> GetDevRepairFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel)
        {
            // Same shape as the maintenance lookup but backed by the repository's repair query,
            // with the same null-on-empty rule.
            var pagedList = await _repository.GetDevRepairFullScreenByDevIdAsync(searchModel);
            if (pagedList == null || pagedList.FirstOrDefault() == null)
            {
                var recordItemDetail = default(IEnumerable<DevOpsFullScreenRecord>);
                return await Task.FromResult(recordItemDetail);
            }
            return pagedList;
        }

        /// <summary>
        /// //全屏设备巡店记录联动
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<DevOpsFullScreenRecord>> GetISPRecordAsync(DevOpsItemSearchModel searchModel)
        {
            // Same null-on-empty rule as the two full-screen lookups above.
            var pagedList = await _repository.GetISPRecordAsync(searchModel);
            if (pagedList == null || pagedList.FirstOrDefault() == null)
            {
                var recordItemDetail = default(IEnumerable<DevOpsFullScreenRecord>);
                return await Task.FromResult(recordItemDetail);
            }
            return pagedList;
        }

        /// <summary>
        /// //全屏运维
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<RepairStatistics> GetDevOpsCountFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel)
        {
            // Reuses the full-screen maintenance query and only counts rows by Status, so it sees
            // the same rows GetDevOpsFullScreenByDevIdAsync returns.
            var pagedList = await _repository.GetDevOpsFullScreenByDevIdAsync(searchModel);
            if (pagedList == null || pagedList.FirstOrDefault() == null)
            {
                // An empty or missing result still yields an object with every count zero, so
                // callers need no null check here.
                return await Task.FromResult(new RepairStatistics
                {  
                    Approval =0,
                    Confirm = 0,
                    RepairOn = 0,
                    Complete= 0,
                    Cancel =0,
                    RepairRework =0,
                    RepairCompleted =0
                });
            }
            // Each Where enumerates the rows again, and a status outside 1 to 7 lands in no field;
            // for example, statuses 1, 1, 3, 9 give Approval 2, RepairOn 1, every other count 0,
            // and the 9 is dropped.
            var statis = new RepairStatistics();
            statis.Approval = pagedList.Where(x => x.Status == 1).Count();
            statis.Confirm = pagedList.Where(x => x.Status == 2).Count();
            statis.RepairOn = pagedList.Where(x => x.Status == 3).Count();
            statis.Complete = pagedList.Where(x => x.Status == 4).Count();
            statis.Cancel = pagedList.Where(x => x.Status == 5).Count();
            statis.RepairRework = pagedList.Where(x => x.Status == 6).Count();
            statis.RepairCompleted = pagedList.Where(x => x.Status == 7).Count();
            return statis;
        }

        /// <summary>
        /// //全屏报修统计
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<RepairStatistics> GetDevRepairCountFullScreenByDevIdAsync(DevOpsItemSearchModel searchModel)
        {
            // Mirrors the maintenance count above but over the repair query's rows.
            var pagedList = await _repository.GetDevRepairFullScreenByDevIdAsync(searchModel);
            if (pagedList == null || pagedList.FirstOrDefault() == null)
            {
                return await Task.FromResult(new RepairStatistics
                {
                    Approval = 0,
                    Confirm = 0,
                    RepairOn = 0,
                    Complete = 0,
                    Cancel = 0,
                    RepairRework = 0,
                    RepairCompleted = 0
                });
            }
            // Status values map to fields exactly as in the maintenance count; values outside 1 to
            // 7 are not counted.
            var statis = new RepairStatistics();
            statis.Approval = pagedList.Where(x => x.Status == 1).Count();
            statis.Confirm = pagedList.Where(x => x.Status == 2).Count();
            statis.RepairOn = pagedList.Where(x => x.Status == 3).Count();
            statis.Complete = pagedList.Where(x => x.Status == 4).Count();
            statis.Cancel = pagedList.Where(x => x.Status == 5).Count();
            statis.RepairRework = pagedList.Where(x => x.Status == 6).Count();
            statis.RepairCompleted = pagedList.Where(x => x.Status == 7).Count();
            return statis;
        }

        /// <summary>
        /// 创建一条记录
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TmtnDevOpsViewModel viewModel)
        {
            // Values mapped from the view model for ID, creator, creation time and status are
            // overwritten by the next four lines.
            var content = _mapper.Map<TMTN_DevOps>(viewModel);
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";
            _repository.Create(content);
            // Create only stages the entity; nothing is persisted until SaveAsync, and a false
            // result becomes an exception.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 运维登记微信小程序中使用
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public async Task<TMTN_DevOps> CreateDevOpsAsync(TmtnDevOpsViewModel content)
        {
            // Only name, spot code and remark come from the input; ID, creator, time and status
            // are set here.
            var record = new TMTN_DevOps();
            record.C_Name = content.C_Name;
            record.C_SpotCode = content.C_SpotCode;
            record.C_Remark = content.C_Remark;
            // The ID is generated before the images are stored because each image row copies it
            // into C_DevOpsContentCode.
            record.C_ID = Guid.NewGuid().ToString();
            record.C_CreateBy = _claims.ApiUserId;
            record.D_CreateOn = DateTime.Now;
            record.C_Status = "1";
            if (content.FilePaths != null && content.FilePaths.Any())
            {
                foreach (var imgPath in content.FilePaths)
                {
                    // Each image path becomes its own row, staged and saved one at a time before
                    // the parent record is saved.
                    await _tmtnDevOpsAppRepository.CreateOneAsync(new TMTN_DevOpsRecordApp
                    {
                        C_ID = Guid.NewGuid().ToString(),
                        C_DevOpsContentCode = record.C_ID,
                        C_Name = "运维工单记录",
                        C_Url = imgPath,
                        C_Type = "1",
                        C_Remark = "",
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now,
                        C_Status = "1"
                    });
                    var resultItemImage = await _tmtnDevOpsAppRepository.SaveAsync();
                    // A failed image save throws at once, so images saved earlier stay stored and
                    // the parent record is not created.
                    if (!resultItemImage)
                    {
                        throw new Exception("创建失败");
                    }
                }
            }
            // The parent record is saved last, after every image row, and returned with its
            // generated ID.
            _repository.Create(record);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
            return record;
        }

        /// <summary>
        /// 根据Id删除数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task DeleteAsync(Guid id)
        {
            // The Guid is turned into its default hyphenated lowercase text, the same format
            // Guid.NewGuid().ToString() gives the IDs created in this class.
            var content = await _repository.GetByIdAsync(id.ToString());
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            // The row is kept and only marked with status "0" and the updater fields, which is why
            // GetAllAsync filters on status "1".
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 根据Code删除一条数据
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public async Task DeleteAsync(string code)
        {
            // Looks the record up by matching C_ID to the string, then uses the first match; it
            // stamps and marks the row the same way as the Guid overload.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 查询所有数据
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnDevOpsViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // The status filter runs in memory after the repository returns all rows, so every row
            // is loaded before rows whose status is not "1" are dropped.
            var contentDtoList = _mapper.Map<IEnumerable<TmtnDevOpsViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        /// <summary>
        /// 根据条件获取数据
        /// </summary>
        /// <param name="searchModel">查询模型</param>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnDevOpsViewModel>> GetConditionAsync(TmtnDevOpsSearchModel searchModel)
        {
            // The predicate starts as true so that with no filters set every row matches; each
            // non-empty field then adds an AND clause.
            var predicate = PredicateBuilder.New<TMTN_DevOps>(true);
            if (!string.IsNullOrEmpty(searchModel.C_Status)) predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));
            if (!string.IsNullOrEmpty(searchModel.C_SpotCode)) predicate = predicate.And(i => i.C_SpotCode.Equals(searchModel.C_SpotCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID)) predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            // Name matches on substring, while status, spot code and ID must match exactly.
            if (!string.IsNullOrEmpty(searchModel.C_Name)) predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));
            // Paging behaviour is controlled by IsPagination, PageIndex and PageSize taken
            // straight from the search model.
            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", searchModel.IsPagination,
                    searchModel.PageIndex,
                    searchModel.PageSize, true);
            // The total is returned by writing it back into the caller's search model, not through
            // the return value.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TMTN_DevOps>, List<TmtnDevOpsViewModel>>(list.Rows);
            // Each row on the page triggers one more repository query to gather its image URLs
            // into FilePaths; a row with no images gets an empty list.
            foreach (var item in dtoList)
            {
                var devStoreList = await _tmtnDevOpsAppRepository.GetByConditionAsync(x => x.C_DevOpsContentCode == item.C_ID);
                item.FilePaths = devStoreList.Select(x => x.C_Url).ToList();
            }
            return dtoList;
        }

        /// <summary>
        /// 获取设备运维信息及图片
        /// </summary>
        /// <param name="searchModel">查询模型</param>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnDevOpsWithImageViewModel>> GetDevOpsWithImageAsync(TmtnDevOpsOrderSearchModel searchModel)
        {
            // Passed straight through; the repository builds the combined record and image view.
            var content = await _repository.GetDevOpsWithImageAsync(searchModel);
            return content;
        }

        /// <summary>
        /// 根据Id查询单条数据
        /// </summary>
        /// <param name="id"></param>
        public async Task<TmtnDevOpsViewModel> GetByIdAsync(Guid id)
        {
            // Returns the mapped view model; when no row matches, the result depends on how the
            // mapper handles null.
            var content = await _repository.GetByIdAsync(id.ToString());
            var contentDto = _mapper.Map<TmtnDevOpsViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// 获取一条数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<TMTN_DevOps> GetByIdAsync(string id)
        {
            // Returns the entity itself, not a view model, so callers see every stored field.
            var content = await _repository.GetByIdAsync(id.ToString());
            return content;
        }

        /// <summary>
        /// 根据Id更新数据
        /// </summary>
        /// <param name="code"></param>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(string code, TmtnDevOpsUpdateModel updateModel)
        {
            // Matches on C_ID like the string DeleteAsync overload; only C_Status is taken from
            // the update model.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // The examiner and last-updater fields get the same user, and their timestamps are set
            // by separate DateTime.Now reads.
            content.C_ExamineBy = _claims.ApiUserId;
            content.C_ExamineOn = DateTime.Now;
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            content.C_Status = updateModel.C_Status;
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// These members are not synchronous wrappers of real work: since they are not async, the
        /// NotSupportedException is thrown at the call itself rather than stored in a returned
        /// task.
        /// </summary>
        public Task<int> UpdateOneAsync(TmtnDevOpsViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TmtnDevOpsViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TmtnDevOpsViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
