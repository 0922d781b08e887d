/*
 * Defines a license type by string code, with maximum member, spot and file-size limits. It links
 * to audit users, to the privileges granted to the type and to the licenses of that type.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_LicenseType
    {
        /// <summary>
        /// Both collections start empty so they are never null.
        /// </summary>
        public TSYS_LicenseType()
        {
            TSYS_LicenseTypePrivs = new HashSet<TSYS_LicenseTypePriv>();
            TSYS_Licenses = new HashSet<TSYS_License>();
        }

        public string C_Code { get; set; }
        public string C_Name { get; set; }
        /// <summary>
        /// The three limits are non-nullable ints and default to 0 when unset.
        /// </summary>
        public int I_MaxMemberQty { get; set; }
        public int I_MaxSpotQty { get; set; }
        public int I_MaxFileSize { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual ICollection<TSYS_LicenseTypePriv> TSYS_LicenseTypePrivs { get; set; }
        public virtual ICollection<TSYS_License> TSYS_Licenses { get; set; }
    }
}
