/*
 * Represents one entry inside an inspection record, naming the content checked and the text
 * entered for it. It sits between TISP_Record and TISP_Content, and it owns images and security
 * items whose collections the constructor creates empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_RecordItem
    {
        public TISP_RecordItem()
        {
            TISP_RecordImages = new HashSet<TISP_RecordImage>();
            TISP_SecurityItems = new HashSet<TISP_SecurityItem>();
        }

        [Key]
        public Guid C_ID { get; set; } = Guid.NewGuid();
        /// <summary>
        /// C_RecordCode and C_ContentCode hold the Guid keys of the parent record and of the
        /// content definition this entry answers.
        /// </summary>
        public Guid C_RecordCode { get; set; }
        public Guid C_ContentCode { get; set; }
        public string C_InspectionContent { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TISP_Content C_ContentCodeNavigation { get; set; }
        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TISP_Record C_RecordCodeNavigation { get; set; }
        public virtual ICollection<TISP_RecordImage> TISP_RecordImages { get; set; }
        public virtual ICollection<TISP_SecurityItem> TISP_SecurityItems { get; set; }
    }
}
