/*
 * Represents one inspection record taken at a spot. The record owns its record items through
 * TISP_RecordItems, which starts empty on construction so items can be added at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_Record
    {
        public TISP_Record()
        {
            TISP_RecordItems = new HashSet<TISP_RecordItem>();
        }

        [Key]
        public Guid C_ID { get; set; } = Guid.NewGuid();
        /// <summary>
        /// C_SpotCode holds a spot's Guid, the same type as TISP_Spot.C_Code, which is that
        /// entity's key.
        /// </summary>
        public Guid C_SpotCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TISP_Spot C_SpotCodeNavigation { get; set; }
        public virtual ICollection<TISP_RecordItem> TISP_RecordItems { get; set; }
    }
}
