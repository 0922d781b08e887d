/*
 * Lists the roles of one license, optionally by status, ordered by sort value then name. Left
 * joins through the license to its license type add the license name, type code and type name. A
 * correlated subquery adds the name of a top-level organization of the same license.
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
    public interface ITsysRoleRepository : IRepositoryBase<TSYS_Role>
    {
        /// <summary>
        /// 授权码下的角色（状态为空时不限），带授权、授权类型与顶级组织名称
        /// </summary>
        Task<IEnumerable<TsysRoleOrgLicenseViewModel>> GetBylicenseCodeAsync(string licenseCode, string status);
    }

    public class TsysRoleRepository : RepositoryBase<TSYS_Role>, ITsysRoleRepository
    {
        public TsysRoleRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<IEnumerable<TsysRoleOrgLicenseViewModel>> GetBylicenseCodeAsync(string licenseCode, string status)
        {
            var roles = Table.AsNoTracking().Where(r => r.C_LicenseCode == licenseCode);
            if (!string.IsNullOrEmpty(status)) roles = roles.Where(r => r.C_Status == status);

            // The left joins keep roles whose license or license type is missing, with those
            // fields null; the type joins on the license's C_TypeCode.
            var query = from r in roles
                        join l in DbContext.GetDbSet<TSYS_License>() on r.C_LicenseCode equals l.C_Code into ls
                        from l in ls.DefaultIfEmpty()
                        join t in DbContext.GetDbSet<TSYS_LicenseType>() on l.C_TypeCode equals t.C_Code into ts
                        from t in ts.DefaultIfEmpty()
                        orderby r.I_Sort, r.C_Name
                        select new TsysRoleOrgLicenseViewModel
                        {
                            // OrgName takes the parentless organization (null or empty GUID) of
                            // the license with the lowest K_ID, or null when there is none. For
                            // example, top-level organizations with K_ID 12 and 5 give the name of
                            // 5.
                            C_LicenseCode = r.C_LicenseCode,
                            C_Code = r.C_Code,
                            C_Name = r.C_Name,
                            C_Description = r.C_Description,
                            I_Sort = r.I_Sort,
                            C_Status = r.C_Status,
                            LicenseTypeCode = l.C_TypeCode,
                            LicenseName = l.C_Name,
                            LicenseTypeName = t.C_Name,
                            OrgName = DbContext.GetDbSet<TSYS_Org>()
                                .Where(o => o.C_LicenseCode == r.C_LicenseCode && (o.C_ParentCode == null || o.C_ParentCode == Guid.Empty))
                                .OrderBy(o => o.K_ID).Select(o => o.C_Name).FirstOrDefault()
                        };
            // The result is not paged, so every matching role is returned.
            return await query.ToListAsync();
        }
    }
}
