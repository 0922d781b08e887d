/*
 * Records one named, typed event that carries a control code, a store code and a box code, plus
 * creator, modifier and status strings. Only the timestamps are not strings.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public partial class TLGS_LargeScreenEvent
    {
        [Key]
        public string C_ID { get; set; }
        public string C_ControlCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_BoxCode { get; set; }
        public string C_Name { get; set; }
        public string C_Type { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Creator { get; set; }
        public string C_LastUpdatedBy { get; set; }
        /// <summary>
        /// Stays null until it is set, whereas D_CreateOn defaults to DateTime.MinValue.
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Modifier { get; set; }
        public string C_Status { get; set; }
    }
}
