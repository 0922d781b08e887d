/*
 * Stores one image URL that belongs to a security item through C_SecurityRecordCode, with a new
 * Guid key for each instance.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_SecurityImage
    {
        [Key]
        public Guid C_ID { get; set; } = Guid.NewGuid();
        public Guid C_SecurityRecordCode { get; set; }
        public string C_ImageUrl { get; set; }
        public string C_Status { get; set; }

        public virtual TISP_SecurityItem C_SecurityRecordCodeNavigation { get; set; }
    }
}
