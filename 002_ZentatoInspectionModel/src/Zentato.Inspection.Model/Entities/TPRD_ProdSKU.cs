/*
 * Holds a SKU definition: an optional product type, names and specification text, image paths, a
 * minimum stock, validity and alarm day counts, audit fields and the products built on it.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TPRD_ProdSKU
    {
        /// <summary>
        /// Starts the product set empty so it is never null.
        /// </summary>
        public TPRD_ProdSKU()
        {
            TPRD_Products = new HashSet<TPRD_Product>();
        }

        public string C_SKUCode { get; set; }
        /// <summary>
        /// Nullable, so a SKU may have no type; it matches TPRD_Type's Guid C_Code through
        /// C_TypeCodeNavigation.
        /// </summary>
        public Guid? C_TypeCode { get; set; }
        public string C_Name { get; set; }
        public string C_Spec { get; set; }
        public string C_Brand { get; set; }
        public string C_Vender { get; set; }
        public string C_ProdArea { get; set; }
        public string C_Unit { get; set; }
        public string C_ImagePath { get; set; }
        public string C_IconPath { get; set; }
        /// <summary>
        /// Not nullable, so a SKU with no stated minimum stock holds 0. The day counts below may be
        /// null instead.
        /// </summary>
        public int I_MinStock { get; set; }
        public int? I_ValiDays { get; set; }
        public int? I_AlarmDays { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TPRD_Type C_TypeCodeNavigation { get; set; }
        public virtual ICollection<TPRD_Product> TPRD_Products { get; set; }
    }
}
