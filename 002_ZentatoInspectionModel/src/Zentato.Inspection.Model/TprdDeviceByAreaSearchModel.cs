/*
 * Search filter that narrows devices by area code and store code.
 */
namespace Zentato.Inspection.Model
{
    public class TprdDeviceByAreaSearchModel : BaseSearchModel
    {
        public string C_AreaCode { get; set; }
        public string C_StoreCode { get; set; }
    }
}
