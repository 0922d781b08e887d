/*
 * Manages device operation records in TMTN_DevOperateRecord, and also serves maintenance
 * statistics and a per-task maintenance detail view. Writes go through the repository. Create and
 * update stamp audit fields from the caller's claims, and delete is soft: it sets C_Status to "0",
 * so the list and search methods, which keep only "1", stop returning the row. Each write ends
 * with SaveAsync, and a false result becomes an exception. The detail method skips the repository
 * and queries the database context directly, joining records, users, stores and roles into one
 * view model.
 */
using AutoMapper;
using Zentato.Core.Common.Utils.Json;
using Zentato.Inspection.Common.Accessor.Interface;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;
using Zentato.Inspection.Service.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using LinqKit;
using Zentato.Inspection.Model.ViewModel;
using System.Security.Claims;
using Microsoft.EntityFrameworkCore;

namespace Zentato.Inspection.Service
{
    public partial class TmtnDevOperateRecordService : ITmtnDevOperateRecordService
    {
        private readonly ITmtnDevOperateRecordRepository _repository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Supplies ApiUserId, which is written into the create and update audit fields.
        /// </summary>
        private readonly IClaimsAccessor _claims;
        /// <summary>
        /// Only GetDevOpsRecordItemAsync uses the context directly, because it needs joins across
        /// tables that the record repository does not cover.
        /// </summary>
        private readonly InspectionDbContext _sqlDBContext;

        public TmtnDevOperateRecordService(InspectionDbContext sqlDBContext, IClaimsAccessor claims, ITmtnDevOperateRecordRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
            _claims = claims;
            _sqlDBContext = sqlDBContext;
        }

        /// <summary>
        /// 获取设备运维的统计数据
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        public async Task<RepairStatistics> GetDevOpsStatisticsAsync(string storeCode)
        {
            return await _repository.GetDevOpsStatisticsAsync(storeCode);
        }

        /// <summary>
        /// 获取设备运维的统计数据(全屏接口用)
        /// </summary>
        /// <param name="storeCode"></param>
        /// <returns></returns>
        public async Task<IEnumerable<FullScreenRecordItem>> GetDevOpsStatisticsFullScreenAsync(string storeCode)
        {
            // The repository's statistics object is reshaped into five label/value points, with
            // each count converted to a string. If there is no statistics row, the result is an
            // empty list rather than five zero points.
            var repair = await _repository.GetDevOpsStatisticsAsync(storeCode);
            if (repair == null)
            {
                return new List<FullScreenRecordItem>();
            }
            var list = new List<FullScreenRecordItem>()
            {
                new FullScreenRecordItem
                {
                    x = "取消维保",
                    y = repair.Cancel.ToString()

                },
                new FullScreenRecordItem
                {
                    x = "确认维保",
                    y = repair.Confirm.ToString()

                },
                new FullScreenRecordItem
                {
                    x = "完成维保",
                    y = repair.Complete.ToString()

                },
                new FullScreenRecordItem
                {
                    x = "审批中",
                    y = repair.Approval.ToString()

                },
                new FullScreenRecordItem
                {
                    x = "正在维保",
                    y = repair.RepairOn.ToString()

                }
            };
            return await Task.FromResult(list);
        }

        public async Task CreateOneAsync(TmtnDevOperateRecordViewModel viewModel)
        {
            // AutoMapper builds a new entity from the view model. The key, creator, time and
            // status are then overwritten, so any values the caller supplied for them are ignored.
            var content = _mapper.Map<TMTN_DevOperateRecord>(viewModel);
            // The key is a new GUID stored as text. This is the string form that the string
            // overloads of DeleteAsync and UpdateAsync match on.
            content.C_ID = Guid.NewGuid().ToString();
            content.C_CreateBy = _claims.ApiUserId;
            content.D_CreateOn = DateTime.Now;
            // "1" marks an active row. Every list and search query in this class filters on it.
            content.C_Status = "1";
            _repository.Create(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("创建失败");
            }
        }

