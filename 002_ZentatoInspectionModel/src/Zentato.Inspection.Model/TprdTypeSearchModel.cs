/*
 * Product type search filter that holds only a name.
 */
namespace Zentato.Inspection.Model
{
    public class TprdTypeSearchModel : BaseSearchModel
    {
        public string C_Name { get; set; }
    }
}
