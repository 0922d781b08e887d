/*
 * City level of the region hierarchy, linked up to its province and down to its areas.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.Entities
{
    public partial class TBDM_City
    {
        public string C_Code { get; set; }
        public string C_ProvCode { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_Status { get; set; }

        public virtual TBDM_Prov C_ProvCodeNavigation { get; set; }
        public virtual ICollection<TBDM_Area> TBDM_Areas { get; set; }

        public TBDM_City()
        {
            // Set to an empty HashSet on creation, so a new city's area list is not null until
            // replaced.
            TBDM_Areas = new HashSet<TBDM_Area>();
        }
    }
}
