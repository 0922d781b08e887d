/*
 * Handles licenses, license types and the privileges granted to a type. Creating or updating a
 * license type only stages the change in the context. GetLicenseTypeByCode returns a tracked
 * entity that a caller can edit and then save. GetLicensePrivByType builds a privilege tree in
 * memory from one query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model;
using Zentato.Inspection.Model.Entities;

namespace Zentato.Inspection.Repository
{
    public interface ITsysLicenseRepository : IRepositoryBase<TSYS_License>
    {
        TSYS_LicenseType GetLicenseTypeByCode(string code);
        Task CreateLicenseTypeAsync(TSYS_LicenseType entity);
        void UpdateLicenseType(TSYS_LicenseType entity);
        IEnumerable<TSYS_LicenseType> GetALLLicenseType();
        Task<TsysLicenseTypePrivViewModel> GetLicensePrivByType(string licenseTypeCode);
        Task<IEnumerable<LicenseTypePrivViewModel>> GetLicensePrivsByTypeIdAsync(string typeId);
    }

    public class TsysLicenseRepository : RepositoryBase<TSYS_License>, ITsysLicenseRepository
    {
        public TsysLicenseRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// Tracked and synchronous. Returns null when no type has this code.
        /// </summary>
        public TSYS_LicenseType GetLicenseTypeByCode(string code)
            => DbContext.GetDbSet<TSYS_LicenseType>().FirstOrDefault(t => t.C_Code == code);

        public async Task CreateLicenseTypeAsync(TSYS_LicenseType entity)
            => await DbContext.GetDbSet<TSYS_LicenseType>().AddAsync(entity);

        /// <summary>
        /// Marks the whole entity modified. Nothing is written until the next SaveChanges.
        /// </summary>
        public void UpdateLicenseType(TSYS_LicenseType entity)
            => DbContext.GetDbSet<TSYS_LicenseType>().Update(entity);

        /// <summary>
        /// Sorted by I_Sort, then code.
        /// </summary>
        public IEnumerable<TSYS_LicenseType> GetALLLicenseType()
            => DbContext.GetDbSet<TSYS_LicenseType>().AsNoTracking().OrderBy(t => t.I_Sort).ThenBy(t => t.C_Code).ToList();

        /// <summary>
        /// 许可证类型的权限树（启用的权限，按父编码挂接）
        /// </summary>
        public async Task<TsysLicenseTypePrivViewModel> GetLicensePrivByType(string licenseTypeCode)
        {
            // Only privileges with C_Status "1" are kept. A grant whose privilege row is missing
            // is dropped by the inner join.
            var privs = await (from lp in DbContext.GetDbSet<TSYS_LicenseTypePriv>()
                               join p in DbContext.GetDbSet<TSYS_Priv>() on lp.C_PrivilegeCode equals p.C_Code
                               where lp.C_LicenseTypeCode == licenseTypeCode && p.C_Status == "1"
                               orderby p.I_Sort, p.C_Code
                               select new LicenseTypePrivTree
                               {
                                   C_Code = p.C_Code,
                                   C_ParentCode = p.C_ParentCode,
                                   C_Module = p.C_Module,
                                   C_Type = p.C_Type,
                                   C_Name = p.C_Name,
                                   I_Sort = p.I_Sort,
                                   C_ImageUrl = p.C_ImageUrl,
                                   C_PageUrl = p.C_PageUrl,
                                   C_Remark = p.C_Remark,
                               }).ToListAsync();
            // Codes of the loaded privileges, used below to spot nodes whose parent was not
            // loaded.
            var codes = privs.Select(p => p.C_Code).ToHashSet();
            // Every node's Children list holds the same objects as the flat list, so one pass
            // builds the full depth of the tree. Children keep the I_Sort and code order.
            foreach (var priv in privs)
            {
                priv.Children = privs.Where(c => c.C_ParentCode == priv.C_Code).ToList();
            }
            // A node becomes a root when it has no parent code or its parent was not loaded.
            // Example: A with no parent, B under A, and C under a disabled X give roots A and C,
            // with B under A.
            return new TsysLicenseTypePrivViewModel
            {
                LicenseTypeCode = licenseTypeCode,
                LicenseTypePrivS = privs.Where(p => string.IsNullOrEmpty(p.C_ParentCode) || !codes.Contains(p.C_ParentCode)).ToList(),
            };
        }

        /// <summary>
        /// Raw grant rows for the type, ordered by privilege code, with no filter on privilege
        /// status.
        /// </summary>
        public async Task<IEnumerable<LicenseTypePrivViewModel>> GetLicensePrivsByTypeIdAsync(string typeId)
            => await DbContext.GetDbSet<TSYS_LicenseTypePriv>().AsNoTracking()
                .Where(t => t.C_LicenseTypeCode == typeId)
                .OrderBy(t => t.C_PrivilegeCode)
                .Select(t => new LicenseTypePrivViewModel
                {
                    C_LicenseTypeCode = t.C_LicenseTypeCode,
                    C_PrivilegeCode = t.C_PrivilegeCode,
                    C_CreateBy = t.C_CreateBy,
                    D_CreateOn = t.D_CreateOn,
                }).ToListAsync();
    }
}
