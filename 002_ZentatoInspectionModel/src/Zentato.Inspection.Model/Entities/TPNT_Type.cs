/*
 * Holds a store type keyed by a Guid code, with a name, a sort order, a status and its stores.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TPNT_Type
    {
        /// <summary>
        /// Starts the store set empty so it is never null.
        /// </summary>
        public TPNT_Type()
        {
            TPNT_Stores = new HashSet<TPNT_Store>();
        }

        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_Status { get; set; }

        public virtual ICollection<TPNT_Store> TPNT_Stores { get; set; }
    }
}