        public async Task DeleteAsync(Guid id)
        {
            // This overload looks the row up through the repository's GetByIdAsync. The string
            // overload below looks it up by comparing C_ID text instead.
            var content = await _repository.GetByIdAsync(id);
            if (content == null)
            {
                throw new Exception("数据库中没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = DateTime.Now;
            // The row is kept and only flagged with "0", so GetAllAsync and GetConditionAsync no
            // longer return it.
            content.C_Status = "0";
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task DeleteAsync(string code)
        {
            //通过编号
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            //获取单个实体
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
            if (!result)
            {
                throw new Exception("删除失败");
            }
        }

        public async Task<IEnumerable<TmtnDevOperateRecordViewModel>> GetAllAsync()
        {
            var pagedList = await _repository.GetAllAsync();
            // All rows are fetched first and the status filter runs in memory, so inactive rows
            // still travel from the database.
            var contentDtoList = _mapper.Map<IEnumerable<TmtnDevOperateRecordViewModel>>(pagedList.Where(i => i.C_Status == "1").ToList());
            return contentDtoList.ToList();
        }

        public async Task<IEnumerable<TmtnDevOperateRecordViewModel>> GetConditionAsync(TmtnDevOperateRecordSearchModel searchModel)
        {
            // The predicate starts as "active only". Each search field that is non-null and
            // non-empty is then ANDed on. An empty search model therefore returns every active
            // row.
            ExpressionStarter<TMTN_DevOperateRecord> predicate = PredicateBuilder.New<TMTN_DevOperateRecord>(i => i.C_Status == "1");

            if (!string.IsNullOrEmpty(searchModel.C_SpotCode))
            {
                predicate = predicate.And(i => i.C_SpotCode.Equals(searchModel.C_SpotCode));
            }

            if (!string.IsNullOrEmpty(searchModel.C_ID))
            {
                predicate = predicate.And(i => i.C_ID.Equals(searchModel.C_ID));
            }

            if (!string.IsNullOrEmpty(searchModel.C_Record))
            {
                // This is a substring match on the record text. Spot code and ID must match
                // exactly.
                predicate = predicate.And(i => i.C_Record.Contains(searchModel.C_Record));
            }

            // The sort string and the pagination flag, index and size are passed through to the
            // repository unchanged.
            var list = await _repository.GetPageAsync(predicate, "C_Name,-D_CreateOn", searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            // The total is written back onto the search model. The caller reads it from there,
            // because only the rows are returned.
            searchModel.TotalCount = list.Totals;
            var dtoList = _mapper.Map<List<TmtnDevOperateRecordViewModel>>(list.Rows);
            return dtoList;
        }

        public async Task<TmtnDevOperateRecordViewModel> GetByIdAsync(Guid id)
        {
            // There is no C_Status check here, so a soft-deleted row is still returned.
            var content = await _repository.GetByIdAsync(id);
            var contentDto = _mapper.Map<TmtnDevOperateRecordViewModel>(content);
            return contentDto;
        }

        public async Task UpdateAsync(string code, TmtnDevOperateRecordUpdateModel updateModel)
        {
            //通过编号
            var items = await _repository.GetByConditionAsync(C => C.C_ID == code);
            //获取单个实体
            var content = items.FirstOrDefault();
            if (content == null)
            {
                throw new Exception("没有此数据");
            }

            content.C_LastUpdatedBy = _claims.ApiUserId;
            content.D_LastUpdatedOn = System.DateTime.Now;
            //映射
            _mapper.Map(updateModel, content);
            _repository.Update(content);
            bool result = await _repository.SaveAsync();
            if (!result)
            {
                throw new Exception("更新失败");
            }
        }

        /// <summary>
        /// 巡检任务中的设备运维详情
        /// </summary>
        /// <param name="devId"></param>
        /// <param name="repairId"></param>
        /// <returns></returns>
        public async Task<TmtnDevOpsRecordItemDetailViewMode> GetDevOpsRecordItemAsync(string devId, string repairId)
        {
            var vm = new TmtnDevOpsRecordItemDetailViewMode();
            // This is a deferred query of active users. It is reused later as the source of the
            // role join, so it runs as part of each of the two later queries.
            var users = _sqlDBContext.GetDbSet<TSYS_User>()
                .AsNoTracking()
                .Where<TSYS_User>(x => x.C_Status == "1");
            // The inner join keeps only records whose creator is an active user. Grouping on the
            // record fields plus the creator's name folds rows that would repeat a record with the
            // same values. The result is sorted by creation time, ascending.
            var items = await _sqlDBContext.GetDbSet<TMTN_DevOpsRecord>()
                .AsNoTracking()
                .Where(t => t.C_DevOpsCode == repairId)
                .Join(users,
                    orderItem => orderItem.C_CreateBy,
                    user => user.C_UserID,
                    (orderItem, user) => new
                    {
                        orderItem = orderItem,
                        user = user
                    }).GroupBy(sg => new
                    {
                        sg.orderItem.C_ID,
                        sg.orderItem.C_Remark,
                        sg.orderItem.C_Record,
                        sg.orderItem.C_Status,
                        sg.orderItem.C_SpotDevOpsContentCode,
                        sg.orderItem.D_CreateOn,
                        sg.orderItem.C_SolidWaste,
                        sg.user.C_Name
                    },
                    sg => sg.orderItem)
                    .Select(sg => new DevOpsRecordItemViewMode
                    {
                        C_ID = sg.Key.C_ID,
                        D_CreateOn = sg.Key.D_CreateOn,
                        C_Remark = sg.Key.C_Remark,
                        C_SpotDevOpsContentCode = sg.Key.C_SpotDevOpsContentCode,
                        C_Status = sg.Key.C_Status,
                        C_Record = sg.Key.C_Record,
                        C_SolidWaste = sg.Key.C_SolidWaste,
                        CreateUserName = sg.Key.C_Name
                    }).OrderBy(x => x.D_CreateOn).ToListAsync();


            //  取出每种状态中的第一个解析E侧Solidwaste字段
            var list = new List<DevOpsRecordItemViewMode>();

            var solids = new List<SolidWaste>();

            // Grouping in memory keeps the order in which each status first appears. Because items
            // is sorted by time, each group's first element is that status's earliest record. For
            // example, records with statuses 1 (09:00), 7 (10:00) and 7 (11:00) give two entries:
            // 1 at 09:00 and 7 at 10:00.
            var item = items.GroupBy(p => p.C_Status).ToList();

            foreach (var item2 in item)
            {
                list.Add(item2.FirstOrDefault());

                // Only status "7" gets extra handling. Every record in that group, not just the
                // first, has its non-empty C_SolidWaste JSON parsed into a SolidWaste. In the
                // example above, both "7" records contribute if both carry JSON.
                if (item2.FirstOrDefault()?.C_Status == "7")
                {
                    var item3 = item2.ToList();

                    foreach (var item4 in item3)
                    {
                        if (!string.IsNullOrEmpty(item4.C_SolidWaste))
                            solids.Add(JsonConvert.DeserializeObject<SolidWaste>(item4.C_SolidWaste));
                    }
                }

            }


            vm.DevOpsRecordSolidWasteItems = solids;

            vm.DevOpsRecordItems = list;

            // The device-store row for devId is joined to its store by comparing C_StoreCode with
            // the store's C_ID converted to text. Only the first match is used.
            var store_dev = await _sqlDBContext.GetDbSet<TDEV_DevStore>()
                .AsNoTracking()
                .Where(t => t.C_ID == devId)
                .Join(_sqlDBContext.GetDbSet<TPNT_Store>().AsNoTracking(),
                devStore => devStore.C_StoreCode,
                store => store.C_ID.ToString(),
                (devStore, store) => new { C_Logo = store.C_Logo, C_LicenseCode = store.C_LicenseCode, C_Name = store.C_Name, D_CreateOn = devStore.D_CreateOn }).FirstOrDefaultAsync();

            if (store_dev == null)
            {
                // With no store match, the caller still gets the record lists, but the store name,
                // logo and staff fields stay unset.
                return vm;
            }

            vm.StoreName = store_dev.C_Name;
            vm.DevCreateOn = store_dev.D_CreateOn;
            vm.C_Logo = store_dev.C_Logo;

            // Active users are joined through their user-role links to the active roles under the
            // store's license code. This yields one entry per user and matching role.
            var roleUsers = await users.Join(
                _sqlDBContext.GetDbSet<TSYS_UserRole>().AsNoTracking(),
                user => user.C_UserID,
                userRole => userRole.C_UserCode,
                (user, userRole) => new
                {
                    user = user,
                    userRole = userRole
                }).Join(
                _sqlDBContext.GetDbSet<TSYS_Role>().AsNoTracking()
                .Where(t => t.C_LicenseCode == store_dev.C_LicenseCode && t.C_Status == "1"),
                x => x.userRole.C_RoleCode,
                role => role.C_Code,
                (h, role) => new { RoleName = role.C_Name, C_Name = h.user.C_Name, C_Mobile = h.user.C_Mobile })
                .ToListAsync();

            roleUsers.ToList().ForEach(x =>
            {
                // A role name that contains the marker text appends "name mobile " to the field. A
                // user who holds several matching roles is therefore listed once per role, and
                // each entry ends with a space. A role that matches both markers adds the user to
                // both fields.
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

        /// <summary>
        /// This interface member, and the two below it, throw on every call.
        /// </summary>
        public Task<int> UpdateOneAsync(TmtnDevOperateRecordViewModel viewModel, params string[] fields)
        {
            throw new NotSupportedException();
        }

        public Task<bool> IsExistAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<TmtnDevOperateRecordViewModel>> GetByConditionAsync(Expression<Func<TmtnDevOperateRecordViewModel, bool>> expression)
        {
            throw new NotSupportedException();
        }
    }
}
