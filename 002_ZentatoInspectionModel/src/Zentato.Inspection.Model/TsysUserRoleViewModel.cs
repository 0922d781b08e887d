/*
 * One user and role link, held as two Guid keys.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TsysUserRoleViewModel : BaseViewModel
    {
        public Guid C_UserCode { get; set; }
        public Guid C_RoleCode { get; set; }
    }
}
