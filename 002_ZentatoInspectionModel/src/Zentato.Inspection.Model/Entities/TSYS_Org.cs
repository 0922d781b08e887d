/*
 * Describes an organisation inside a license, arranged as a tree: each row may name a parent by
 * Guid, and the parent lists its children. It carries names, level and type text, contact and GIS
 * strings, audit fields, its store links and its users.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_Org
    {
        /// <summary>
        /// The child, store-link and user sets start empty, so a leaf organisation yields empty
        /// collections, not null.
        /// </summary>
        public TSYS_Org()
        {
            InverseC_ParentCodeNavigation = new HashSet<TSYS_Org>();
            TPNT_StoreOrgs = new HashSet<TPNT_StoreOrg>();
            TSYS_Users = new HashSet<TSYS_User>();
        }

        /// <summary>
        /// An int K_ID exists alongside the Guid C_Code. C_ParentCode is a Guid, so parents are
        /// referenced by C_Code.
        /// </summary>
        public int K_ID { get; set; }
        public string C_LicenseCode { get; set; }
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_SName { get; set; }
        public string C_LName { get; set; }
        public string C_Level { get; set; }
        /// <summary>
        /// Null when the organisation has no parent, that is, at the top of its tree.
        /// </summary>
        public Guid? C_ParentCode { get; set; }
        public string C_Type { get; set; }
        public string C_Phone { get; set; }
        public string C_Linker { get; set; }
        public string C_GIS { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TSYS_License C_LicenseCodeNavigation { get; set; }
        public virtual TSYS_Org C_ParentCodeNavigation { get; set; }
        /// <summary>
        /// Holds the children whose parent navigation points at this organisation; it is the
        /// inverse of C_ParentCodeNavigation.
        /// </summary>
        public virtual ICollection<TSYS_Org> InverseC_ParentCodeNavigation { get; set; }
        public virtual ICollection<TPNT_StoreOrg> TPNT_StoreOrgs { get; set; }
        public virtual ICollection<TSYS_User> TSYS_Users { get; set; }
    }
}
