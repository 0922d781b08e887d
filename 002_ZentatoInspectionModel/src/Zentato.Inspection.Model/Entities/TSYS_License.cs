/*
 * Describes a customer license: its type, code, name, member and spot quantities, a file path and
 * a start and end date. It links to its license type and audit users and holds the stores,
 * organisations, roles and users under it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_License
    {
        /// <summary>
        /// All four collections start empty so they are never null.
        /// </summary>
        public TSYS_License()
        {
            TPNT_Stores = new HashSet<TPNT_Store>();
            TSYS_Orgs = new HashSet<TSYS_Org>();
            TSYS_Roles = new HashSet<TSYS_Role>();
            TSYS_Users = new HashSet<TSYS_User>();
        }

        /// <summary>
        /// The key is the Guid C_ID; C_Code is a separate string.
        /// </summary>
        [Key]
        public Guid C_ID { get; set; }
        /// <summary>
        /// A string, matching TSYS_LicenseType's string C_Code through C_TypeCodeNavigation.
        /// </summary>
        public string C_TypeCode { get; set; }
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public int I_MemberQty { get; set; }
        public int I_SpotQty { get; set; }
        public string C_FilePath { get; set; }
        /// <summary>
        /// Both dates are required values; neither can be null.
        /// </summary>
        public DateTime D_StartDate { get; set; }
        public DateTime D_EndDate { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TSYS_LicenseType C_TypeCodeNavigation { get; set; }
        public virtual ICollection<TPNT_Store> TPNT_Stores { get; set; }
        public virtual ICollection<TSYS_Org> TSYS_Orgs { get; set; }
        public virtual ICollection<TSYS_Role> TSYS_Roles { get; set; }
        public virtual ICollection<TSYS_User> TSYS_Users { get; set; }
    }
}
