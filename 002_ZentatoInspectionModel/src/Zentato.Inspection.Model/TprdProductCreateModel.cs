/*
 * Input for creating a product record: QR and SKU codes, store, device, spot and area links, map
 * coordinates, dates and alarm fields.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TprdProductCreateModel : BaseViewModel
    {
        public string C_QRCode { get; set; }
        public string C_SKUCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DeviceCode { get; set; }
        /// <summary>
        /// This is a Guid here, while TprdProductSearchModel filters on a string spot code, so
        /// values pass between them only through conversion.
        /// </summary>
        public Guid? C_SpotCode { get; set; }
        public string C_AreaCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public DateTime? D_ProdDate { get; set; }
        public DateTime? D_ValiDate { get; set; }
        public string C_ImageUrl { get; set; }
        public DateTime? D_LastISP { get; set; }
        public int? I_IsAlarm { get; set; }
        public string C_AlarmMsg { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
    }
}
