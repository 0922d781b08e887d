/*
 * Manages user-to-post links. DeleteByUserAsync loads the user's rows and marks them removed in
 * the context without saving, so the caller must save for the delete to take effect.
 * GetUserPostsByUserIdAsync returns the newest assignment untracked, or null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsysUserPostRepository : IRepositoryBase<TSYS_UserPost>
    {
        /// <summary>
        /// 登记删除用户的全部岗位，由 SaveAsync 提交
        /// </summary>
        Task DeleteByUserAsync(Guid userCode);

        /// <summary>
        /// 用户的岗位（最近分配的一条）
        /// </summary>
        Task<TSYS_UserPost> GetUserPostsByUserIdAsync(Guid userId);
    }

    public class TsysUserPostRepository : RepositoryBase<TSYS_UserPost>, ITsysUserPostRepository
    {
        public TsysUserPostRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task DeleteByUserAsync(Guid userCode)
        {
            // Rows are loaded first so that RemoveRange can track them; with zero rows nothing is
            // marked.
            Table.RemoveRange(await Table.Where(i => i.G_UserCode == userCode).ToListAsync());
        }

        public async Task<TSYS_UserPost> GetUserPostsByUserIdAsync(Guid userId)
        {
            return await Table.AsNoTracking().Where(i => i.G_UserCode == userId).OrderByDescending(i => i.D_CreateOn).FirstOrDefaultAsync();
        }
    }
}
