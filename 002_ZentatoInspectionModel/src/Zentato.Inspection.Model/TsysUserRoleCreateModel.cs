/*
 * Inputs for assigning roles to users: either one user with many role keys, or a single user and
 * role pair.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TsysUserRoleCreateModel: BaseViewModel
    {
        public Guid C_UserCode { get; set; }
        public IEnumerable<Guid> RoleCodeList { get; set; }
    }
    public class TsysUserRoleUpdateModel
    {
        public Guid C_UserCode { get; set; }
        public Guid C_RoleCode { get; set; }
    }
}
