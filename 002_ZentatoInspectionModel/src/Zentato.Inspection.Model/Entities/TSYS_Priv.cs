/*
 * Describes a privilege, such as a module, page or menu entry, arranged as a tree through string
 * parent codes. It links to the license types and roles that grant it and has no audit fields.
 */
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_Priv
    {
        /// <summary>
        /// All three collections start empty so they are never null.
        /// </summary>
        public TSYS_Priv()
        {
            InverseC_ParentCodeNavigation = new HashSet<TSYS_Priv>();
            TSYS_LicenseTypePrivs = new HashSet<TSYS_LicenseTypePriv>();
            TSYS_RolePrivs = new HashSet<TSYS_RolePriv>();
        }

        public string C_Code { get; set; }
        /// <summary>
        /// A string code, which may be null, pointing at the parent privilege's C_Code. The inverse
        /// collection lists the children.
        /// </summary>
        public string C_ParentCode { get; set; }
        public string C_Module { get; set; }
        public string C_Type { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_PageUrl { get; set; }
        public string C_Remark { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_Priv C_ParentCodeNavigation { get; set; }
        public virtual ICollection<TSYS_Priv> InverseC_ParentCodeNavigation { get; set; }
        public virtual ICollection<TSYS_LicenseTypePriv> TSYS_LicenseTypePrivs { get; set; }
        public virtual ICollection<TSYS_RolePriv> TSYS_RolePrivs { get; set; }
    }
}
