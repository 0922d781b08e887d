/*
 * Describes a role within a license, keyed by a Guid code, with a name, description, sort order,
 * audit fields and status. It holds its privilege grants and its user assignments.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_Role
    {
        /// <summary>
        /// Both sets start empty so they are never null.
        /// </summary>
        public TSYS_Role()
        {
            TSYS_RolePrivs = new HashSet<TSYS_RolePriv>();
            TSYS_UserRoles = new HashSet<TSYS_UserRole>();
        }

        /// <summary>
        /// A string code, which may be null, tying the role to a license through
        /// C_LicenseCodeNavigation.
        /// </summary>
        public string C_LicenseCode { get; set; }
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_Description { get; set; }
        public int? I_Sort { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TSYS_License C_LicenseCodeNavigation { get; set; }
        public virtual ICollection<TSYS_RolePriv> TSYS_RolePrivs { get; set; }
        public virtual ICollection<TSYS_UserRole> TSYS_UserRoles { get; set; }
    }
}
