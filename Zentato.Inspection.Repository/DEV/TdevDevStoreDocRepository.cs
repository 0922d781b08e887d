/*
 * Gathers every document shown for one device store from two sources: its own document rows and
 * the archives of the device template it uses. Both sources hide status "0" and are sorted by name
 * separately. The archives are appended after the store's own documents, so the result is two
 * name-ordered blocks rather than one merged order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITdevDevStoreDocRepository : IRepositoryBase<TDEV_DevStoreDoc>
    {
        /// <summary>
        /// 设施的全部文件：设施自身的文件与其设备模板的档案
        /// </summary>
        Task<IEnumerable<TdevDevStoreDocViewModel>> GetDevFile(TdevDevStoreDocSearchModel searchModel);
    }

    public class TdevDevStoreDocRepository : RepositoryBase<TDEV_DevStoreDoc>, ITdevDevStoreDocRepository
    {
        public TdevDevStoreDocRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<TdevDevStoreDocViewModel>> GetDevFile(TdevDevStoreDocSearchModel searchModel)
        {
            // The projection runs inside the query, so only the view-model columns are read.
            var docs = await Table.AsNoTracking()
                .Where(d => d.C_DevStoreCode == searchModel.C_DevStoreCode && d.C_Status != "0")
                .OrderBy(d => d.C_Name)
                .Select(d => new TdevDevStoreDocViewModel
                {
                    C_ID = d.C_ID, C_Name = d.C_Name, C_DevStoreCode = d.C_DevStoreCode, C_Type = d.C_Type, C_Url = d.C_Url,
                    C_Remark = d.C_Remark, C_CreateBy = d.C_CreateBy, D_CreateOn = d.D_CreateOn,
                    C_LastUpdatedBy = d.C_LastUpdatedBy, D_LastUpdatedOn = d.D_LastUpdatedOn, C_Status = d.C_Status
                }).ToListAsync();
            // An inner join from the store to the archives on the template code: an unknown store,
            // or one with no matching template archives, adds nothing.
            var archives = await DbContext.GetDbSet<TDEV_DevStore>().AsNoTracking()
                .Where(s => s.C_ID == searchModel.C_DevStoreCode)
                .Join(DbContext.GetDbSet<TDEV_DeviceTempArchives>().AsNoTracking().Where(a => a.C_Status != "0"),
                    s => s.C_DevTempCode, a => a.C_DevTempCode, (s, a) => a)
                .OrderBy(a => a.C_Name)
                .ToListAsync();
            // Archives carry no store code, so the requested one is filled in, and their type is
            // converted to a string to fit the shared view model.
            docs.AddRange(archives.Select(a => new TdevDevStoreDocViewModel
            {
                C_ID = a.C_ID, C_Name = a.C_Name, C_DevStoreCode = searchModel.C_DevStoreCode, C_Type = a.C_Type.ToString(), C_Url = a.C_Url,
                C_Remark = a.C_Remark, C_CreateBy = a.C_CreateBy, D_CreateOn = a.D_CreateOn,
                C_LastUpdatedBy = a.C_LastUpdatedBy, D_LastUpdatedOn = a.D_LastUpdatedOn, C_Status = a.C_Status
            }));
            return docs;
        }
    }
}
