/*
 * Reads users and the data gathered around a login. The lookups filter active users (status "1")
 * by the given fields. GetByNameAsync pages users with their organization and then attaches roles
 * with one extra query per page. LoginByAsync matches the mobile and the lowercased password hash.
 * GetUserDetailByAsync runs that login and then loads roles, a privilege tree from those roles,
 * license and organization types and role-bound handhelds into one view model. Other methods find
 * users through store organizations or inspection spot assignments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Model.ViewModel.SYS;

namespace Zentato.Inspection.Repository
{
    public interface ITsysUserRepository : IRepositoryBase<TSYS_User>
    {
        /// <summary>
        /// 按给出的条件（用户编号、微信 openid、姓名、密码、手机号、组织）查找第一个有效用户
        /// </summary>
        TSYS_User GetUser(TsysUserSearchModel searchModel);

        /// <summary>
        /// A blocking wrapper over GetUserDetailByAsync that returns null when the login fails.
        /// </summary>
        TsysUserDetailViewModel GetUserDetail(LoginModel loginModel);

        /// <summary>
        /// 新建用户的合理性验证：手机号不能与有效用户重复
        /// </summary>
        void CheckUser(TsysUserCreateViewModel viewModel);

        /// <summary>
        /// 按姓名、手机号、组织、用户编号、状态查询用户，带组织与角色
        /// </summary>
        Task<PageData<TsysUserDetailWithOrgRoleViewModel>> GetByNameAsync(TsysUserSearchByNameModel searchModel);

        /// <summary>
        /// 门店所属组织（TPNT_StoreOrg）下的有效用户
        /// </summary>
        Task<IEnumerable<TSYS_User>> GetByStoreCodeAsync(string storeCode);

        /// <summary>
        /// 手机号与密码（MD5）匹配的有效用户
        /// </summary>
        Task<TSYS_User> LoginByAsync(LoginModel loginModel);

        /// <summary>
        /// 登录用户的详情：角色、角色权限树、授权类型、组织类型、角色手持终端
        /// </summary>
        Task<TsysUserDetailViewModel> GetUserDetailByAsync(LoginModel loginModel);

        /// <summary>
        /// All active users, untracked and unordered.
        /// </summary>
        IList<TSYS_User> GetUserList();

        /// <summary>
        /// 巡检记录明细所在点位绑定的用户（TISP_SpotUser）
        /// </summary>
        Task<IEnumerable<TSYS_User>> GetByRecordItemCodeAsync(string recordItemCode);
    }

    public class TsysUserRepository : RepositoryBase<TSYS_User>, ITsysUserRepository
    {
        public TsysUserRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public TSYS_User GetUser(TsysUserSearchModel searchModel)
        {
            // The query is tracked and covers active users only. Each non-empty field adds an
            // exact filter, so an all-empty model returns the oldest active user.
            var users = Table.Where(u => u.C_Status == "1");
            // Guid.Empty disables the id filter, and the organization filter below works the same
            // way.
            if (searchModel.C_UserID != Guid.Empty) users = users.Where(u => u.C_UserID == searchModel.C_UserID);
            if (!string.IsNullOrEmpty(searchModel.WxOpenId)) users = users.Where(u => u.C_WxopenID == searchModel.WxOpenId);
            if (!string.IsNullOrEmpty(searchModel.C_Name)) users = users.Where(u => u.C_Name == searchModel.C_Name);
            // The given password is lowercased before comparing, so a stored value with uppercase
            // letters can never match; e.g. input "ABC" is compared as "abc".
            if (!string.IsNullOrEmpty(searchModel.C_Password)) users = users.Where(u => u.C_Password == searchModel.C_Password.ToLower());
            if (!string.IsNullOrEmpty(searchModel.C_Mobile)) users = users.Where(u => u.C_Mobile == searchModel.C_Mobile);
            if (searchModel.G_OrganizeCode != Guid.Empty) users = users.Where(u => u.C_OrgCode == searchModel.G_OrganizeCode);
            // The oldest creation time decides among several matches, and null comes back when
            // there are none.
            return users.OrderBy(u => u.D_CreateOn).FirstOrDefault();
        }

        public TsysUserDetailViewModel GetUserDetail(LoginModel loginModel)
        {
            // Blocks the calling thread until the async load finishes; GetResult rethrows the
            // original exception rather than an aggregate one.
            return GetUserDetailByAsync(loginModel).GetAwaiter().GetResult();
        }

        public void CheckUser(TsysUserCreateViewModel viewModel)
        {
            // Only active users conflict, so a mobile held by an inactive user can be reused, and
            // an empty mobile is never checked.
            if (!string.IsNullOrEmpty(viewModel.C_Mobile) && Table.Any(u => u.C_Mobile == viewModel.C_Mobile && u.C_Status == "1"))
            {
                throw new Exception("手机号已存在");
            }
        }

        public async Task<PageData<TsysUserDetailWithOrgRoleViewModel>> GetByNameAsync(TsysUserSearchByNameModel searchModel)
        {
            var users = Table.AsNoTracking();
            // Name and mobile match as substrings here, unlike the exact matches in GetUser.
            if (!string.IsNullOrEmpty(searchModel.C_Name)) users = users.Where(u => u.C_Name.Contains(searchModel.C_Name));
            if (!string.IsNullOrEmpty(searchModel.C_Mobile)) users = users.Where(u => u.C_Mobile.Contains(searchModel.C_Mobile));
            if (searchModel.G_OrganizeCode != Guid.Empty) users = users.Where(u => u.C_OrgCode == searchModel.G_OrganizeCode);
            // A null G_UserId skips the id filter, while Guid.Empty skips the organization filter
            // above.
            if (searchModel.G_UserId.HasValue) users = users.Where(u => u.C_UserID == searchModel.G_UserId.Value);
            // Without a status, inactive users are included too.
            if (!string.IsNullOrEmpty(searchModel.C_Status)) users = users.Where(u => u.C_Status == searchModel.C_Status);

            // The left join keeps users without an organization, with the org fields null.
            var query = from u in users
                        join o in DbContext.GetDbSet<TSYS_Org>() on u.C_OrgCode equals o.C_Code into os
                        from o in os.DefaultIfEmpty()
                        orderby u.C_Name, u.D_CreateOn descending
                        select new TsysUserDetailWithOrgRoleViewModel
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
                            D_BirthDay = u.D_Birthday,
                            C_Address = u.C_Address,
                            I_Sort = u.I_Sort,
                            C_Mobile = u.C_Mobile,
                            C_Phone = u.C_Phone,
                            C_Email = u.C_Email,
                            C_Remark = u.C_Remark,
                            C_Status = u.C_Status,
                            OrgName = o.C_Name,
                            OrgSName = o.C_SName,
                            OrgLName = o.C_LName,
                            C_Type = o.C_Type
                        };
            // Totals counts every match before paging, and the page rows are loaded next.
            var page = new PageData<TsysUserDetailWithOrgRoleViewModel> { Totals = await query.CountAsync() };
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            page.Rows = await query.ToListAsync();

            // One query fetches roles for every user on the page rather than one query per row,
            // with the id list becoming an IN filter. Role status is not filtered here.
            var userIds = page.Rows.Select(u => u.C_UserID).ToList();
            var roles = await (from ur in DbContext.GetDbSet<TSYS_UserRole>()
                               join r in DbContext.GetDbSet<TSYS_Role>() on ur.C_RoleCode equals r.C_Code
                               where userIds.Contains(ur.C_UserCode)
                               select new { ur.C_UserCode, r.C_Code, r.C_Name }).ToListAsync();
            foreach (var row in page.Rows)
            {
                // A user with no roles gets an empty list; a user with roles R1 and R2 gets two
                // items.
                row.Roles = roles.Where(r => r.C_UserCode == row.C_UserID).Select(r => new RoleDto { RoleId = r.C_Code, RoleName = r.C_Name }).ToList();
            }
            return page;
        }

        public async Task<IEnumerable<TSYS_User>> GetByStoreCodeAsync(string storeCode)
        {
            // The organization codes linked to the store are cast to Guid? to compare with the
            // nullable C_OrgCode. They stay a subquery inside the user query rather than a
            // separate round trip.
            var orgCodes = DbContext.GetDbSet<TPNT_StoreOrg>().Where(s => s.C_StoreCode == storeCode).Select(s => (Guid?)s.C_OrgCode);
            // A store with no linked organizations gives an empty result.
            return await Table.AsNoTracking().Where(u => u.C_Status == "1" && orgCodes.Contains(u.C_OrgCode)).OrderBy(u => u.C_Name).ToListAsync();
        }

        public async Task<TSYS_User> LoginByAsync(LoginModel loginModel)
        {
            // The password is lowercased to match the lowercase stored hash, as in GetUser.
            var password = loginModel.Password?.ToLower();
            // There is no ordering, so if several active users share a mobile and password, which
            // one is returned is not fixed.
            return await Table.AsNoTracking().FirstOrDefaultAsync(u => u.C_Mobile == loginModel.Mobile && u.C_Password == password && u.C_Status == "1");
        }

        public async Task<TsysUserDetailViewModel> GetUserDetailByAsync(LoginModel loginModel)
        {
            // A failed login returns null, and no further queries run.
            var user = await LoginByAsync(loginModel);
            if (user == null) return null;

            // Only active roles count, ordered by sort value then name; this order also drives
            // RoleIds and RoleNames.
            var roles = await (from ur in DbContext.GetDbSet<TSYS_UserRole>()
                               join r in DbContext.GetDbSet<TSYS_Role>() on ur.C_RoleCode equals r.C_Code
                               where ur.C_UserCode == user.C_UserID && r.C_Status == "1"
                               orderby r.I_Sort, r.C_Name
                               select r).AsNoTracking().ToListAsync();
            var roleCodes = roles.Select(r => r.C_Code).ToList();

            // Distinct keeps a privilege shared by several roles once, and inactive privileges are
            // dropped.
            var privs = await (from rp in DbContext.GetDbSet<TSYS_RolePriv>()
                               join p in DbContext.GetDbSet<TSYS_Priv>() on rp.C_PrivilegeCode equals p.C_Code
                               where roleCodes.Contains(rp.C_RoleCode) && p.C_Status == "1"
                               select p).AsNoTracking().Distinct().ToListAsync();
            // The module filter runs in memory after loading. It can keep a child whose parent was
            // filtered out, and such a child then becomes a top-level node.
            if (!string.IsNullOrEmpty(loginModel.PrivModule)) privs = privs.Where(p => p.C_Module == loginModel.PrivModule).ToList();
            // Sorting by I_Sort then C_Code fixes the sibling order in every Children list, since
            // Where keeps the list order.
            var nodes = privs.OrderBy(p => p.I_Sort).ThenBy(p => p.C_Code).Select(p => new RoleTypePrivTree
            {
                C_Code = p.C_Code,
                C_ParentCode = p.C_ParentCode,
                C_Module = p.C_Module,
                C_Type = p.C_Type,
                C_Name = p.C_Name,
                I_Sort = p.I_Sort,
                C_ImageUrl = p.C_ImageUrl,
                C_PageUrl = p.C_PageUrl,
                C_Remark = p.C_Remark
            }).ToList();
            // Every node gets a children list, empty for leaves.
            foreach (var node in nodes)
            {
                node.Children = nodes.Where(c => c.C_ParentCode == node.C_Code).ToList();
            }

            // The left join keeps the license when its type row is missing, giving a null type
            // name; with no license, both values are null.
            var license = await (from l in DbContext.GetDbSet<TSYS_License>()
                                 join t in DbContext.GetDbSet<TSYS_LicenseType>() on l.C_TypeCode equals t.C_Code into ts
                                 from t in ts.DefaultIfEmpty()
                                 where l.C_Code == user.C_LicenseCode
                                 select new { l.C_TypeCode, TypeName = t.C_Name }).FirstOrDefaultAsync();
            // The type name is looked up in the code dictionary by the organization's type code;
            // when no organization matches, both fields are null.
            var orgType = await (from o in DbContext.GetDbSet<TSYS_Org>()
                                 where o.C_Code == user.C_OrgCode
                                 select new
                                 {
                                     o.C_Type,
                                     TypeName = DbContext.GetDbSet<TBDM_CodeDetail>().Where(c => c.C_Code == o.C_Type).Select(c => c.C_Name).FirstOrDefault()
                                 }).FirstOrDefaultAsync();
            // Handhelds bound to any of the user's roles, which are already limited to active
            // ones. The left join keeps bindings whose device is missing, with the device fields
            // null, and a device bound to two roles appears twice.
            var roleHands = await (from rh in DbContext.GetDbSet<TSYS_RoleHand>()
                                   join r in DbContext.GetDbSet<TSYS_Role>() on rh.C_RoleCode equals r.C_Code
                                   join h in DbContext.GetDbSet<TDEV_Hand>() on rh.C_HandCode equals h.C_ID into hs
                                   from h in hs.DefaultIfEmpty()
                                   where roleCodes.Contains(rh.C_RoleCode)
                                   select new TSYSRoleHandModel
                                   {
                                       C_RoleCode = rh.C_RoleCode,
                                       C_RoleName = r.C_Name,
                                       C_HandCode = rh.C_HandCode,
                                       C_HandName = h.C_Name,
                                       C_HandNo = h.C_HandNo,
                                       C_MachineCode = h.C_MachineCode,
                                       C_Marker = h.C_Marker
                                   }).ToListAsync();

            // A user without an organization gets Guid.Empty as C_OrgCode. RoleIds and RoleNames
            // are comma-joined in role order; e.g. roles A and B give "A,B". RoleTypePrivS keeps
            // the nodes whose parent is not among the loaded privileges, so each subtree appears
            // once, from its top.
            return new TsysUserDetailViewModel
            {
                C_UserID = user.C_UserID,
                C_LicenseCode = user.C_LicenseCode,
                C_Post = user.C_Post,
                C_UserName = user.C_UserName,
                C_WechatID = user.C_WechatID,
                C_WxopenID = user.C_WxopenID,
                C_ProgramID = user.C_ProgramID,
                C_Name = user.C_Name,
                I_Render = user.I_Render,
                C_IDNum = user.C_IDNum,
                C_OrgCode = user.C_OrgCode ?? Guid.Empty,
                C_ImagePath = user.C_ImagePath,
                D_Birthday = user.D_Birthday,
                C_Address = user.C_Address,
                I_Sort = user.I_Sort,
                C_Mobile = user.C_Mobile,
                C_Phone = user.C_Phone,
                C_Email = user.C_Email,
                C_Remark = user.C_Remark,
                RoleIds = string.Join(",", roleCodes),
                RoleNames = string.Join(",", roles.Select(r => r.C_Name)),
                RoleTypePrivS = nodes.Where(n => !nodes.Any(p => p.C_Code == n.C_ParentCode)).ToList(),
                LicenseTypeCode = license?.C_TypeCode,
                LicenseTypeName = license?.TypeName,
                OrgTypeCode = orgType?.C_Type,
                OrgTypeName = orgType?.TypeName,
                RoleHandList = roleHands
            };
        }

        public IList<TSYS_User> GetUserList()
        {
            // Loads every active user into memory in one query.
            return Table.AsNoTracking().Where(u => u.C_Status == "1").ToList();
        }

        public async Task<IEnumerable<TSYS_User>> GetByRecordItemCodeAsync(string recordItemCode)
        {
            // A record item code that is not a GUID returns an empty list instead of throwing.
            if (!Guid.TryParse(recordItemCode, out var itemCode)) return new List<TSYS_User>();
            // Follows the record item to its record, then to the record's spot and the users
            // assigned to that spot. Only active users are kept, and Distinct removes repeats when
            // a user is bound to the spot more than once.
            return await (from i in DbContext.GetDbSet<TISP_RecordItem>()
                          join r in DbContext.GetDbSet<TISP_Record>() on i.C_RecordCode equals r.C_ID
                          join su in DbContext.GetDbSet<TISP_SpotUser>() on r.C_SpotCode equals su.C_SpotCode
                          join u in Table on su.C_UserCode equals u.C_UserID
                          where i.C_ID == itemCode && u.C_Status == "1"
                          select u).AsNoTracking().Distinct().ToListAsync();
        }
    }
}
