/*
 * Top of the region hierarchy: a province with its cities, whose set starts empty in the
 * constructor.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model.Entities
{
    public partial class TBDM_Prov
    {
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_Status { get; set; }

        public virtual ICollection<TBDM_City> TBDM_Cities { get; set; }

        public TBDM_Prov()
        {
            TBDM_Cities = new HashSet<TBDM_City>();
        }
    }
}
