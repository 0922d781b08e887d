/*
 * Manages repair-order item records: it creates them, soft-deletes them by setting status "0",
 * updates them and lists those with status "1". Every write goes through repository Create or
 * Update followed by SaveAsync, and a failed save becomes an exception. Completing a defect repair
 * first moves the parent repair order to status "4", then stores one attachment row per file path,
 * and only then the item itself, each with its own save. The queries add file paths from the
 * attachment repository to each mapped item. The detail query reads the DbContext directly without
 * tracking to combine items with their creators' names, the device's store, and the store users
 * whose role names mark them as device managers or operators.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model;
using Zentato.Inspection.Repository;
using System.Collections.Generic;
using Zentato.Inspection.Repository.Common;
using Newtonsoft.Json;
using System.Collections;

namespace Zentato.Inspection.Service
{
    public class TmtnRepairOrderItemService : ITmtnRepairOrderItemService
    {
        private readonly ITmtnRepairOrderItemRepository _repository;
        private readonly IMapper _mapper;
        private readonly IClaimsAccessor _claims;
        private readonly ITmtnRepairOrderItemAppRepository _tmtnRepairOrderItemAppRepository;
        private readonly ITmtnRepairOrderRepository _tmtnRepairOrderRepository;
        private readonly ITsysUserRepository _tsysUserRepository;
        private readonly ITdevDevStoreRepository _tdevDevStoreRepository;
        private readonly InspectionDbContext _sqlDBContext;
        /// <summary>
        /// All collaborators come in through the constructor; _sqlDBContext is used only by
        /// GetRepairOrderItemAsync, for joins across users, roles, stores and device stores.
        /// </summary>
        public TmtnRepairOrderItemService(IClaimsAccessor claims, InspectionDbContext sqlDBContext, ITmtnRepairOrderRepository tmtnRepairOrderRepository,ITdevDevStoreRepository tdevDevStoreRepository,                                           ITsysUserRepository tsysUserRepository, ITmtnRepairOrderItemRepository repository, ITmtnRepairOrderItemAppRepository tmtnRepairOrderItemAppRepository, IMapper mapper)
        {
            this._repository = repository;
            this._tmtnRepairOrderItemAppRepository = tmtnRepairOrderItemAppRepository;
            this._tmtnRepairOrderRepository = tmtnRepairOrderRepository;
            this._mapper = mapper;
            this._claims = claims;
            this._tsysUserRepository = tsysUserRepository;
            this._tdevDevStoreRepository = tdevDevStoreRepository;
            this._sqlDBContext = sqlDBContext;
        }

        /// <summary>
        /// 创建维修工单记录
        /// </summary>
        /// <param name="viewModel"></param>
        /// <returns></returns>
        public async Task CreateOneAsync(TmtnRepairOrderItemViewModel viewModel)
        {
            // The mapped record gets a fresh GUID string id, replacing any mapped id, and is
            // stamped with the current user and time; status "1" lets GetAllAsync list it.
            var content = this._mapper.Map<TMTN_RepairOrderItem>(viewModel);
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            content.C_Status = "1";
            _repository.Create(content);
            // A false result from SaveAsync is turned into an exception, so a failed save reaches
            // the caller as an error.
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        /// <summary>
        /// Soft delete: the row stays, but status becomes "0" so GetAllAsync stops returning it; a
        /// missing id throws before anything is written.
        /// </summary>
        public async Task DeleteAsync(Guid id)
        {
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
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
        /// The same soft delete, keyed by the string C_ID; if several rows matched, only the first
        /// would be changed.
        /// </summary>
        public async Task DeleteAsync(string code)
        {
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

        public async Task<IEnumerable<TmtnRepairOrderItemViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // Only rows with status "1" are returned, so soft-deleted rows ("0") and completed
            // repair rows ("4") are both left out.
            var contentDtoList = this._mapper.Map<IEnumerable<TmtnRepairOrderItemViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());

            return contentDtoList.ToList();
        }

        /// <summary>
        /// 缺陷完成维修工单
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public async Task CreateRepairOrderItemAsync(TmtnRepairOrderItemViewModel content)
        {
            // The parent order is looked up by the item's C_RepairCode; if it is missing, the
            // method throws before any write.
            var repairOrder = await _tmtnRepairOrderRepository.GetByIdAsync(content.C_RepairCode);
            if (repairOrder == null)
            {
                throw new Exception("没有此维修工单数据");
            }

            repairOrder.C_LastUpdatedBy = _claims.ApiUserId;
            repairOrder.D_LastUpdatedOn = DateTime.Now;
            // The parent order is saved with status "4" before any attachment or item is written,
            // and each save is separate, so if a later save fails this update has already been
            // committed.
            repairOrder.C_Status = "4";
            _tmtnRepairOrderRepository.Update(repairOrder);
            var result = await _tmtnRepairOrderRepository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }

            var record = this._mapper.Map<TMTN_RepairOrderItem>(content);
            // The id is generated here, before the attachments, so each attachment's
            // C_RepairOrderItemCode can point at the record even though the record itself is saved
            // last.
            record.C_ID = Guid.NewGuid().ToString();
            record.C_CreateBy = _claims.ApiUserId;
            record.D_CreateOn = DateTime.Now;
            record.C_Status = "4";

            //创建图片记录
            if (content.FilePaths != null && content.FilePaths.Any())
            {
                // Each path gets its own attachment row and its own save; three paths give three
                // rows, each named 维修记录 with status "1". A null or empty list skips this step.
                foreach (var imgPath in content.FilePaths)
                {
                    await _tmtnRepairOrderItemAppRepository.CreateOneAsync(new TMTN_RepairOrderItemApp()
                    {
                        C_ID = Guid.NewGuid().ToString(),
                        C_RepairOrderItemCode = record.C_ID,
                        C_Name = "维修记录",
                        C_Url = imgPath,
                        C_Remark = "",
                        C_CreateBy = _claims.ApiUserId,
                        D_CreateOn = DateTime.Now,
                        C_Status = "1"
                    });
                    var resultItemImage = await _tmtnRepairOrderItemAppRepository.SaveAsync();
                    if (!resultItemImage)
                    {
                        throw new Exception("创建失败");
                    }
                }
            }
            _repository.Create(record);
            result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task<IEnumerable<TmtnRepairOrderItemViewModel>> GetConditionAsync(TmtnRepairOrderItemSearchModel searchModel)
        {
            // New(true) starts as a match-everything predicate, and each non-empty filter ANDs one
            // condition onto it; with both filters empty, every row comes back, including
            // soft-deleted ones, since no status condition is added.
            var predicate = PredicateBuilder.New<TMTN_RepairOrderItem>(true);
            if (!string.IsNullOrEmpty(searchModel.C_RepairCode))
                predicate = predicate.And(i => i.C_RepairCode.Equals(searchModel.C_RepairCode));
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));

            // Rows are ordered by D_CreateOn, and IsPagination, PageIndex and PageSize control
            // paging; the total count is written back into searchModel, so the caller reads it
            // from the object it passed in.
            var list = await this._repository.GetPageAsync(predicate, "D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            searchModel.TotalCount = list.Totals;

            var dtoList = this._mapper.Map<List<TMTN_RepairOrderItem>, List<TmtnRepairOrderItemViewModel>>(list.Rows);
            foreach (var item in dtoList)
            {
                // One attachment query runs per returned item; FilePaths receives the C_Url
                // values, and an item with no attachments gets an empty list.
                var devStoreList = await this._tmtnRepairOrderItemAppRepository.GetByConditionAsync(x => x.C_RepairOrderItemCode == item.C_ID);
                item.FilePaths = devStoreList.Select(x => x.C_Url).ToList();
            }

            return dtoList;
        }

        /// <summary>
        /// 获取维修工单记录详情
        /// </summary>
        /// <param name="devId">设备id</param>
        /// <param name="repairId">维修工单id</param>
        /// <returns></returns>
        public async Task<TmtnRepairOrderItemDetailViewMode> GetRepairOrderItemAsync(string devId, string repairId)
        {
            TmtnRepairOrderItemDetailViewMode vm = new TmtnRepairOrderItemDetailViewMode();
            // Only active users (status "1") are kept, and this query is reused by both joins
            // below, so items whose creator is not active drop out of the inner join.
            var users = this._sqlDBContext.GetDbSet<TSYS_User>().AsNoTracking().Where(x=>x.C_Status=="1");

            // Items of the repair order are joined to their creators and grouped on the item
            // fields plus the creator name, so repeated join rows collapse into one entry; the
            // result is sorted oldest first by creation time.
            var query = this._sqlDBContext.GetDbSet<TMTN_RepairOrderItem>().AsNoTracking();
            //查询维修工单记录
            var repairOrderItemRecord = await query.Where(t => t.C_RepairCode == repairId).Join(users,
                orderItem => orderItem.C_CreateBy, user => user.C_UserID, (orderItem, user) => new { orderItem, user })
                    .GroupBy(sg => new { sg.orderItem.C_ID, sg.orderItem.D_CreateOn, sg.orderItem.C_Remark, sg.orderItem.C_Url, sg.orderItem.C_Status, sg.orderItem.C_RepairRecord, sg.user.C_Name })
                    .Select(sg => new RepairOrderItemViewMode()
                    {
                        C_ID = sg.Key.C_ID,
                        D_CreateOn = sg.Key.D_CreateOn,
                        C_Remark = sg.Key.C_Remark,
                        C_Url = sg.Key.C_Url,
                        C_Status = sg.Key.C_Status,
                        C_RepairRecord = sg.Key.C_RepairRecord,
                        CreateUserName = sg.Key.C_Name
                    }).OrderBy(x => x.D_CreateOn).ToListAsync();

            vm.RepairOrderRecordItems = repairOrderItemRecord;

            // The device is found by id and joined to its store by comparing C_StoreCode with the
            // store's C_ID as a string; only the first match is used.
            var store_dev = await this._sqlDBContext.GetDbSet<TDEV_DevStore>().AsNoTracking().Where(t => t.C_ID == devId).Join(

                    this._sqlDBContext.GetDbSet<TPNT_Store>().AsNoTracking(),
                        devStore => devStore.C_StoreCode,
                        store => store.C_ID.ToString(), (devStore, store) => new { store.C_Logo, store.C_LicenseCode, store.C_Name, devStore.D_CreateOn })
                .FirstOrDefaultAsync();

            // Without a matching device and store, the model carries only the item list, and the
            // store and staff fields keep their defaults.
            if (store_dev == null)
            {
                return vm;
            }

            vm.StoreName = store_dev.C_Name;
            vm.DevCreateOn = store_dev.D_CreateOn;
            vm.C_Logo = store_dev.C_Logo;

            // Active users are joined to their user-role links and then to the active roles under
            // this store's license code, giving one row of role name, user name and mobile per
            // link.
            var userQuery = users
                .Join(
                    this._sqlDBContext.GetDbSet<TSYS_UserRole>().AsNoTracking(),
                user => user.C_UserID,
                userRole => userRole.C_UserCode, (user, userRole) => new { user, userRole })
                .Join(this._sqlDBContext.GetDbSet<TSYS_Role>().AsNoTracking().Where(t => t.C_LicenseCode == store_dev.C_LicenseCode && t.C_Status == "1"), userRole => userRole.userRole.C_RoleCode, role => role.C_Code, (userRole, role) => new { RoleName = role.C_Name, userRole.user.C_Name, userRole.user.C_Mobile });

            //设备管理员，设备运维员信息查詢
            var roleUsers = await userQuery.ToListAsync();
            roleUsers.ToList().ForEach(x =>
            {
                // Matching is by substring, so a role whose name contains both markers adds the
                // user to both fields. Each match appends "name mobile "; two managers give "userA
                // mobileA userB mobileB " with a trailing space. The fields start null, which C#
                // concatenation treats as empty.
                if (x.RoleName.Contains("设备管理员"))
                {
                    vm.DevManager += x.C_Name + " " + x.C_Mobile + " ";
                }

                if (x.RoleName.Contains("设备运维员"))
                {
                    vm.DevOpser += x.C_Name + " " + x.C_Mobile + " ";
                }
            });

            return vm;
        }

        public async Task<TmtnRepairOrderItemViewModel> GetByIdAsync(Guid id)
        {
            // Unlike the delete and update methods, this one does not check for a missing id;
            // whatever the mapper returns is passed back as is.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TmtnRepairOrderItemViewModel>(content);
            return contentDto;
        }

        public async Task UpdateAsync(string code, TmtnRepairOrderItemUpdateModel updateModel)
        {
            // The row is found by its string id, and a missing row throws; the audit stamps are
            // set before mapping, so if the update model maps those same fields, its values take
            // precedence.
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // This overload of Map copies the update model onto the loaded entity instead of
            // creating a new one, so Update saves the existing row.
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            var result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        #region 未实现方法

        public Task<int> UpdateOneAsync(TmtnRepairOrderItemViewModel viewModel, params string[] fields)
        {
            throw new NotImplementedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TmtnRepairOrderItemViewModel>> GetByConditionAsync(Expression<Func<TmtnRepairOrderItemViewModel, bool>> expression)
        {
            throw new NotImplementedException();
        }

        //以下两个方法只是为了实现接口，无实际用处
        public Task UpdateAsync(string code, TpntAreaUpdateModel updateModel)
        {
            throw new NotImplementedException();
        }

        public Task<IEnumerable<TmtnRepairOrderItemViewModel>> GetConditionAsync(TpntAreaSearchModel searchModel)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
