/*
 * Holds a product type keyed by a Guid code, with a name, a flag number, sort order, audit fields,
 * status and the SKUs that use it.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TPRD_Type
    {
        /// <summary>
        /// Starts the SKU set empty so it is never null.
        /// </summary>
        public TPRD_Type()
        {
            TPRD_ProdSKUs = new HashSet<TPRD_ProdSKU>();
        }

        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        /// <summary>
        /// Nullable, so its absence is null rather than 0.
        /// </summary>
        public int? I_IfFPP { get; set; }
        public int? I_Sort { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual ICollection<TPRD_ProdSKU> TPRD_ProdSKUs { get; set; }
    }
}
