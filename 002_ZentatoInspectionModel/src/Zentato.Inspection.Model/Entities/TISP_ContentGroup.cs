/*
 * Models a group of inspection content items. The group reaches its items through
 * TISP_ContentGroupItem rows in TISP_ContentGroupItems, which the constructor creates empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_ContentGroup
    {
        public TISP_ContentGroup()
        {
            TISP_ContentGroupItems = new HashSet<TISP_ContentGroupItem>();
        }

        /// <summary>
        /// G_ID has no initializer, so a new group needs its key assigned before it is saved.
        /// </summary>
        [Key]
        public Guid G_ID { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_Name { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// I_Type is a plain int, so a group built without a type has type 0.
        /// </summary>
        public int I_Type { get; set; }
        public string C_PatrolItem { get; set; }
        /// <summary>
        /// The user keys here use a G_ prefix, matching G_CreateByNavigation and
        /// G_LastUpdatedByNavigation.
        /// </summary>
        public Guid G_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? G_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TPNT_Store C_StoreCodeNavigation { get; set; }
        public virtual TSYS_User G_CreateByNavigation { get; set; }
        public virtual TSYS_User G_LastUpdatedByNavigation { get; set; }
        public virtual ICollection<TISP_ContentGroupItem> TISP_ContentGroupItems { get; set; }
    }
}
