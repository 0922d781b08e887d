/*
 * Editable product type fields only; it carries no key and no audit fields.
 */
namespace Zentato.Inspection.Model
{
    public class TprdTypeUpdateModel
    {
        public string C_Name { get; set; }
        public int? I_IfFPP { get; set; }
        public int? I_Sort { get; set; }
        public string C_Status { get; set; }
    }
}
