/*
 * Holds spot filters by store, number, name, position, QR code, area and status; every filter is a
 * string, status included.
 */
namespace Zentato.Inspection.Model.SearchModel
{
    public class TispSpotSearchModel : BaseSearchModel
    {
        public string C_StoreCode { get; set; }
        public string C_Number { get; set; }

        public string C_Name { get; set; }

        public string C_Position { get; set; }

        public string C_QRCode { get; set; }

        public string C_AreaCode { get; set; }

        public string C_Status { get; set; }
    }
}
