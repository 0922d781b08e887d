/*
 * Data access for the links between a device store and a box. DeleteBYDevStoreCode loads every
 * link of one device store and removes them through the base repository. GetConditionAsync
 * left-joins each link to its box and its device store to pick up their names. It then applies
 * optional exact filters, records the unpaged count on the search model and returns one page,
 * newest first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.SearchModel.DEV;
using Zentato.Inspection.Model.ViewModel.DEV;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.DEV.Interface
{
    public interface IDevBoxRepository : IRepositoryBase<TDEV_DevBox>
    {
        /// <summary>
        /// 删除设备绑定的全部箱号
        /// </summary>
        Task DeleteBYDevStoreCode(string devStoreCode);

        /// <summary>
        /// 设备与箱号绑定的条件查询（带箱名、设备名）
        /// </summary>
        Task<IEnumerable<DevBoxViewModel>> GetConditionAsync(DevBoxSearchModel searchModel);
    }

    public class DevBoxRepository : RepositoryBase<TDEV_DevBox>, IDevBoxRepository
    {
        public DevBoxRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task DeleteBYDevStoreCode(string devStoreCode)
        {
            // The matching rows are loaded and their entities handed to RemoveRangeAsync; a code
            // that matches nothing yields an empty list.
            var items = await Table.Where(i => i.C_DevStoreCode == devStoreCode).ToListAsync();
            await RemoveRangeAsync(items);
        }

        public async Task<IEnumerable<DevBoxViewModel>> GetConditionAsync(DevBoxSearchModel searchModel)
        {
            // Both joins are left joins through into and DefaultIfEmpty, so a link whose box or
            // store no longer exists still appears, with a null name.
            var query = from devBox in Table.AsNoTracking()
                        join box in DbContext.GetDbSet<TDEV_Box>() on devBox.C_BoxCode equals box.C_ID into boxes
                        from box in boxes.DefaultIfEmpty()
                        join store in DbContext.GetDbSet<TDEV_DevStore>() on devBox.C_DevStoreCode equals store.C_ID into stores
                        from store in stores.DefaultIfEmpty()
                        select new DevBoxViewModel
                        {
                            C_ID = devBox.C_ID,
                            C_BoxCode = devBox.C_BoxCode,
                            C_BoxName = box.C_Name,
                            C_DevStoreCode = devBox.C_DevStoreCode,
                            C_DevStoreName = store.C_Name,
                            C_CreateBy = devBox.C_CreateBy,
                            D_CreateOn = devBox.D_CreateOn,
                            C_Creator = devBox.C_Creator
                        };
            // Each filter applies only when its field is non-empty; with all of them empty, every
            // link is returned.
            if (!string.IsNullOrEmpty(searchModel.C_ID))
                query = query.Where(i => i.C_ID == searchModel.C_ID);
            if (!string.IsNullOrEmpty(searchModel.C_BoxCode))
                query = query.Where(i => i.C_BoxCode == searchModel.C_BoxCode);
            if (!string.IsNullOrEmpty(searchModel.C_DevStoreCode))
                query = query.Where(i => i.C_DevStoreCode == searchModel.C_DevStoreCode);
            // The count is taken after filtering but before ordering and paging, so TotalCount
            // reports all matches rather than the size of the returned page.
            searchModel.TotalCount = await query.CountAsync();
            query = query.OrderByDescending(i => i.D_CreateOn);
            // Ordering comes before paging so that every page is cut from the same newest-first
            // sequence.
            query = query.Page(searchModel.IsPagination, searchModel.PageIndex, searchModel.PageSize);
            return await query.ToListAsync();
        }
    }
}
