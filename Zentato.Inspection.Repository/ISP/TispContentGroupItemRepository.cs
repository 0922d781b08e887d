/*
 * Reads and removes the content items that belong to one content group, matched on
 * G_ContentGroupCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public interface ITispContentGroupItemRepository : IRepositoryBase<TISP_ContentGroupItem>
    {
        /// <summary>
        /// 登记删除分组的全部项目，由 SaveAsync 提交
        /// </summary>
        Task DeleteByGroupIdAsync(Guid groupId);

        /// <summary>
        /// 分组的项目
        /// </summary>
        Task<IEnumerable<TispContentGroupItemViewModel>> GetContentGroupItemByGroupIdAsync(Guid groupId);
    }

    public class TispContentGroupItemRepository : RepositoryBase<TISP_ContentGroupItem>, ITispContentGroupItemRepository
    {
        public TispContentGroupItemRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task DeleteByGroupIdAsync(Guid groupId)
        {
            // The rows are loaded with tracking so that RemoveRange can mark them as deleted. The
            // database changes only when the context is saved. A group with no items removes
            // nothing.
            Table.RemoveRange(await Table.Where(i => i.G_ContentGroupCode == groupId).ToListAsync());
        }

        /// <summary>
        /// This is an untracked read that projects only the three key columns; a group with no
        /// items yields an empty list.
        /// </summary>
        public async Task<IEnumerable<TispContentGroupItemViewModel>> GetContentGroupItemByGroupIdAsync(Guid groupId) =>
            await Table.AsNoTracking()
                .Where(i => i.G_ContentGroupCode == groupId)
                .Select(i => new TispContentGroupItemViewModel
                {
                    G_ID = i.G_ID,
                    G_ContentGroupCode = i.G_ContentGroupCode,
                    G_ContentCode = i.G_ContentCode
                }).ToListAsync();
    }
}
