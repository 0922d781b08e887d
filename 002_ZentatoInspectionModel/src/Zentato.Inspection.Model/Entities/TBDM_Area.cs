/*
 * Area in the region hierarchy: it points up to its city through C_CityCode and down to the stores
 * filed under it.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.Entities
{
    public partial class TBDM_Area
    {
        public string C_Code { get; set; }
        public string C_CityCode { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_Status { get; set; }

        public virtual TBDM_City C_CityCodeNavigation { get; set; }
        public virtual ICollection<TPNT_Store> TPNT_Stores { get; set; }

        public TBDM_Area()
        {
            // Starts empty so stores can be added to a new area without a null check.
            TPNT_Stores = new HashSet<TPNT_Store>();
        }
    }
}
