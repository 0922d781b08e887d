/*
 * Links a user to a role, recording who created the link and when, with a navigation for each
 * Guid.
 */
using System;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_UserRole
    {
        public Guid C_UserCode { get; set; }
        public Guid C_RoleCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_Role C_RoleCodeNavigation { get; set; }
        public virtual TSYS_User C_UserCodeNavigation { get; set; }
    }
}
