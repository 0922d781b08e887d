/*
 * Role privilege models: a flat role and privilege row, a tree of privileges under one role, and
 * the node type for that tree. The node type mirrors LicenseTypePrivTree field for field but is a
 * separate class, so nodes cannot be passed between the two without copying.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TsysRolePrivViewModel : BaseViewModel
    {
        public Guid C_RoleCode { get; set; }
        public string C_PrivilegeCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public int? I_Type { get; set; }
    }
    public class RolePrivViewModel : BaseViewModel
    {
        public IEnumerable<RolePrivTree> RolePrivS { get; set; }
        public string RoleCode { get; set; }
    }
    public class RolePrivTree
    {
        public string C_Code { get; set; }
        public string C_ParentCode { get; set; }
        public string C_Module { get; set; }
        public string C_Type { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_PageUrl { get; set; }
        public string C_Remark { get; set; }
        public bool Open { get; set; } = true;
        /// <summary>
        /// Null unless assigned, so leaf nodes may hold null rather than an empty list.
        /// </summary>
        public List<RolePrivTree> Children { get; set; }
    }
}
