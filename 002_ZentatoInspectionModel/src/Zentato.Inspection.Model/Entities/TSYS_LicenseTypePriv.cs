/*
 * Joins a license type to a privilege, both by string code, with creation audit only. It has
 * navigations to the type, the privilege and the creating user.
 */
using System;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_LicenseTypePriv
    {
        public string C_LicenseTypeCode { get; set; }
        public string C_PrivilegeCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_LicenseType C_LicenseTypeCodeNavigation { get; set; }
        public virtual TSYS_Priv C_PrivilegeCodeNavigation { get; set; }
    }
}
