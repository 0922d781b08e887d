/*
 * Links one store, by string code, to one organisation, by Guid, with a free-form type string and
 * creation audit. It has no update fields, so changing a link means replacing the row.
 */
using System;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TPNT_StoreOrg
    {
        public string C_StoreCode { get; set; }
        public Guid C_OrgCode { get; set; }
        public string C_Type { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_Org C_OrgCodeNavigation { get; set; }
        public virtual TPNT_Store C_StoreCodeNavigation { get; set; }
    }
}
