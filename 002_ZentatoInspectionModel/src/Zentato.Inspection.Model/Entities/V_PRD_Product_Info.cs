/*
 * A flat, read-shaped class with no key attribute. It puts per-item fields (QR and SKU codes,
 * store, device, spot and area, map position, dates, alarm state) beside product fields, product
 * type fields and display names.
 */
using System;

namespace Zentato.Inspection.Model.Entities
{
    public class V_PRD_Product_Info
    {
        public Guid C_Code { get; set; }
        public string C_QRCode { get; set; }
        public string C_SKUCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DeviceCode { get; set; }
        public Guid? C_SpotCode { get; set; }
        public string C_AreaCode { get; set; }
        /// <summary>
        /// Map coordinates are nullable decimals, so a missing position must be handled before use.
        /// </summary>
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public DateTime? D_ProdDate { get; set; }
        public DateTime? D_ValiDate { get; set; }
        public string C_ImageUrl { get; set; }
        public DateTime? D_LastISP { get; set; }
        /// <summary>
        /// I_IsAlarm is a nullable int and C_AlarmMsg is a separate string. Neither is derived from
        /// the other here.
        /// </summary>
        public int? I_IsAlarm { get; set; }
        public string C_AlarmMsg { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// I_Status is an int, while C_Status further down is a string and C_StatusName is a
        /// separate display string. The three are distinct members.
        /// </summary>
        public int I_Status { get; set; }
        public DateTime D_CreateOn { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Name { get; set; }
        public string C_Spec { get; set; }
        public string C_Brand { get; set; }
        public string C_Vender { get; set; }
        public string C_ProdArea { get; set; }
        public string C_Unit { get; set; }
        public string C_ImagePath { get; set; }
        public string C_IconPath { get; set; }
        public int? I_MinStock { get; set; }
        public int? I_ValiDays { get; set; }
        public int? I_AlarmDays { get; set; }
        public string C_Status { get; set; }
        /// <summary>
        /// The type fields are all nullable or strings, so an item without a type still fits this
        /// shape.
        /// </summary>
        public Guid? TypeCode { get; set; }
        public string TypeName { get; set; }
        public string TypeStatus { get; set; }
        public string C_StatusName { get; set; }
        public string C_StoreName { get; set; }
    }
}
