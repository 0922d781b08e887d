/*
 * Reads stores and store types. ToViewModels is the shared shaping step: it takes any store query,
 * from here or from TpntStoreOrgRepository, and returns a still-unexecuted view-model query.
 * Callers can therefore filter, count, sort and page before it runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITpntStoreRepository : IRepositoryBase<TPNT_Store>
    {
        IEnumerable<TPNT_Type> GetAllPntType();
        Task<TpntStoreViewModel> GetStoreByCodeAsync(string code);
    }

    public class TpntStoreRepository : RepositoryBase<TPNT_Store>, ITpntStoreRepository
    {
        public TpntStoreRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 启用的门店类型
        /// </summary>
        public IEnumerable<TPNT_Type> GetAllPntType()
        {
            // Synchronous; returns only enabled types, ordered by I_Sort.
            return DbContext.GetDbSet<TPNT_Type>().AsNoTracking().Where(t => t.C_Status == "1").OrderBy(t => t.I_Sort).ToList();
        }

        public async Task<TpntStoreViewModel> GetStoreByCodeAsync(string code)
        {
            // Matches on C_Code, not C_ID, with no status filter; the result is null when no store
            // has the code.
            return await ToViewModels(DbContext, DbContext.GetDbSet<TPNT_Store>().Where(s => s.C_Code == code)).FirstOrDefaultAsync();
        }

        /// <summary>
        /// 门店及其类型、省市区、所属机构类型（许可证类型）
        /// </summary>
        internal static IQueryable<TpntStoreViewModel> ToViewModels(InspectionDbContext db, IQueryable<TPNT_Store> stores)
        {
            // All joins are left joins, so a store is never dropped for a missing lookup. City
            // joins through the area and province through the city, so a missing area also leaves
            // CityCode, CityName, ProvCode and ProvName null. OrgTypeCode comes from the licence's
            // type code.
            return from s in stores
                   join t in db.GetDbSet<TPNT_Type>() on s.C_TypeCode equals t.C_Code into tg
                   from t in tg.DefaultIfEmpty()
                   join a in db.GetDbSet<TBDM_Area>() on s.C_AreaCode equals a.C_Code into ag
                   from a in ag.DefaultIfEmpty()
                   join c in db.GetDbSet<TBDM_City>() on a.C_CityCode equals c.C_Code into cg
                   from c in cg.DefaultIfEmpty()
                   join p in db.GetDbSet<TBDM_Prov>() on c.C_ProvCode equals p.C_Code into pg
                   from p in pg.DefaultIfEmpty()
                   join l in db.GetDbSet<TSYS_License>() on s.C_LicenseCode equals l.C_Code into lg
                   from l in lg.DefaultIfEmpty()
                   select new TpntStoreViewModel
                   {
                       // C_AreaCode copies the store's own value while AreaCode comes from the
                       // joined area row, so the two differ when that row is missing.
                       C_ID = s.C_ID,
                       C_LicenseCode = s.C_LicenseCode,
                       C_AreaCode = s.C_AreaCode,
                       C_Code = s.C_Code,
                       C_Name = s.C_Name,
                       C_SName = s.C_SName,
                       C_TypeCode = s.C_TypeCode,
                       C_Address = s.C_Address,
                       C_GPS = s.C_GPS,
                       I_Sort = s.I_Sort,
                       C_LargeScreenGPS = s.C_LargeScreenGPS,
                       C_LargeScreenZoom = s.C_LargeScreenZoom,
                       C_Logo = s.C_Logo,
                       C_Remark = s.C_Remark,
                       C_Status = s.C_Status,
                       OrgTypeCode = l.C_TypeCode,
                       TypeName = t.C_Name,
                       ProvCode = p.C_Code,
                       ProvName = p.C_Name,
                       CityCode = c.C_Code,
                       CityName = c.C_Name,
                       AreaCode = a.C_Code,
                       AreaName = a.C_Name,
                   };
        }
    }
}
