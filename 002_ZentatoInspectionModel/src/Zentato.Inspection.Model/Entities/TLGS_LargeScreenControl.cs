/*
 * Describes one control placed on a screen: its control ID and name, type, script, style and
 * template text, a password field, audit fields and a status. Every field except the timestamps is
 * an unconstrained string.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public partial class TLGS_LargeScreenControl
    {
        [Key]
        public string C_ID { get; set; }
        /// <summary>
        /// No navigation property or foreign-key attribute is declared for this code, so nothing in
        /// this class checks it.
        /// </summary>
        public string C_LargeScreenCode { get; set; }
        public string C_ControlID { get; set; }
        public string C_ControlName { get; set; }
        public string C_Type { get; set; }
        public string C_Script { get; set; }
        public string C_Style { get; set; }
        public string C_Template { get; set; }
        public string C_Password { get; set; }
        public string C_Remark { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Creator { get; set; }
        public string C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Modifier { get; set; }
        public string C_Status { get; set; }
    }
}
