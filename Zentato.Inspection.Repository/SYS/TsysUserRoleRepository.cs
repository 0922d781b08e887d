/*
 * Stores user-role links, keyed by user and role. It also reaches the role-privilege rows through
 * the same context. The delete methods save at once. CreateRolePrivAsync only tracks a new row, so
 * the caller must save afterwards. Because DbContext.SaveChangesAsync commits everything the
 * context tracks, a delete run after an unsaved create also writes that pending row. The view
 * queries use AsNoTracking and order by creation time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsysUserRoleRepository : IRepositoryBase<TSYS_UserRole>
    {
        /// <summary>
        /// 用户角色以（用户，角色）为主键：按用户编号取其第一个角色
        /// </summary>
        new Task<TSYS_UserRole> GetByIdAsync(object id);

        /// <summary>
        /// 删除用户的全部角色（立即保存）
        /// </summary>
        Task DeleteByUserIdAsync(Guid userId);

        /// <summary>
        /// 删除角色的全部功能权限（立即保存），成功返回 true
        /// </summary>
        Task<bool> DeleteByRoleIdAsync(Guid roleId);

        /// <summary>
        /// 登记一条角色功能权限，由 SaveAsync 提交
        /// </summary>
        Task CreateRolePrivAsync(TSYS_RolePriv rolePriv);

        Task<IEnumerable<TsysRolePrivViewModel>> GetRolePrivsByRoleIdAsync(string roleId);

        Task<IEnumerable<TsysUserRoleViewModel>> GetUserRolesByUserIdAsync(Guid userId);
    }

    public class TsysUserRoleRepository : RepositoryBase<TSYS_UserRole>, ITsysUserRoleRepository
    {
        public TsysUserRoleRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Hides the base lookup for callers typed as this class or its interface. The argument may
        /// be a Guid or its text, since both are parsed through ToString.
        /// </summary>
        public new async Task<TSYS_UserRole> GetByIdAsync(object id)
        {
            // Null or unparsable input gives null rather than an exception.
            if (!Guid.TryParse(id?.ToString(), out var userId)) return null;
            // The earliest-created role of the user is returned, or null when the user has no
            // role.
            return await Table.Where(i => i.C_UserCode == userId).OrderBy(i => i.D_CreateOn).FirstOrDefaultAsync();
        }

        public async Task DeleteByUserIdAsync(Guid userId)
        {
            // Rows are loaded first so that RemoveRange can mark each tracked entity. A user with
            // no roles removes nothing, and the save still runs.
            Table.RemoveRange(await Table.Where(i => i.C_UserCode == userId).ToListAsync());
            await DbContext.SaveChangesAsync();
        }

        public async Task<bool> DeleteByRoleIdAsync(Guid roleId)
        {
            var rolePrivs = DbContext.GetDbSet<TSYS_RolePriv>();
            rolePrivs.RemoveRange(await rolePrivs.Where(i => i.C_RoleCode == roleId).ToListAsync());
            await DbContext.SaveChangesAsync();
            // True is returned whenever the save finishes, even when the role had no privileges. A
            // failing save throws instead.
            return true;
        }

        public async Task CreateRolePrivAsync(TSYS_RolePriv rolePriv)
        {
            await DbContext.GetDbSet<TSYS_RolePriv>().AddAsync(rolePriv);
        }

        public async Task<IEnumerable<TsysRolePrivViewModel>> GetRolePrivsByRoleIdAsync(string roleId)
        {
            // A role id that is not a GUID yields an empty list without querying the database.
            if (!Guid.TryParse(roleId, out var roleCode)) return new List<TsysRolePrivViewModel>();
            return await DbContext.GetDbSet<TSYS_RolePriv>().AsNoTracking()
                .Where(i => i.C_RoleCode == roleCode)
                .OrderBy(i => i.C_PrivilegeCode)
                .Select(i => new TsysRolePrivViewModel
                {
                    C_RoleCode = i.C_RoleCode,
                    C_PrivilegeCode = i.C_PrivilegeCode,
                    C_CreateBy = i.C_CreateBy,
                    D_CreateOn = i.D_CreateOn,
                    I_Type = i.I_Type
                }).ToListAsync();
        }

        public async Task<IEnumerable<TsysUserRoleViewModel>> GetUserRolesByUserIdAsync(Guid userId)
        {
            // Uses the same order as GetByIdAsync, so the first element here is the role that
            // method returns.
            return await Table.AsNoTracking()
                .Where(i => i.C_UserCode == userId)
                .OrderBy(i => i.D_CreateOn)
                .Select(i => new TsysUserRoleViewModel { C_UserCode = i.C_UserCode, C_RoleCode = i.C_RoleCode })
                .ToListAsync();
        }
    }
}
