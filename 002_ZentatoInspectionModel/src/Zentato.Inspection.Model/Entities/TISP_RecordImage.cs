/*
 * Stores one image URL attached to a record item through C_RecordItemCode, with a fresh Guid key
 * for each instance.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_RecordImage
    {
        [Key]
        public Guid C_ID { get; set; } = Guid.NewGuid();
        public Guid C_RecordItemCode { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Status { get; set; }

        public virtual TISP_RecordItem C_RecordItemCodeNavigation { get; set; }
    }
}
