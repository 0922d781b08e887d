/*
 * Holds one area inside a store: its codes and names, an image, a sort order, audit fields and a
 * status. It links to the users who created and last updated it, to its store, and to the spots
 * and products that refer to it.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TPNT_Area
    {
        /// <summary>
        /// Starting both collections as empty sets means a new area never returns null for them, so
        /// children can be added directly.
        /// </summary>
        public TPNT_Area()
        {
            TISP_Spots = new HashSet<TISP_Spot>();
            TPRD_Products = new HashSet<TPRD_Product>();
        }

        /// <summary>
        /// This is a string, while TPNT_Store's C_ID is a Guid, so it cannot hold that key
        /// directly.
        /// </summary>
        public string C_StoreCode { get; set; }
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_SName { get; set; }
        public string C_ImageUrl { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TPNT_Store C_StoreCodeNavigation { get; set; }
        public virtual ICollection<TISP_Spot> TISP_Spots { get; set; }
        public virtual ICollection<TPRD_Product> TPRD_Products { get; set; }
    }
}
