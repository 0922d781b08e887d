/*
 * Product search filters held as plain strings, including the spot code that the other product
 * models keep as a Guid.
 */
namespace Zentato.Inspection.Model
{
    public class TprdProductSearchModel : BaseSearchModel
    {
        public string C_AreaCode { get; set; }
        public string C_QRCode { get; set; }
        public string C_SKUCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DeviceCode { get; set; }
        public string C_SpotCode { get; set; }
        public string FilterCode { get; set; }
    }
}
