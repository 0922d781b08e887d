/*
 * One entry of a code list: C_MainCode ties it to its TBDM_CodeMain header, and the Guid user
 * columns link to TSYS_User for the creator and the last updater.
 */
using System;

namespace Zentato.Inspection.Model.Entities
{
    public partial class TBDM_CodeDetail
    {
        public string C_MainCode { get; set; }
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_Value { get; set; }
        public int? I_Sort { get; set; }
        public string C_IsSys { get; set; }
        public string C_Default { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// Nullable, so an entry that was never updated can leave both update fields empty.
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TBDM_CodeMain C_MainCodeNavigation { get; set; }
    }
}
