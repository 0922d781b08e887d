/*
 * Links licenses to large-screen templates. It can delete links by license or by license and
 * template, add a link, and list links with license and template names. Both delete methods load
 * the matching rows and save at once. Create only adds to the context and leaves saving to the
 * caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel.SYS;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.SYS.Interface
{
    public interface ILicenseLargeScreenTemplateRepository : IRepositoryBase<TSYS_LicenseLargeScreenTemplate>
    {
        Task<bool> DeleteByLicenseCodeAsync(string licenseCode);
        Task CreateLicenseLargeScreenTemplateAsync(TSYS_LicenseLargeScreenTemplate entity);
        Task<bool> DeleteLicenseLargeScreenTemplateAsync(string licenseCode, string largeScreenTemplateCode);
        Task<IEnumerable<LicenseLargeScreenTemplateModel>> GetList(string licenseCode);
    }

    public class LicenseLargeScreenTemplateRepository : RepositoryBase<TSYS_LicenseLargeScreenTemplate>, ILicenseLargeScreenTemplateRepository
    {
        public LicenseLargeScreenTemplateRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// 立即删除许可证的全部大屏模板
        /// </summary>
        public async Task<bool> DeleteByLicenseCodeAsync(string licenseCode)
        {
            // Rows are loaded first because RemoveRange works on entities. When none match, the
            // save writes nothing and the method returns false.
            Table.RemoveRange(await Table.Where(t => t.C_LicenseCode == licenseCode).ToListAsync());
            return await DbContext.SaveChangesAsync() > 0;
        }

        /// <summary>
        /// Does not save. The link is written by the next SaveChanges on the shared context.
        /// </summary>
        public async Task CreateLicenseLargeScreenTemplateAsync(TSYS_LicenseLargeScreenTemplate entity)
            => await Table.AddAsync(entity);

        /// <summary>
        /// 立即删除许可证的一个大屏模板
        /// </summary>
        public async Task<bool> DeleteLicenseLargeScreenTemplateAsync(string licenseCode, string largeScreenTemplateCode)
        {
            // Returns false when this license and template pair has no link.
            Table.RemoveRange(await Table.Where(t => t.C_LicenseCode == licenseCode && t.C_LargeScreenTemplateCode == largeScreenTemplateCode).ToListAsync());
            return await DbContext.SaveChangesAsync() > 0;
        }

        public async Task<IEnumerable<LicenseLargeScreenTemplateModel>> GetList(string licenseCode)
        {
            // An empty license code lists every link. Left joins keep links whose license or
            // template row is missing, with null names. Results are oldest first.
            var query = from t in Table.AsNoTracking()
                        join l in DbContext.GetDbSet<TSYS_License>() on t.C_LicenseCode equals l.C_Code into licenses
                        from l in licenses.DefaultIfEmpty()
                        join s in DbContext.GetDbSet<TLGS_LargeScreenTemplate>() on t.C_LargeScreenTemplateCode equals s.C_ID into screens
                        from s in screens.DefaultIfEmpty()
                        where string.IsNullOrEmpty(licenseCode) || t.C_LicenseCode == licenseCode
                        orderby t.D_CreateOn
                        select new LicenseLargeScreenTemplateModel
                        {
                            C_LicenseCode = t.C_LicenseCode,
                            C_LicenseName = l.C_Name,
                            C_LargeScreenTemplateCode = t.C_LargeScreenTemplateCode,
                            C_LargeScreenTemplateName = s.C_Name,
                            C_CreateBy = t.C_CreateBy,
                            D_CreateOn = t.D_CreateOn,
                            C_Creator = t.C_Creator,
                        };
            return await query.ToListAsync();
        }
    }
}
