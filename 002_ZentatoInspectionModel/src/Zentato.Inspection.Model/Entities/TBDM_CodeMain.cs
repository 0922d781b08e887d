/*
 * Header of a code list, with a name, sort order, audit fields and the TBDM_CodeDetail entries
 * that belong to it.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.Entities
{
    public partial class TBDM_CodeMain
    {
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual ICollection<TBDM_CodeDetail> TBDM_CodeDetails { get; set; }

        public TBDM_CodeMain()
        {
            // Starts as an empty set so details can be added to a new header right away, without a
            // null check.
            TBDM_CodeDetails = new HashSet<TBDM_CodeDetail>();
        }
    }
}
