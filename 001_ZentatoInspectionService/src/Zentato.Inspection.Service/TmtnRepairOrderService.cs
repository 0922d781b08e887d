/*
 * Handles repair orders by mapping view models to TMTN_RepairOrder entities and back with
 * AutoMapper, stamping each write with the caller's ApiUserId from the claims accessor and the
 * local time, and persisting through injected repositories. An order's C_Status of "1" marks a
 * live row and "0" a soft-deleted one. Creating or updating an order also writes a
 * TMTN_RepairOrderItem history entry and, for each uploaded file path, TMTN_RepairOrderItemApp
 * image rows, which GetConditionAsync later reads back by order id. Statistics methods call the
 * repository and reshape its results for charts, and three interface members throw
 * NotSupportedException.
 */
using AutoMapper;
using LinqKit;
using log4net;
using Microsoft.Extensions.Http;
using Newtonsoft.Json;
using Zentato.Core.Common;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Common.Helper;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Web;

namespace Zentato.Inspection.Service
{
    public class TmtnRepairOrderService : ITmtnRepairOrderService
    {
        private readonly ITmtnRepairOrderRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly ITmtnRepairOrderItemRepository _tmtnRepairOrderItemRepository;
        private readonly ITmtnRepairOrderItemAppRepository _tmtnRepairOrderItemAppRepository;
        private readonly ITsysUserRepository _tsysUserRepository;
        private readonly ITdevDevStoreRepository _tdevDevStoreRepository;
        private readonly InspectionDbContext _sqlDBContext;
        public TmtnRepairOrderService(IClaimsAccessor claims,
            InspectionDbContext sqlDBContext,
            ITmtnRepairOrderItemRepository tmtnRepairOrderItemRepository,
            ITdevDevStoreRepository tdevDevStoreRepository,
            ITsysUserRepository tsysUserRepository,
            ITmtnRepairOrderRepository repository, ITmtnRepairOrderItemAppRepository tmtnRepairOrderItemAppRepository, IMapper mapper)
        {
            _repository = repository;
            _tmtnRepairOrderItemAppRepository = tmtnRepairOrderItemAppRepository;
            _mapper = mapper;
            _claims = claims;
            _tsysUserRepository = tsysUserRepository;
            _tdevDevStoreRepository = tdevDevStoreRepository;
            _tmtnRepairOrderItemRepository = tmtnRepairOrderItemRepository;
            _sqlDBContext = sqlDBContext;
        }


