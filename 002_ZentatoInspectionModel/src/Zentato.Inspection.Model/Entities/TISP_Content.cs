/*
 * Models an inspection content item and the rows that refer to it. The constructor fills all three
 * child collections, so code can add to them on a new object without null checks. Each instance
 * gets a fresh Guid key. Navigation properties reach its creator, last updater, store, group
 * items, record items and spot contents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_Content
    {
        public TISP_Content()
        {
            TISP_ContentGroupItems = new HashSet<TISP_ContentGroupItem>();
            TISP_RecordItems = new HashSet<TISP_RecordItem>();
            TISP_SpotContents = new HashSet<TISP_SpotContent>();
        }

        public string C_StoreCode { get; set; }
        public string C_Name { get; set; }
        [Key]
        public Guid C_ID { get; set; } = Guid.NewGuid();
        public string C_AlarmLevel { get; set; }
        /// <summary>
        /// The sort order is nullable, so an item may have no position.
        /// </summary>
        public int? I_Sort { get; set; }
        
        /// <summary>
        /// 图纸编号
        /// </summary>
        public string C_Number { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TPNT_Store C_StoreCodeNavigation { get; set; }
        public virtual ICollection<TISP_ContentGroupItem> TISP_ContentGroupItems { get; set; }
        public virtual ICollection<TISP_RecordItem> TISP_RecordItems { get; set; }
        public virtual ICollection<TISP_SpotContent> TISP_SpotContents { get; set; }
    }
}
