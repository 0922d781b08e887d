/*
 * Read model for one SKU record, holding its type link, stock and day thresholds, and creation and
 * update audit fields.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TprdProdSKUViewModel : BaseViewModel
    {

        public string C_SKUCode { get; set; }
        /// <summary>
        /// Has the same Guid type as the C_Code key of TprdTypeViewModel, and is null when no type
        /// is set.
        /// </summary>
        public Nullable<Guid> C_TypeCode { get; set; }
        public string C_Name { get; set; }
        public string C_Spec { get; set; }
        public string C_Brand { get; set; }
        public string C_Vender { get; set; }
        public string C_ProdArea { get; set; }
        public string C_Unit { get; set; }
        public string C_ImagePath { get; set; }
        public string C_IconPath { get; set; }
        /// <summary>
        /// Unlike the nullable counts below, this is a plain int, so an unset value reads as 0.
        /// </summary>
        public int I_MinStock { get; set; }
        public Nullable<int> I_ValiDays { get; set; }
        public Nullable<int> I_AlarmDays { get; set; }
        public Nullable<int> I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Nullable<Guid> C_LastUpdatedBy { get; set; }
        public Nullable<DateTime> D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }
}
