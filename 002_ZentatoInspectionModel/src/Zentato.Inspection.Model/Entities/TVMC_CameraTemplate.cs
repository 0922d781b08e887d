/*
 * A string-keyed camera template record holding name, QR code, marker, origin, manufacturer, image
 * and icon paths, C_ThreeDPath, parameter text, contact details and website.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.Entities
{
    public class TVMC_CameraTemplate
    {
        [Key]
        public string C_ID { get; set; }
        public string C_Name { get; set; }
        public string C_QRCode { get; set; }
        public string C_Marker { get; set; }
        public string C_ProdArea { get; set; }
        public string C_Manufacturer { get; set; }
        public string C_ImagePath { get; set; }
        public string C_IconPath { get; set; }
        public string C_ThreeDPath { get; set; }
        public string C_Parameter { get; set; }
        public string C_Contacts { get; set; }
        public string C_ContactPhone { get; set; }
        public string C_OfficialWebsiteUrl { get; set; }
        /// <summary>
        /// I_ValiDays and I_Sort are nullable ints. Nullable&lt;int&gt; is the same type as int?.
        /// </summary>
        public Nullable<int> I_ValiDays { get; set; }
        public Nullable<int> I_Sort { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// As in TVMC_Camera, the audit fields are strings, and the last-update pair stays null
        /// until the record is changed.
        /// </summary>
        public string C_CreateBy { get; set; }
        public System.DateTime D_CreateOn { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public Nullable<System.DateTime> D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }
    }
}
