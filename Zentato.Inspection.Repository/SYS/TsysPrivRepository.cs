/*
 * Loads privileges and arranges them as a tree. GetPrivTree reads every privilege, optionally by
 * status, in sort order. It resolves module and type names with per-row subqueries on the code
 * detail table and links children in memory. The top level is then either the children of a given
 * parent code or the nodes whose parent is blank or not loaded.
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
    public interface ITsysPrivRepository : IRepositoryBase<TSYS_Priv>
    {
        /// <summary>
        /// 按编号取权限（跟踪）
        /// </summary>
        TSYS_Priv GetPrivEntity(string id);

        /// <summary>
        /// 权限树：从 C_ParentCode（为空时从顶级）开始，可按状态过滤，模块与类型名称取自数据字典
        /// </summary>
        Task<List<TsysPrivTreeModel>> GetPrivTree(TsysPrivSearch model);
    }

    public class TsysPrivRepository : RepositoryBase<TSYS_Priv>, ITsysPrivRepository
    {
        public TsysPrivRepository(InspectionDbContext dbContext) : base(dbContext)
        {
        }

        public TSYS_Priv GetPrivEntity(string id)
        {
            // The query is tracked, so changes to the returned entity are saved with the context.
            // The id is compared with C_Code, and null comes back when nothing matches.
            return Table.FirstOrDefault(p => p.C_Code == id);
        }

        public async Task<List<TsysPrivTreeModel>> GetPrivTree(TsysPrivSearch model)
        {
            var privs = Table.AsNoTracking();
            if (!string.IsNullOrEmpty(model.C_Status)) privs = privs.Where(p => p.C_Status == model.C_Status);
            var codes = DbContext.GetDbSet<TBDM_CodeDetail>();
            var list = await (from p in privs
                              orderby p.I_Sort, p.C_Code
                              select new TsysPrivTreeModel
                              {
                                  C_Code = p.C_Code,
                                  C_ParentCode = p.C_ParentCode,
                                  C_Module = p.C_Module,
                                  C_ModuleName = codes.Where(c => c.C_Code == p.C_Module).Select(c => c.C_Name).FirstOrDefault(),
                                  C_Type = p.C_Type,
                                  C_TypeName = codes.Where(c => c.C_Code == p.C_Type).Select(c => c.C_Name).FirstOrDefault(),
                                  C_Name = p.C_Name,
                                  I_Sort = p.I_Sort,
                                  C_ImageUrl = p.C_ImageUrl,
                                  C_PageUrl = p.C_PageUrl,
                                  C_Remark = p.C_Remark,
                                  C_Status = p.C_Status
                              }).ToListAsync();
            // Children are linked across the whole list before roots are chosen, so each returned
            // node carries its full subtree.
            foreach (var node in list)
            {
                node.Children = list.Where(c => c.C_ParentCode == node.C_Code).ToList();
            }
            if (!string.IsNullOrEmpty(model.C_ParentCode))
            {
                // With a parent code, the result is that parent's direct children, not the parent
                // itself; a code with no children gives an empty list.
                return list.Where(p => p.C_ParentCode == model.C_ParentCode).ToList();
            }
            return list.Where(p => string.IsNullOrEmpty(p.C_ParentCode) || !list.Any(c => c.C_Code == p.C_ParentCode)).ToList();
        }
    }
}
