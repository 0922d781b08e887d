/*
 * Grants one privilege, by string code, to one role, by Guid, with creation audit and navigations
 * to both.
 */
using System;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_RolePriv
    {
        public Guid C_RoleCode { get; set; }
        public string C_PrivilegeCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// Nullable, so a grant may carry no type number.
        /// </summary>
        public int? I_Type { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_Priv C_PrivilegeCodeNavigation { get; set; }
        public virtual TSYS_Role C_RoleCodeNavigation { get; set; }
    }
}
