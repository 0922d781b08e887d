/*
 * Queries facilities placed in stores, scoped by the caller's license type and organization, and
 * resolves related template and user data for lists, status counts, QR code lookups and role
 * holders. The private Query method builds the shared filtered IQueryable that both
 * GetConditionAsync and GetDevStoreStatusCount extend, so a list and its status counts always use
 * the same filters and visibility. GetDevStoreByQRCodeAsync merges one facility with its device
 * template and earliest spot. GetUserByDevStoreIdAndRoleNameAsync reads the JSON user
 * configuration stored on the facility to pick one active user holding a named role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreRepository : IRepositoryBase<TDEV_DevStore>
    {
        /// <summary>
        /// 按条件查询设施；非 SYSTEM 许可类型只看到用户所在组织关联门店的设施
        /// </summary>
        Task<IEnumerable<TdevDevStoreViewModel>> GetConditionAsync(TdevDevStoreSearchModel searchModel, string licenseTypeCode, string userId);

        /// <summary>
        /// 按状态统计设施数量（范围同 GetConditionAsync）
        /// </summary>
        Task<IEnumerable<DevStoreStatusGroup>> GetDevStoreStatusCount(TdevDevStoreSearchModel searchModel, string licenseTypeCode, string userId);

        /// <summary>
        /// 根据二维码（设施ID）与门店获取设施及其设备模板信息
        /// </summary>
        Task<TdevDevStoreDetailViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode);

        /// <summary>
        /// 设施人员配置中担任该角色的用户
        /// </summary>
        Task<TsysUserViewModel> GetUserByDevStoreIdAndRoleNameAsync(string devStoreId, string roleName);
    }

    public class TdevDevStoreRepository : RepositoryBase<TDEV_DevStore>, ITdevDevStoreRepository
    {
        public TdevDevStoreRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Builds the filter shared by the list and count methods without executing it; every
        /// condition, including the organization subqueries, is translated into one SQL statement
        /// when the caller materializes it.
        /// </summary>
        private IQueryable<TDEV_DevStore> Query(TdevDevStoreSearchModel searchModel, string licenseTypeCode, string userId)
        {
            var query = Table.AsNoTracking();
            // With no status given, records with status "0" are hidden; an explicit status, "0"
            // included, is matched exactly.
            if (!string.IsNullOrEmpty(searchModel.C_Status))
                query = query.Where(x => x.C_Status == searchModel.C_Status);
            else
                query = query.Where(x => x.C_Status != "0");
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                query = query.Where(x => x.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_Name))
                query = query.Where(x => x.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_DevTempCode))
                query = query.Where(x => x.C_DevTempCode == searchModel.C_DevTempCode);
            if (!string.IsNullOrEmpty(searchModel.C_StoreCode))
                query = query.Where(x => x.C_StoreCode == searchModel.C_StoreCode);
            if (!string.IsNullOrEmpty(searchModel.C_NumberCode))
                query = query.Where(x => x.C_NumberCode.Contains(searchModel.C_NumberCode));
            // Store-to-organization links drive both the explicit organization filter and the
            // per-user visibility rule below.
            var storeOrgs = DbContext.GetDbSet<TPNT_StoreOrg>().AsNoTracking();
            // An organization code that is not a valid GUID is ignored rather than matching
            // nothing; a valid one keeps only facilities whose store is linked to that
            // organization.
            if (Guid.TryParse(searchModel.C_OrgCode, out var orgCode))
                query = query.Where(x => storeOrgs.Any(s => s.C_OrgCode == orgCode && s.C_StoreCode == x.C_StoreCode));
            // Any license type other than SYSTEM, null included, limits results to stores linked
            // to the organization of the user identified by userId.
            if (licenseTypeCode != "SYSTEM")
            {
                Guid.TryParse(userId, out var user);
                // Left as an unexecuted query so it becomes a subquery of the main statement
                // instead of a separate round trip.
                var userOrgs = DbContext.GetDbSet<TSYS_User>().AsNoTracking().Where(u => u.C_UserID == user).Select(u => u.C_OrgCode);
                query = query.Where(x => storeOrgs.Any(s => userOrgs.Contains(s.C_OrgCode) && s.C_StoreCode == x.C_StoreCode));
            }
            return query;
        }

        public async Task<IEnumerable<TdevDevStoreViewModel>> GetConditionAsync(TdevDevStoreSearchModel searchModel, string licenseTypeCode, string userId)
        {
            // Sorted by I_Sort ascending, newer records first among equal sort values; the order
            // comes before paging so pages are stable.
            var query = Query(searchModel, licenseTypeCode, userId).OrderBy(x => x.I_Sort).ThenByDescending(x => x.D_CreateOn).AsQueryable();
            // TotalCount is taken before paging and covers all visible matches.
            searchModel.TotalCount = await query.CountAsync();
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            var rows = await query.ToListAsync();

            // Device template names are fetched in one query, for the codes on this page only.
            var devTempCodes = rows.Select(x => x.C_DevTempCode).Distinct().ToList();
            var devTemps = await DbContext.GetDbSet<TDEV_DeviceTemplate>().AsNoTracking().Where(t => devTempCodes.Contains(t.C_ID))
                .ToDictionaryAsync(t => t.C_ID, t => t.C_Name);
            // The four maintenance template codes of every row share one lookup; null codes are
            // dropped first so they stay out of the IN list.
            var mtCodes = rows.SelectMany(x => new[] { x.C_OpsTempCode, x.C_RepairTempCode, x.C_RunTempCode, x.C_PlanTempCode })
                .Where(c => c != null).Distinct().ToList();
            var mts = await DbContext.GetDbSet<TDEV_MaintenanceTemplate>().AsNoTracking().Where(t => mtCodes.Contains(t.C_ID))
                .ToDictionaryAsync(t => t.C_ID, t => t.C_Name);
            // Returns null for a null code or one missing from the dictionary, guarding the lookup
            // because Dictionary rejects null keys.
            string name(Dictionary<string, string> names, string code) => code != null && names.TryGetValue(code, out var n) ? n : null;

            return rows.Select(x =>
            {
                // C_GPS is read as "lng,lat": "120.15,30.28" splits into two parts, giving LNG
                // "120.15" and LAT "30.28"; null, empty or any value without exactly one comma
                // leaves both null.
                var gps = (x.C_GPS ?? "").Split(',');
                return new TdevDevStoreViewModel
                {
                    C_ID = x.C_ID,
                    C_Name = x.C_Name,
                    C_DevTempCode = x.C_DevTempCode,
                    c_DevTempName = name(devTemps, x.C_DevTempCode),
                    C_StoreCode = x.C_StoreCode,
                    C_NumberCode = x.C_NumberCode,
                    C_RunSpotConfig = x.C_RunSpotConfig,
                    C_UserConfig = x.C_UserConfig,
                    C_Remark = x.C_Remark,
                    C_CreateBy = x.C_CreateBy,
                    D_CreateOn = x.D_CreateOn,
                    C_LastUpdatedBy = x.C_LastUpdatedBy,
                    D_LastUpdatedOn = x.D_LastUpdatedOn,
                    C_Status = x.C_Status,
                    C_OpsTempCode = x.C_OpsTempCode,
                    C_OpsTempName = name(mts, x.C_OpsTempCode),
                    C_RepairTempCode = x.C_RepairTempCode,
                    C_RepairTempName = name(mts, x.C_RepairTempCode),
                    C_RunTempCode = x.C_RunTempCode,
                    C_RunTempName = name(mts, x.C_RunTempCode),
                    C_PlanTempCode = x.C_PlanTempCode,
                    C_PlanTempName = name(mts, x.C_PlanTempCode),
                    C_ContractNumber = x.C_ContractNumber,
                    D_DevOpsStart = x.D_DevOpsStart,
                    D_DevOpsEnd = x.D_DevOpsEnd,
                    C_DevQRUrl = x.C_DevQRUrl,
                    C_Url = x.C_Url,
                    C_StaticUrl = x.C_StaticUrl,
                    C_GPS = x.C_GPS,
                    LNG = gps.Length == 2 ? gps[0] : null,
                    LAT = gps.Length == 2 ? gps[1] : null,
                    C_RunRecord = x.C_RunRecord,
                    I_Sort = x.I_Sort
                };
            }).ToList();
        }

        /// <summary>
        /// Uses the same Query as the list, so status "0" is excluded unless requested; grouping
        /// happens in the database and returns one row per status, in key order, with a 64-bit
        /// count.
        /// </summary>
        public async Task<IEnumerable<DevStoreStatusGroup>> GetDevStoreStatusCount(TdevDevStoreSearchModel searchModel, string licenseTypeCode, string userId)
        {
            return await Query(searchModel, licenseTypeCode, userId)
                .GroupBy(x => x.C_Status)
                .OrderBy(g => g.Key)
                .Select(g => new DevStoreStatusGroup { status = g.Key, cut = g.LongCount() })
                .ToListAsync();
        }

        /// <summary>
        /// The QR code carries the facility id; storeCode is optional and, when given, also
        /// requires the facility to belong to that store.
        /// </summary>
        public async Task<TdevDevStoreDetailViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode)
        {
            var devStore = await Table.AsNoTracking()
                .Where(x => x.C_ID == qRCode && (string.IsNullOrEmpty(storeCode) || x.C_StoreCode == storeCode))
                .FirstOrDefaultAsync();
            // Null tells the caller that no facility matched the id and store.
            if (devStore == null)
                return null;
            // A missing template is replaced by an empty one, so the mapping below yields null
            // template fields, a default production date and zero valid days instead of failing.
            var template = await DbContext.GetDbSet<TDEV_DeviceTemplate>().AsNoTracking().FirstOrDefaultAsync(t => t.C_ID == devStore.C_DevTempCode)
                ?? new TDEV_DeviceTemplate();
            // Takes the code of the earliest-created spot bound to this facility, or null when it
            // has none.
            var spotCode = await DbContext.GetDbSet<TDEV_DevSpot>().AsNoTracking().Where(s => s.C_DevStoreCode == devStore.C_ID)
                .OrderBy(s => s.D_CreateOn).Select(s => s.C_SpotCode).FirstOrDefaultAsync();
            // C_Name and the other descriptive fields come from the template, while the facility's
            // own name, number code, remark, status and URL go into the DevStore-prefixed
            // properties; SpotID is Guid.Empty when there is no spot or its code is not a GUID.
            return new TdevDevStoreDetailViewModel
            {
                C_ID = devStore.C_ID,
                C_GPS = devStore.C_GPS,
                C_Name = template.C_Name,
                C_MachineCode = template.C_MachineCode,
                C_QRCode = template.C_QRCode,
                C_Marker = template.C_Marker,
                D_ProdDate = template.D_ProdDate ?? default,
                C_ProdArea = template.C_ProdArea,
                C_PerformanceParameter = template.C_PerformanceParameter,
                C_Category = template.C_Category,
                C_Manufacturer = template.C_Manufacturer,
                C_ImagePath = template.C_ImagePath,
                C_IconPath = template.C_IconPath,
                C_Parameter = template.C_Parameter,
                C_Contacts = template.C_Contacts,
                C_ContactPhone = template.C_ContactPhone,
                C_OfficialWebsiteUrl = template.C_OfficialWebsiteUrl,
                I_ValiDays = template.I_ValiDays ?? 0,
                C_Remark = template.C_Remark,
                C_RunRecord = devStore.C_RunRecord,
                C_CreateBy = devStore.C_CreateBy,
                D_CreateOn = devStore.D_CreateOn,
                C_LastUpdatedBy = devStore.C_LastUpdatedBy,
                D_LastUpdatedOn = devStore.D_LastUpdatedOn,
                C_Status = devStore.C_Status,
                DevStoreName = devStore.C_Name,
                DevStoreNumberCode = devStore.C_NumberCode,
                DevStoreRemark = devStore.C_Remark,
                DevStoreStatus = devStore.C_Status,
                DevStoreUrl = devStore.C_Url,
                SpotID = Guid.TryParse(spotCode, out var spotId) ? spotId : Guid.Empty
            };
        }

        /// <summary>
        /// Picks one active user listed in the facility's C_UserConfig JSON who also holds an
        /// active role with the given name.
        /// </summary>
        public async Task<TsysUserViewModel> GetUserByDevStoreIdAndRoleNameAsync(string devStoreId, string roleName)
        {
            var devStore = await Table.AsNoTracking().FirstOrDefaultAsync(x => x.C_ID == devStoreId);
            // A missing facility and an empty configuration both return null.
            if (string.IsNullOrEmpty(devStore?.C_UserConfig))
                return null;
            // The JSON literal null deserializes to null and is replaced by an empty list;
            // malformed JSON throws from JsonConvert.
            var configured = JsonConvert.DeserializeObject<List<DevStoreUser>>(devStore.C_UserConfig) ?? new List<DevStoreUser>();
            // Configured ids are parsed to GUIDs for the IN filter; entries that fail to parse
            // contribute Guid.Empty.
            var userIds = configured.Select(u => Guid.TryParse(u.UserId, out var id) ? id : Guid.Empty).ToList();
            // Users with status "0" and roles with status "0" are excluded; a user holding several
            // roles with the same name appears once per role.
            var holders = await DbContext.GetDbSet<TSYS_User>().AsNoTracking()
                .Where(u => userIds.Contains(u.C_UserID) && u.C_Status != "0")
                .Join(DbContext.GetDbSet<TSYS_UserRole>().AsNoTracking(), u => u.C_UserID, ur => ur.C_UserCode, (u, ur) => new { u, ur.C_RoleCode })
                .Join(DbContext.GetDbSet<TSYS_Role>().AsNoTracking().Where(r => r.C_Name == roleName && r.C_Status != "0"),
                    x => x.C_RoleCode, r => r.C_Code, (x, r) => new { x.u, r.C_Code })
                .ToListAsync();
            // Ranks holders by the Sort value of their configuration entry, with a missing Sort
            // placed last through int.MaxValue, then by position in the configuration list. For
            // example, entries [A with no Sort, B Sort 2, C Sort 2] put B before C by position and
            // A last, so B is returned.
            var holder = holders.OrderBy(h => configured.First(c => Guid.TryParse(c.UserId, out var cid) && cid == h.u.C_UserID).Sort ?? int.MaxValue)
                .ThenBy(h => configured.FindIndex(c => Guid.TryParse(c.UserId, out var cid) && cid == h.u.C_UserID))
                .FirstOrDefault();
            // No active holder of the role yields null.
            if (holder == null)
                return null;
            var u = holder.u;
            // UserRole carries the matched role's code, not its name.
            return new TsysUserViewModel
            {
                C_UserID = u.C_UserID,
                C_LicenseCode = u.C_LicenseCode,
                C_Post = u.C_Post,
                C_UserName = u.C_UserName,
                C_WechatID = u.C_WechatID,
                C_WxopenID = u.C_WxopenID,
                C_ProgramID = u.C_ProgramID,
                C_Name = u.C_Name,
                I_Render = u.I_Render,
                C_IDNum = u.C_IDNum,
                C_OrgCode = u.C_OrgCode,
                C_ImagePath = u.C_ImagePath,
                D_Birthday = u.D_Birthday,
                C_Address = u.C_Address,
                I_Sort = u.I_Sort,
                C_Mobile = u.C_Mobile,
                C_Phone = u.C_Phone,
                C_Email = u.C_Email,
                C_Remark = u.C_Remark,
                UserRole = holder.C_Code
            };
        }
    }
}
