/*
 * Records maintenance work and its attachments. A parent TMTN_DevOps row is linked to child
 * TMTN_DevOpsRecord rows through C_DevOpsCode, and each child can own TMTN_DevOpsRecordApp file
 * rows, linked through C_DevOpsContentCode to the child's C_ID. Every write takes the current API
 * user from the claims accessor and stamps it with DateTime.Now. Deletes set C_Status to "0" and
 * keep the row. Most read methods hand their work to the record repository or filter and map
 * entities to view models with AutoMapper.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LinqKit;
using System.Threading.Tasks;
using Zentato.Inspection.Model;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Common.Accessor.Interface;
using Newtonsoft.Json;

namespace Zentato.Inspection.Service
{
    public class TmtnDevOpsRecordService : ITmtnDevOpsRecordService
    {
        #region Constructors

        /// <summary>
        /// Repository for TMTN_DevOpsRecord rows; the update and delete paths also use its
        /// SaveAsync to commit changes.
        /// </summary>
        private readonly ITmtnDevOpsRecordRepository _repository;

        /// <summary>
        /// Despite the name, this repository stores TMTN_DevOpsRecordApp rows (file URL and name
        /// per record), not only images.
        /// </summary>
        private readonly ITmtnDevOpsRecordAppRepository _tmtnDevOpsRecordImageRepository;

        /// <summary>
        /// Repository for the parent TMTN_DevOps rows that group records under one generated C_ID.
        /// </summary>
        private readonly ITmtnDevOpsRepository _tmtnDevOpsRepository;

        private readonly IMapper _mapper;

        /// <summary>
        /// Supplies ApiUserId, written into the create, update and examine audit columns.
        /// </summary>
        private readonly IClaimsAccessor _claims;

        public TmtnDevOpsRecordService(IClaimsAccessor claims, ITmtnDevOpsRepository tmtnDevOpsRepository, ITmtnDevOpsRecordRepository repository, ITmtnDevOpsRecordAppRepository tmtnDevOpsRecordImageRepository, IMapper mapper)
        {
            _repository = repository;
            _tmtnDevOpsRecordImageRepository = tmtnDevOpsRecordImageRepository;
            _tmtnDevOpsRepository = tmtnDevOpsRepository;
            _mapper = mapper;
            _claims = claims;
        }

        /// <summary>
        /// 创建实体
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateOneAsync(TmtnDevOpsRecordViewModel viewModel)
        {
            // The mapped entity's id, creator, timestamp and status are overwritten below, so any
            // values the view model carried for them are ignored.
            var content = _mapper.Map<TMTN_DevOpsRecord>(viewModel);
            content.C_ID = System.Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";

            _repository.Create(content);

            // SaveAsync reports failure as false rather than throwing, so the result is turned
            // into an exception here.
            bool result = await _repository.SaveAsync();

            if (result == false)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// 创建服务
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        /// <exception cref="System.Exception"></exception>
        public async Task<string> CreateDevOpsRecordListAsync(TmtnDevOpsRecordListCreateModel model)
        {
            // The parent id is generated up front because every child record stores it in
            // C_DevOpsCode and the method returns it to the caller.
            string id = System.Guid.NewGuid().ToString();
            //保存工单表

            await _tmtnDevOpsRepository.CreateOneAsync(new TMTN_DevOps()
            {
                C_ID = id,
                C_SpotCode = model.C_SpotCode,
                C_Name = model.C_Name,
                C_Remark = model.C_Remark,
                C_CreateBy = _claims.ApiUserId,
                D_CreateOn = DateTime.Now,
                C_Status = "1"
            });

            // Records are collected here and written in one CreateRangeAsync call after the loop,
            // while each attachment is saved as soon as it is built.
            IList<TMTN_DevOpsRecord> devOpsRecordList = new List<TMTN_DevOpsRecord>();
            // A null TmtnRecordItemList makes this foreach throw NullReferenceException.
            foreach (var item in model.TmtnRecordItemList)
            {
                var record = new TMTN_DevOpsRecord();
                record.C_SpotDevOpsContentCode = item.C_SpotDevOpsContentCode;
                record.C_DevOpsCode = id;
                record.C_Record = item.C_Record;
                record.C_Remark = item.C_Remark;
                // The record's C_ID is assigned before the attachment loop because every
                // attachment row points back to it through C_DevOpsContentCode.
                record.C_ID = System.Guid.NewGuid().ToString();
                record.C_CreateBy = _claims.ApiUserId;
                record.D_CreateOn = DateTime.Now;
                record.C_Status = "1";

                devOpsRecordList.Add(record);
                // Items without paths, whether FilePaths is null or empty, get a record but no
                // attachment rows.
                if (item.FilePaths != null && item.FilePaths.Any())
                {
                    foreach (var imgPath in item.FilePaths)
                    {
                        // On this create path every attachment gets the same fixed C_Name literal.
                        // The update path takes names from FileNames.
                        await _tmtnDevOpsRecordImageRepository.CreateOneAsync(new TMTN_DevOpsRecordApp()
                        {
                            C_ID = System.Guid.NewGuid().ToString(),
                            C_DevOpsContentCode = record.C_ID,
                            C_Name = "维保记录",
                            C_Url = imgPath,
                            C_Type = "1",
                            C_Remark = "",
                            C_CreateBy = _claims.ApiUserId,
                            D_CreateOn = DateTime.Now,
                            C_Status = "1"
                        });

                        // Each attachment is committed on its own, so attachments are written to
                        // the store before the records they reference are inserted by
                        // CreateRangeAsync below.
                        bool resultItemImage = await _tmtnDevOpsRecordImageRepository.SaveAsync();
                        if (resultItemImage == false)
                        {
                            throw new System.Exception("创建失败");
                        }
                    }
                }
            }

            // CreateRangeAsync returns a count, not a bool; zero or a negative value is treated as
            // failure.
            int result = await _repository.CreateRangeAsync(devOpsRecordList);

            if(result<= 0)
            {
                throw new System.Exception("创建失败");

            }

            return id;         
        }

        /// <summary>
        /// 更新服务
        /// </summary>
        /// <param name="model"></param>
        /// <exception cref="System.Exception"></exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0006:Use implicit type", Justification = "接应类型转化复杂")]
        public async Task UpdataDevOpsRecordListAsync(TmtnDevOpsRecordListUpdataModel model)
        {
            // The parent work order is looked up by C_ID. If there are duplicate matches only the
            // first is used, and if there is none the method throws before anything is written.
            var items = await _tmtnDevOpsRepository.GetByConditionAsync(C => C.C_ID == model.C_DevOpsCode);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            // The incoming status is applied both to the parent and, below, to every new record
            // and attachment, so all rows written in one call share the same C_Status.
            content.C_Status = model.C_Status;
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;

            // Only status "2" or "5" fills the examiner columns. Any other status leaves
            // C_ExamineBy and C_ExamineOn with their current values.
            if (model.C_Status == "2" || model.C_Status == "5")
            {
                content.C_ExamineBy = _claims.ApiUserId;
                content.C_ExamineOn = DateTime.Now;
            }

            _tmtnDevOpsRepository.Update(content);

            // The parent change is committed through the record repository's SaveAsync, and its
            // result is not checked.
            bool resultDevOps = await _repository.SaveAsync();

            

            // Nothing already stored under this work order is changed or removed. Each call adds a
            // new set of records with fresh ids alongside any earlier ones.
            IList<TMTN_DevOpsRecord> devOpsRecordList = new List<TMTN_DevOpsRecord>();
            foreach (var item in model.TmtnRecordItemList)
            {
                var record = new TMTN_DevOpsRecord();
                record.C_SpotDevOpsContentCode = item.C_SpotDevOpsContentCode;
                record.C_DevOpsCode = model.C_DevOpsCode;
                record.C_Record = item.C_Record;
                // Solid-waste details are stored as a JSON string in C_SolidWaste. When the item
                // has none, the column is left unset rather than holding a serialized null.
                if (item.DevOpsRecordSolidWaste != null)
                {
                    record.C_SolidWaste = JsonConvert.SerializeObject(item.DevOpsRecordSolidWaste);
                }
                record.C_Remark = item.C_Remark;
                record.C_ID = System.Guid.NewGuid().ToString();
                record.C_CreateBy = _claims.ApiUserId;
                record.D_CreateOn = DateTime.Now;
                record.C_Status = model.C_Status;

                devOpsRecordList.Add(record);
                if (item.FilePaths != null && item.FilePaths.Any())
                {
                    // i tracks the position in FilePaths so that FileNames can be read at the same
                    // index.
                    int i = 0;
                    foreach (var imgPath in item.FilePaths)
                    {
                        // Blank paths are skipped, but i still advances so names stay aligned by
                        // position. For example, with paths ["a", " ", "c"] and names ["n0", "n1",
                        // "n2"], "a" gets n0, the blank is skipped, and "c" gets n2.
                        if (string.IsNullOrWhiteSpace(imgPath))
                        {
                            i++;
                            continue;
                        }
                        // ElementAtOrDefault returns null when FileNames is null or shorter than
                        // FilePaths, so such attachments are stored with a null C_Name.
                        await _tmtnDevOpsRecordImageRepository.CreateOneAsync(new TMTN_DevOpsRecordApp()
                        {
                            C_ID = System.Guid.NewGuid().ToString(),
                            C_DevOpsContentCode = record.C_ID,
                            C_Name = item?.FileNames?.ElementAtOrDefault(i),
                            C_Url = imgPath,
                            C_Type = "1",
                            C_Remark = "",
                            C_CreateBy = _claims.ApiUserId,
                            D_CreateOn = DateTime.Now,
                            C_Status = model.C_Status
                        });

                        // As on the create path, each attachment is saved before the records are
                        // inserted. A failure here throws after earlier attachments and the parent
                        // update have already been committed.
                        bool resultItemImage = await _tmtnDevOpsRecordImageRepository.SaveAsync();
                        if (resultItemImage == false)
                        {
                            throw new Exception("创建失败");
                        }
                        i++;
                    }
                }
            }

            // All records built in the loop are inserted together. A count of zero or less is
            // treated as failure.
            int result = await _repository.CreateRangeAsync(devOpsRecordList);

            if (result <= 0)
            {
                throw new Exception("创建失败");
            }

        }

        /// <summary>
        /// 创建条件搜索
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnDevOpsRecordDetailViewModel>> GetRecordsConditionAsync(TmtnDevOpsRecordDetailSearchModel searchModel)
        {
            // Filtering and shaping into detail view models happen entirely in the repository;
            // this method only awaits and returns the result.
            var result = await _repository.GetRecordsConditionAsync(searchModel);
            return result;
        }


        /// <summary>
        /// 维保工单随机获取
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnDevOpsDetailViewModel>> GetDevOpsAsync(TmtnDevOpsDetailSearchModel searchModel)
        {
            // The query is done entirely by the repository; results are returned unchanged.
            var result = await _repository.GetDevOpsAsync(searchModel);

            return result;
        }


        /// <summary>
        /// 首页工单记录
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        public async Task<List<List<TmtnDevOpsRecordDetailWithImageViewModel>>> GetRecordItemsGroupByRecordIdAsync(string recordId)
        {
            // The repository returns records already grouped into inner lists for the given
            // recordId. This method adds nothing to them.
            List<List<TmtnDevOpsRecordDetailWithImageViewModel>> result = await _repository.GetRecordItemsGroupByRecordIdAsync(recordId);

            

            return result;

        }

        /// <summary>
        /// 维保任务详情
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnDevOpsRecordDetailWithImageViewModel>> GetRecordItemsByRecordIdAsync(string recordId)
        {
            // This returns the flat form of the items the grouped query above returns, passed
            // through from the repository.
            IEnumerable<TmtnDevOpsRecordDetailWithImageViewModel> result = await _repository.GetRecordItemsByRecordIdAsync(recordId);

            return result;

        }

        /// <summary>
        /// ID删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task DeleteAsync(Guid id)
        {
            // Lookup by Guid key. The string overload below looks up by C_ID equality and takes
            // the first match instead.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // Setting C_Status to "0" hides the row from GetAllAsync, which keeps only status "1";
            // the row itself stays in the table.
            content.C_Status = "0";
            _repository.Update(content);

            bool result = await _repository.SaveAsync();

            if (result == false)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// ID删除
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task DeleteAsync(string code)
        {
            // C_ID is a string column, so this overload matches the code text directly, with no
            // Guid parsing.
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

            bool result = await _repository.SaveAsync();

            if (result == false)
            {
                throw new Exception("删除失败");
            }
        }

        /// <summary>
        /// 获取所有数据
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnDevOpsRecordViewModel>> GetAllAsync()
        {
            // All rows are loaded first and the status filter runs in memory. Rows with any status
            // other than "1", including deleted "0" and reviewed ones, are dropped.
            var pagedList = await _repository.GetAllAsync();
            var contentDtoList = _mapper.Map<IEnumerable<TmtnDevOpsRecordViewModel>>(
                pagedList.Where(i => i.C_Status == "1").ToList()
            );

            return contentDtoList.ToList();
        }

        /// <summary>
        /// 条件查询
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<TmtnDevOpsRecordViewModel>> GetConditionAsync(TmtnDevOpsRecordSearchModel searchModel)
        {
            // 初始化谓词
            var predicate = PredicateBuilder.New<TMTN_DevOpsRecord>(true);

            // 模糊匹配
            if (!string.IsNullOrEmpty(searchModel.C_SpotDevOpsContentCode))
                predicate.And(i => i.C_SpotDevOpsContentCode.Equals(searchModel.C_SpotDevOpsContentCode));
            // C_SpotDevOpsContentCode and C_ID are matched exactly with Equals. Only C_Record
            // below uses Contains, a substring match.
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            // LinqKit's ExpressionStarter.And updates the starter in place, so the returned
            // expression does not need to be reassigned. Because the starter begins as true, a
            // search model with no filters set matches every row.
            if (!string.IsNullOrEmpty(searchModel.C_Record))
                predicate.And(i => i.C_Record.Contains(searchModel.C_Record));

            // 查询数据
            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", searchModel.IsPagination,
                                                        searchModel.PageIndex, searchModel.PageSize);

            // 设置搜索信息的总数为查询结果的总数
            searchModel.TotalCount = list.Totals;

            //映射DTO
            var dtoList = _mapper.Map<List<TMTN_DevOpsRecord>, List<TmtnDevOpsRecordViewModel>>(list.Rows);

            // 返回DTO集合
            return dtoList;
        }


        /// <summary>
        /// 获取单个
        /// </summary>
        /// <returns></returns>
        public async Task<TmtnDevOpsRecordViewModel> GetByIdAsync(Guid id)
        {
            // No null check is made here. A missing id is passed straight to the mapper rather
            // than raising the not-found exception the delete methods throw.
            var content = await _repository.GetByIdAsync(id);

            var contentDto = _mapper.Map<TmtnDevOpsRecordViewModel>(content);

            return contentDto;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="updateModel"></param>
        /// <returns></returns>
        public async Task UpdateAsync(string code, TmtnDevOpsRecordUpdateModel updateModel)
        {
            // Only the first row whose C_ID equals code is updated, and a missing row throws
            // before any change.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            // The audit columns are set before mapping, so if the update model maps onto these
            // members its values win.
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;

            // This AutoMapper overload copies onto the existing tracked entity instead of creating
            // a new one, so unmapped columns keep their stored values.
            _mapper.Map(updateModel, content);
            _repository.Update(content);

            bool result = await _repository.SaveAsync();

            if (result == false)
            {
                throw new System.Exception("更新失败");
            }
        }

        #endregion 构造函数

        /// <summary>
        /// Every call throws NotSupportedException; field-level updates go through UpdateAsync
        /// instead.
        /// </summary>
        public Task<int> UpdateOneAsync(TmtnDevOpsRecordViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Every call throws NotSupportedException; callers check existence through GetByIdAsync
        /// returning null instead.
        /// </summary>
        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Every call throws NotSupportedException, since an expression over view models cannot be
        /// run against the entity repository here.
        /// </summary>
        public Task<IEnumerable<TmtnDevOpsRecordViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TmtnDevOpsRecordViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
