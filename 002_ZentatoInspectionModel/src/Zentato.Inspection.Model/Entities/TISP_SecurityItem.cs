/*
 * Represents a security entry under a record item, with its text, a remark, audit fields and a set
 * of images that the constructor starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_SecurityItem
    {
        public TISP_SecurityItem()
        {
            TISP_SecurityImages = new HashSet<TISP_SecurityImage>();
        }

        /// <summary>
        /// This key has no initializer, so a new security item needs C_ID set before it is saved.
        /// </summary>
        [Key]
        public Guid C_ID { get; set; }
        public Guid C_RecordItemCode { get; set; }
        public string C_SecurityContent { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TISP_RecordItem C_RecordItemCodeNavigation { get; set; }
        public virtual ICollection<TISP_SecurityImage> TISP_SecurityImages { get; set; }
    }
}
