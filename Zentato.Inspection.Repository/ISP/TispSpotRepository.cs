/*
 * Finds a store's spot with status "1" by its QR code and maps it to a view model, either alone or
 * together with one linked device. Both public methods go through FindByQRCodeAsync. When several
 * active spots in the store share a code, it takes the most recently created one. Both methods
 * return null when no spot matches. Nullable spot fields are flattened on the way out: I_Offset to
 * 0, the last updater to Guid.Empty and the last update time to default(DateTime).
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;

namespace Zentato.Inspection.Repository
{
    public interface ITispSpotRepository : IRepositoryBase<TISP_Spot>
    {
        /// <summary>
        /// 门店内二维码对应的（有效）巡检点
        /// </summary>
        Task<TispSpotViewModel> GetSpotByQRCodeAsync(string qRCode, string storeCode);

        /// <summary>
        /// 门店内二维码对应的（有效）巡检点及其关联的设备
        /// </summary>
        Task<TispSpotDevStoreViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode);
    }

    public class TispSpotRepository : RepositoryBase<TISP_Spot>, ITispSpotRepository
    {
        public TispSpotRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Newest first, so of several spots with the same code in one store, the latest created
        /// wins.
        /// </summary>
        private Task<TISP_Spot> FindByQRCodeAsync(string qRCode, string storeCode) =>
            Table.AsNoTracking()
                .Where(s => s.C_QRCode == qRCode && s.C_StoreCode == storeCode && s.C_Status == "1")
                .OrderByDescending(s => s.D_CreateOn)
                .FirstOrDefaultAsync();

        public async Task<TispSpotViewModel> GetSpotByQRCodeAsync(string qRCode, string storeCode)
        {
            var s = await FindByQRCodeAsync(qRCode, storeCode);
            if (s == null) return null;
            return new TispSpotViewModel
            {
                C_Code = s.C_Code,
                C_Number = s.C_Number,
                C_Name = s.C_Name,
                C_Position = s.C_Position,
                C_QRCode = s.C_QRCode,
                C_GPS = s.C_GPS,
                C_Remark = s.C_Remark,
                I_Offset = s.I_Offset ?? 0,
                C_ImageUrl = s.C_ImageUrl,
                C_CreateBy = s.C_CreateBy,
                D_CreateOn = s.D_CreateOn,
                C_LastUpdatedBy = s.C_LastUpdatedBy ?? Guid.Empty,
                D_LastUpdatedOn = s.D_LastUpdatedOn ?? default,
                C_StoreCode = s.C_StoreCode,
                C_AreaCode = s.C_AreaCode,
                F_Map_X = s.F_Map_X,
                F_Map_Y = s.F_Map_Y,
                C_Status = s.C_Status
            };
        }

        public async Task<TispSpotDevStoreViewModel> GetDevStoreByQRCodeAsync(string qRCode, string storeCode)
        {
            var s = await FindByQRCodeAsync(qRCode, storeCode);
            if (s == null) return null;
            // Device links hold spot codes as text, so the Guid is turned into a string before the
            // query.
            var spotCode = s.C_Code.ToString();
            // Only devices with status "1" count. Among several links, the earliest created one
            // wins; with none, dev is null and the device fields below are null.
            var dev = await (from ds in DbContext.GetDbSet<TDEV_DevSpot>().AsNoTracking()
                             join d in DbContext.GetDbSet<TDEV_DevStore>().AsNoTracking() on ds.C_DevStoreCode equals d.C_ID
                             where ds.C_SpotCode == spotCode && d.C_Status == "1"
                             orderby ds.D_CreateOn
                             select d).FirstOrDefaultAsync();
            return new TispSpotDevStoreViewModel
            {
                C_Code = s.C_Code,
                C_Number = s.C_Number,
                C_Name = s.C_Name,
                C_Position = s.C_Position,
                C_QRCode = s.C_QRCode,
                C_GPS = s.C_GPS,
                C_Remark = s.C_Remark,
                I_Offset = s.I_Offset ?? 0,
                C_ImageUrl = s.C_ImageUrl,
                C_CreateBy = s.C_CreateBy,
                D_CreateOn = s.D_CreateOn,
                C_LastUpdatedBy = s.C_LastUpdatedBy ?? Guid.Empty,
                D_LastUpdatedOn = s.D_LastUpdatedOn ?? default,
                C_StoreCode = s.C_StoreCode,
                C_AreaCode = s.C_AreaCode,
                F_Map_X = s.F_Map_X,
                F_Map_Y = s.F_Map_Y,
                C_Status = s.C_Status,
                C_DevStoreCode = dev?.C_ID,
                C_DevStoreName = dev?.C_Name,
                C_DevNumberCode = dev?.C_NumberCode
            };
        }
    }
}
