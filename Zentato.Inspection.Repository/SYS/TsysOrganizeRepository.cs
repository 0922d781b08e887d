/*
 * Builds organization trees from TSYS_Org. Queries narrow rows by license, status and subtree.
 * ToTreeNodes projects them in sort order with the license name, and BuildTree links children by
 * parent code in memory. Subtrees rest on the dotted C_Level path, where descendants have levels
 * starting with the ancestor's level plus a dot. GetOrgsByAsync instead returns the active
 * organizations of one license, split into four flat lists by type code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository;

namespace Zentato.Inspection.Repository.Interface
{
    public interface ITsysOrganizeRepository : IRepositoryBase<TSYS_Org>
    {
        /// <summary>
        /// 最大的 K_ID，没有组织时为 0
        /// </summary>
        int GetMaxKid();

        /// <summary>
        /// 组织树：授权类型 SYSTEM 看全部；其他只看本授权码的组织，给了组织时只看该组织及其下级
        /// </summary>
        Task<List<TsysOrganizeTree>> GetListTreeAsync(string licenseTypeCode, string licenseCode, string organizeId, string status = null);

        /// <summary>
        /// 授权码下的有效组织，按组织类型分组
        /// </summary>
        Task<TsysOrg> GetOrgsByAsync(string licenseCode);

        /// <summary>
        /// 以该组织为根的组织树
        /// </summary>
        Task<List<TsysOrganizeTree>> GetByOrganizeCodeAsync(Guid organizeCode);
    }

    public class TsysOrganizeRepository : RepositoryBase<TSYS_Org>, ITsysOrganizeRepository
    {
        // 组织类型（数据字典）
        public const string OwnerOrgType = "ORG_TYPE_001";
        public const string SuperviseOrgType = "ORG_TYPE_002";
        public const string SupplierOrgType = "ORG_TYPE_003";
        public const string PlatformOrgType = "ORG_TYPE_004";

        public TsysOrganizeRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public int GetMaxKid()
        {
            // Casting to int? makes Max return null on an empty table instead of throwing, which
            // becomes 0; e.g. ids 3 and 7 give 7.
            return Table.Max(o => (int?)o.K_ID) ?? 0;
        }

        public async Task<List<TsysOrganizeTree>> GetListTreeAsync(string licenseTypeCode, string licenseCode, string organizeId, string status = null)
        {
            var orgs = Table.AsNoTracking();
            if (!string.IsNullOrEmpty(status)) orgs = orgs.Where(o => o.C_Status == status);
            // The SYSTEM license type skips both the license and the organization filter, so
            // organizeId is ignored for it.
            if (licenseTypeCode != "SYSTEM")
            {
                orgs = orgs.Where(o => o.C_LicenseCode == licenseCode);
                // An unparsable or empty GUID leaves the whole license in scope rather than
                // failing.
                if (Guid.TryParse(organizeId, out var orgCode) && orgCode != Guid.Empty)
                {
                    // The level is read without the status or license filter, and an id that
                    // matches nothing returns an empty tree.
                    var level = await Table.AsNoTracking().Where(o => o.C_Code == orgCode).Select(o => o.C_Level).FirstOrDefaultAsync();
                    if (level == null) return new List<TsysOrganizeTree>();
                    // Matching level + "." rather than a bare prefix keeps similar paths apart:
                    // for "1.2", the levels "1.2" and "1.2.5" match but "1.20" does not.
                    orgs = orgs.Where(o => o.C_Level == level || o.C_Level.StartsWith(level + "."));
                }
            }
            // A node whose parent fell outside the filter becomes a root, so a subtree comes back
            // rooted at the chosen organization.
            return BuildTree(await ToTreeNodes(orgs));
        }

        public async Task<TsysOrg> GetOrgsByAsync(string licenseCode)
        {
            // Types other than the four constants appear in no list. BuildTree is not called here,
            // so no children are linked.
            var list = await ToTreeNodes(Table.AsNoTracking().Where(o => o.C_LicenseCode == licenseCode && o.C_Status == "1"));
            return new TsysOrg
            {
                OwnerOrgList = list.Where(o => o.C_Type == OwnerOrgType).ToList(),
                SuperviseOrgList = list.Where(o => o.C_Type == SuperviseOrgType).ToList(),
                SupplierOrgList = list.Where(o => o.C_Type == SupplierOrgType).ToList(),
                PlatformOrgList = list.Where(o => o.C_Type == PlatformOrgType).ToList()
            };
        }

        public async Task<List<TsysOrganizeTree>> GetByOrganizeCodeAsync(Guid organizeCode)
        {
            // Returns the chosen organization and every descendant, regardless of status or
            // license.
            var level = await Table.AsNoTracking().Where(o => o.C_Code == organizeCode).Select(o => o.C_Level).FirstOrDefaultAsync();
            if (level == null) return new List<TsysOrganizeTree>();
            return BuildTree(await ToTreeNodes(Table.AsNoTracking().Where(o => o.C_Level == level || o.C_Level.StartsWith(level + "."))));
        }

        private async Task<List<TsysOrganizeTree>> ToTreeNodes(IQueryable<TSYS_Org> orgs)
        {
            // The left join keeps organizations without a matching license, with a null license
            // name. Ordering by I_Sort then K_ID sets the sibling order, since BuildTree keeps
            // list order.
            return await (from o in orgs
                          join l in DbContext.GetDbSet<TSYS_License>() on o.C_LicenseCode equals l.C_Code into ls
                          from l in ls.DefaultIfEmpty()
                          orderby o.I_Sort, o.K_ID
                          select new TsysOrganizeTree
                          {
                              K_ID = o.K_ID,
                              C_LicenseCode = o.C_LicenseCode,
                              C_LicenseName = l.C_Name,
                              C_Code = o.C_Code,
                              C_Name = o.C_Name,
                              C_SName = o.C_SName,
                              C_LName = o.C_LName,
                              C_Level = o.C_Level,
                              C_ParentCode = o.C_ParentCode,
                              C_Type = o.C_Type,
                              C_Phone = o.C_Phone,
                              C_Linker = o.C_Linker,
                              C_GIS = o.C_GIS,
                              I_Sort = o.I_Sort,
                              C_Remark = o.C_Remark,
                              C_CreateBy = o.C_CreateBy,
                              D_CreateOn = o.D_CreateOn,
                              C_LastUpdatedBy = o.C_LastUpdatedBy,
                              D_LastUpdatedOn = o.D_LastUpdatedOn,
                              C_Status = o.C_Status
                          }).ToListAsync();
        }

        /// <summary>
        /// 父节点不在列表中的为根
        /// </summary>
        private static List<TsysOrganizeTree> BuildTree(List<TsysOrganizeTree> list)
        {
            foreach (var node in list)
            {
                // Every node gets a children list, empty for leaves; the pass scans the whole list
                // once per node.
                node.Children = list.Where(c => c.C_ParentCode == node.C_Code).ToList();
            }
            // A node whose parent code is in the list is only a child. For example, A (no parent),
            // B (parent A) and C (parent not loaded) give roots A and C.
            return list.Where(o => !o.C_ParentCode.HasValue || !list.Any(p => p.C_Code == o.C_ParentCode)).ToList();
        }
    }
}
