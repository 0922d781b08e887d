/*
 * Manages which handheld terminals a role may use, stored as role-terminal rows. The two delete
 * methods save immediately. CreateRoleHandAsync only tracks the row until the caller saves, so a
 * delete run after unsaved creates also commits them through the shared context. GetList joins the
 * rows with the role and terminal tables for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface IsysRoleHandRepository : IRepositoryBase<TSYS_RoleHand>
    {
        /// <summary>
        /// 删除角色的全部手持终端（立即保存），成功返回 true
        /// </summary>
        Task<bool> DeleteByRoleIdAsync(Guid roleId);

        /// <summary>
        /// 登记一条角色手持终端，由 SaveAsync 提交
        /// </summary>
        Task CreateRoleHandAsync(TSYS_RoleHand entity);

        /// <summary>
        /// 删除一条角色手持终端（立即保存）
        /// </summary>
        Task<bool> DeleteRoleHandAsync(Guid roleCode, Guid handCode);

        /// <summary>
        /// 角色的手持终端，带角色与终端名称
        /// </summary>
        Task<IEnumerable<TSYSRoleHandModel>> GetList(Guid roleId);
    }

    public class sysRoleHandRepository : RepositoryBase<TSYS_RoleHand>, IsysRoleHandRepository
    {
        public sysRoleHandRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<bool> DeleteByRoleIdAsync(Guid roleId)
        {
            // Loads the role's rows so they are tracked, then removes them. True is returned even
            // when none matched.
            Table.RemoveRange(await Table.Where(i => i.C_RoleCode == roleId).ToListAsync());
            await DbContext.SaveChangesAsync();
            return true;
        }

        public async Task CreateRoleHandAsync(TSYS_RoleHand entity)
        {
            // Only marks the entity as added. Nothing reaches the database until a save.
            await Table.AddAsync(entity);
        }

        public async Task<bool> DeleteRoleHandAsync(Guid roleCode, Guid handCode)
        {
            Table.RemoveRange(await Table.Where(i => i.C_RoleCode == roleCode && i.C_HandCode == handCode).ToListAsync());
            // The count covers every change the context saves. It is false only when nothing at
            // all was written, for example when no row matched and no other change was pending.
            return await DbContext.SaveChangesAsync() > 0;
        }

        public async Task<IEnumerable<TSYSRoleHandModel>> GetList(Guid roleId)
        {
            // The role filter applies before the joins. The left joins keep a row whose role or
            // terminal is missing, leaving the role name or the terminal fields null. Results come
            // oldest first.
            return await (from rh in Table.AsNoTracking()
                          where rh.C_RoleCode == roleId
                          join r in DbContext.GetDbSet<TSYS_Role>() on rh.C_RoleCode equals r.C_Code into rs
                          from r in rs.DefaultIfEmpty()
                          join h in DbContext.GetDbSet<TDEV_Hand>() on rh.C_HandCode equals h.C_ID into hs
                          from h in hs.DefaultIfEmpty()
                          orderby rh.D_CreateOn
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
        }
    }
}