        /// <summary>
        /// Maps the whole view model, then overwrites id, creator, creation time and status, so any
        /// values the caller sent for those fields are discarded. A false result from SaveAsync
        /// throws instead of returning.
        /// </summary>
        public async Task CreateOneAsync(TmtnRepairOrderViewModel viewModel)
        {

            TMTN_RepairOrder content = _mapper.Map<TMTN_RepairOrder>(viewModel);
            content.C_ID = (Guid.NewGuid()).ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = System.DateTime.Now;
            content.C_Status = "1";
            _repository.Create(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }



        /// <summary>
        /// Soft delete: the row is kept and its status becomes "0", so GetAllAsync and searches
        /// filtered on status "1" stop returning it. A missing id throws before anything is
        /// written.
        /// </summary>
        public async Task DeleteAsync(string id)
        {
            TMTN_RepairOrder content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = System.DateTime.Now;
            content.C_Status = "0";
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<IEnumerable<TmtnRepairOrderViewModel>> GetAllAsync()
        {
            // Every order is fetched, and the status "1" filter is applied in memory afterwards,
            // so soft-deleted rows are loaded and then dropped here.
            IEnumerable<TMTN_RepairOrder> pagedList = await _repository.GetAllAsync();
            IEnumerable<TmtnRepairOrderViewModel> contentDtoList = _mapper.Map<IEnumerable<TmtnRepairOrderViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();






        }


        /// <summary>
        /// Copies four fields by hand instead of using the mapper, then writes in a fixed order:
        /// the history item first (saved at once), then the image rows, then the order itself.
        /// Because the item is saved before the order, it is already stored when the final
        /// SaveAsync runs and possibly throws.
        /// </summary>
        public async Task<TMTN_RepairOrder> CreateRepairOrderAsync(TmtnRepairOrderViewModel content)
        {

            var record = new TMTN_RepairOrder();
            record.C_Name = content.C_Name;
            record.C_DevStoreCode = content.C_DevStoreCode;
            record.C_RepairContent = content.C_RepairContent;
            record.C_Remark = content.C_Remark;
            record.C_ID = (Guid.NewGuid()).ToString();
            record.C_CreateBy = _claims.ApiUserId;
            record.D_CreateOn = System.DateTime.Now;
            record.C_Status = "1";
            // The item id is generated up front so the image rows below can reference it before
            // anything about the order is saved.
            string itemId = (Guid.NewGuid()).ToString();
            await _tmtnRepairOrderItemRepository.CreateOneAsync(new TMTN_RepairOrderItem

            { C_ID = itemId, C_RepairCode = record.C_ID, C_RepairRecord = content.C_RepairContent, C_Remark = content.C_Remark, C_CreateBy = _claims.ApiUserId, D_CreateOn = System.DateTime.Now, C_Status = "1" }


            );

            await _tmtnRepairOrderItemRepository.SaveAsync();
            // A null or empty FilePaths skips image creation entirely; the order and its single
            // history item are still written.
            if (content.FilePaths != null && content.FilePaths.Any())
            {
                foreach (string imgPath in content.FilePaths)
                {

                    // Each path yields two image rows with the same URL: one keyed by the order id
                    // and one by the item id. For example, two paths produce four rows. The
                    // order-keyed row is the one GetConditionAsync later finds when it fills
                    // FilePaths.
                    await _tmtnRepairOrderItemAppRepository.CreateRangeAsync(new List<TMTN_RepairOrderItemApp>(){
                             new TMTN_RepairOrderItemApp
                           {
                            C_ID = (Guid.NewGuid()).ToString(),
                            C_RepairOrderItemCode = record.C_ID,
                            C_Name = "故障上报记录图片",
                             C_Url = imgPath,
                             C_Remark ="",
                             C_CreateBy = _claims.ApiUserId,
                             D_CreateOn = System.DateTime.Now,
                             C_Status = "1"
                           },
                              new TMTN_RepairOrderItemApp
                           {
                            C_ID = (Guid.NewGuid()).ToString(),
                            C_RepairOrderItemCode = itemId,
                            C_Name = "故障上报记录图片",
                             C_Url = imgPath,
                             C_Remark ="",
                             C_CreateBy = _claims.ApiUserId,
                             D_CreateOn = System.DateTime.Now,
                             C_Status = "1"
                           }
                     });

                }

            }
            // The order is added and saved last; a false save result throws, and the returned
            // record is the entity built above.
            _repository.Create(record);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }

            return record;
        }
        public async Task<IEnumerable<TmtnRepairOrderViewModel>> GetConditionAsync(TmtnRepairOrderSearchModel searchModel)
        {
            // The LinqKit predicate starts as true and gains an AND clause only for each non-empty
            // search field, so an all-empty search model matches every order. Status, store code
            // and id are exact matches, while name is a substring match.
            var predicate = PredicateBuilder.New<TMTN_RepairOrder>(true);

            if (!string.IsNullOrEmpty(searchModel.C_Status))
                predicate = predicate.And(i => i.C_Status.Equals(searchModel.C_Status));

            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                predicate = predicate.And(i => i.C_DevStoreCode.Equals(searchModel.C_DevStoreCode));

            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));

            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));

            // The sort spec and the paging flags are passed to the repository unchanged; Totals is
            // read back from the same call.
            var list = await _repository.GetPageAsync(
                predicate,
                "C_Name,-D_CreateOn",
                searchModel.IsPagination,
                searchModel.PageIndex,
                searchModel.PageSize
            );
            // The total count is written back onto the caller's search model, so callers read it
            // there rather than from the returned list.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TMTN_RepairOrder>, List<TmtnRepairOrderViewModel>>(list.Rows);
            // Runs one image query per order on the page, so a page of N orders costs N extra
            // queries. Matching C_RepairOrderItemCode against the order id finds the order-keyed
            // rows from CreateRepairOrderAsync, not the item-keyed rows that UpdateAsync writes
            // under a fresh item id.
            foreach (TmtnRepairOrderViewModel item in dtoList)
            {
                IEnumerable<TMTN_RepairOrderItemApp> devStoreList = await _tmtnRepairOrderItemAppRepository.GetByConditionAsync(x => x.C_RepairOrderItemCode == item.C_ID);

                item.FilePaths = devStoreList.Select(x => x.C_Url).ToList();
            }




            return dtoList;
        }
        /// <summary>
        /// Uses the same filters as GetConditionAsync except status, so soft-deleted orders are
        /// included; each row gets creator and store names instead of image paths.
        /// </summary>
        public async Task<IEnumerable<TmtnRepairOrderWithImageViewModel>> GetRepairOrderWithImageAsync(TmtnRepairOrderSearchModel searchModel)
        {
            var predicate = PredicateBuilder.New<TMTN_RepairOrder>(true);


            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                predicate = predicate.And(i => i.C_DevStoreCode.Equals(searchModel.C_DevStoreCode));

            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));

            if (!string.IsNullOrEmpty(searchModel.C_Name))
                predicate = predicate.And(i => i.C_Name.Contains(searchModel.C_Name));

            var list = await _repository.GetPageAsync(
                predicate,
                "C_Name,-D_CreateOn",
                searchModel.IsPagination,
                searchModel.PageIndex,
                searchModel.PageSize
            );
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TMTN_RepairOrder>, List<TmtnRepairOrderViewModel>>(list.Rows);
            // A single store lookup by searchModel.C_DevStoreCode supplies one name that is copied
            // onto every row. When the code is empty or matches nothing, devStore is null and each
            // row's store name is null.
            var devStoreList = await _tdevDevStoreRepository.GetByConditionAsync(x => x.C_ID == searchModel.C_DevStoreCode);
            var devStore = devStoreList.FirstOrDefault();




            // Loads every user so the join below can run in memory against the mapped page.
            var userList = await _tsysUserRepository.GetAllAsync();


            // Inner join: an order whose C_CreateBy matches no C_UserID is dropped, so the result
            // can be shorter than the page while TotalCount still counts it. The query is deferred
            // and runs each time the caller enumerates it.
            var q = from a in dtoList
                    join b in userList
                    on a.C_CreateBy equals b.C_UserID
                    select new TmtnRepairOrderWithImageViewModel
                    {
                        C_ID = a.C_ID,
                        C_Name = a.C_Name,
                        C_DevStoreCode = a.C_DevStoreCode,
                        C_Url = a.C_Url,
                        D_CreateOn = a.D_CreateOn,
                        C_Status = a.C_Status,
                        C_CreateUserName = b.C_Name,
                        C_DevStoreName = devStore?.C_Name
                    }
                    ;




            return q;
        }




        public async Task<IEnumerable<TmtnRepairOrderRecordDetailViewMode>> GetRecordsConditionAsync(TmtnRepairOrderRecordSearchModel searchModel)
        {


            // The claims' Linsence value is passed along with the search model; all filtering
            // happens in the repository.
            var content = await _repository.GetRecordsConditionAsync(searchModel, _claims.Linsence);

            return content;
        }

        /// <summary>
        /// Splits the repository's per-day rows into three parallel arrays of equal length, kept in
        /// the repository's order for charting; Normal and Abnormal are boxed to object. An empty
        /// result gives three empty arrays.
        /// </summary>
        public async Task<TispRecord30DaysStatisticsViewModel> GetRecords30DaysStatisticsAsync(string storeCode)
        {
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

        public async Task<RepairStatistics> GetRepairStatisticsAsync(string storeCode)
        {
            var content = await _repository.GetRepairStatisticsAsync(storeCode);

            return content;
        }




        /// <summary>
        /// Turns the repair counts into five label and value pairs for a full-screen chart, with
        /// each count converted to a string in y. A null statistics result returns an empty array
        /// instead of throwing.
        /// </summary>
        public async Task<IEnumerable<FullScreenRecordItem>> GetRepairStatisticsFullScreenAsync(string storeCode)
        {
            var repair = await _repository.GetRepairStatisticsAsync(storeCode);
            if (repair == null)
            {
                return new FullScreenRecordItem[] { };
            }
            IEnumerable<FullScreenRecordItem> fullScreenRecordItems = new FullScreenRecordItem[]
            {
                new FullScreenRecordItem{x="取消维修", y=Convert.ToString(repair.Cancel)},
                new FullScreenRecordItem{x="确认维修", y=Convert.ToString(repair.Confirm)},
                new FullScreenRecordItem{x="完成维修", y=Convert.ToString(repair.Complete)},
                new FullScreenRecordItem{x="审批中", y=Convert.ToString(repair.Approval)},
                new FullScreenRecordItem{x="正在维修", y=Convert.ToString(repair.RepairOn)}
            };
            // The array is already built, so Task.FromResult only wraps it; awaiting it returns
            // the same array.
            return await Task.FromResult(fullScreenRecordItems);
        }



        /// <summary>
        /// Unlike DeleteAsync, there is no null check here; whatever the repository returns for a
        /// missing id goes straight to the mapper.
        /// </summary>
        public async Task<TmtnRepairOrderViewModel> GetByIdAsync(string id)
        {
            TMTN_RepairOrder content = await _repository.GetByIdAsync(id);
            TmtnRepairOrderViewModel contentDto = _mapper.Map<TmtnRepairOrderViewModel>(content);
            return contentDto;
        }

        /// <summary>
        /// Sets the order's new status and logs it as a new history item carrying that same status;
        /// each uploaded path adds one image row keyed to the item, saved one at a time.
        /// </summary>
        public async Task UpdateAsync(string code, TmtnRepairOrderUpdateModel updateModel)
        {
            // Looks the order up by condition and takes the first match; a missing code throws
            // before any write.
            IEnumerable<TMTN_RepairOrder> items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            TMTN_RepairOrder content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }
            content.C_Status = updateModel.C_Status;
            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = System.DateTime.Now;


            string itemId = (Guid.NewGuid()).ToString();
            await _tmtnRepairOrderItemRepository.CreateOneAsync(new TMTN_RepairOrderItem

            { C_ID = itemId, C_RepairCode = content.C_ID, C_RepairRecord = updateModel.C_RepairContent, C_Remark = updateModel.C_Remark, C_CreateBy = _claims.ApiUserId, D_CreateOn = System.DateTime.Now, C_Status = updateModel.C_Status }


            );

            // The history item is saved before the images and the order update, so a later throw
            // leaves it, and any images already saved, in storage.
            await _tmtnRepairOrderItemRepository.SaveAsync();



            if (updateModel.FilePaths != null && updateModel.FilePaths.Any())
            {
                foreach (string imgPath in updateModel.FilePaths)
                {

                    await _tmtnRepairOrderItemAppRepository.CreateOneAsync(

                      new TMTN_RepairOrderItemApp
                      {
                          C_ID = (Guid.NewGuid()).ToString(),
                          C_RepairOrderItemCode = itemId,
                          C_Name = "维修更新图片",
                          C_Url = imgPath,
                          C_Remark = "",
                          C_CreateBy = _claims.ApiUserId,
                          D_CreateOn = System.DateTime.Now,
                          C_Status = "1"
                      }


                      );
                    // Each image row is saved individually, and the first false result throws,
                    // stopping the loop with the remaining paths unsaved and the order status not
                    // yet updated.
                    var resultItemImage = await _tmtnRepairOrderItemAppRepository.SaveAsync();
                    if (!resultItemImage)
                    {
                        throw new Exception("创建失败");
                    }
                }

            }


            // The order's status change is saved only after the history item and all images have
            // been written.
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }



        }

        /// <summary>
        /// Not supported: any call throws.
        /// </summary>
        public Task<int> UpdateOneAsync(TmtnRepairOrderViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported: any call throws.
        /// </summary>
        public Task<bool> IsExistAsync(string id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported: any call throws.
        /// </summary>
        public Task<IEnumerable<TmtnRepairOrderViewModel>> GetByConditionAsync(System.Linq.Expressions.Expression<Func<TmtnRepairOrderViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
