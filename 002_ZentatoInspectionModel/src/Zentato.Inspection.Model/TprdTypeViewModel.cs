/*
 * Read model for one product type, with the same fields as the create model; C_Code has the same
 * type as TprdProdSKUViewModel.C_TypeCode.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TprdTypeViewModel : BaseViewModel
    {
        public Guid C_Code { get; set; }
        public string C_Name { get; set; }
        public int? I_IfFPP { get; set; }
        public int? I_Sort { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }
}
