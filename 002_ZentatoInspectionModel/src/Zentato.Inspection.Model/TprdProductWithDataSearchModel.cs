/*
 * Product search filter by area code and store code only.
 */
namespace Zentato.Inspection.Model
{
    public class TprdProductWithDataSearchModel : BaseSearchModel
    {
        public string C_AreaCode { get; set; }
        public string C_StoreCode { get; set; }
    }
}
