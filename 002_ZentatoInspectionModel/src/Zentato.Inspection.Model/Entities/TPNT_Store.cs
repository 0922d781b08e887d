/*
 * Describes a store. It carries a license code, an area code, a store type, address and GPS text,
 * and large-screen map settings. It reaches the license, type, area and audit users through single
 * navigations, and holds sets of the content groups, contents, reports, spots, areas, org links,
 * logs and products attached to it.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TPNT_Store
    {
        /// <summary>
        /// All eight collections start as empty HashSets. Adding children needs no null check, and
        /// because the class does not override Equals, the sets compare entries by reference.
        /// </summary>
        public TPNT_Store()
        {
            TISP_ContentGroups = new HashSet<TISP_ContentGroup>();
            TISP_Contents = new HashSet<TISP_Content>();
            TISP_Reports = new HashSet<TISP_Report>();
            TISP_Spots = new HashSet<TISP_Spot>();
            TPNT_Areas = new HashSet<TPNT_Area>();
            TPNT_StoreOrgs = new HashSet<TPNT_StoreOrg>();
            TPRD_Logs = new HashSet<TPRD_Log>();
            TPRD_Products = new HashSet<TPRD_Product>();
        }

        /// <summary>
        /// The store has a Guid C_ID and a separate string C_Code, so other entities' string store
        /// codes cannot match C_ID directly.
        /// </summary>
        public Guid C_ID { get; set; }
        public string C_LicenseCode { get; set; }
        public string C_AreaCode { get; set; }
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_SName { get; set; }
        /// <summary>
        /// A Guid, which matches the Guid C_Code of TPNT_Type and is backed by
        /// C_TypeCodeNavigation.
        /// </summary>
        public Guid C_TypeCode { get; set; }
        public string C_Address { get; set; }
        public string C_GPS { get; set; }
        public int? I_Sort { get; set; }
        /// <summary>
        /// Large-screen position and zoom are free-form strings kept apart from C_GPS; nothing here
        /// parses them.
        /// </summary>
        public string C_LargeScreenGPS { get; set; }
        public string C_LargeScreenZoom { get; set; }
        public string C_Logo { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TBDM_Area C_AreaCodeNavigation { get; set; }
        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TSYS_License C_LicenseCodeNavigation { get; set; }
        public virtual TPNT_Type C_TypeCodeNavigation { get; set; }
        /// <summary>
        /// Each set is only as full as the store's children that are attached to this instance; a
        /// store freshly created by its constructor has none.
        /// </summary>
        public virtual ICollection<TISP_ContentGroup> TISP_ContentGroups { get; set; }
        public virtual ICollection<TISP_Content> TISP_Contents { get; set; }
        public virtual ICollection<TISP_Report> TISP_Reports { get; set; }
        public virtual ICollection<TISP_Spot> TISP_Spots { get; set; }
        public virtual ICollection<TPNT_Area> TPNT_Areas { get; set; }
        public virtual ICollection<TPNT_StoreOrg> TPNT_StoreOrgs { get; set; }
        public virtual ICollection<TPRD_Log> TPRD_Logs { get; set; }
        public virtual ICollection<TPRD_Product> TPRD_Products { get; set; }
    }
}
