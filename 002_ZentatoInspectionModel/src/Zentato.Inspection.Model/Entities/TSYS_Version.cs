using System;

namespace Zentato.Inspection.Model.Entities
{
    /// <summary>
    /// Records an app version with its code, update text and download URL, plus audit fields. The
    /// two navigations point to the creating and last-updating users.
    /// </summary>
    public class TSYS_Version
    {
        public Guid C_ID { get; set; }
        public string C_AppCode { get; set; }
        public string C_VersionCode { get; set; }
        public string C_UpdateContent { get; set; }
        public string C_DownloadURL { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        /// <summary>
        /// These match TSYS_User's TSYS_VersionC_CreateByNavigations and
        /// TSYS_VersionC_LastUpdatedByNavigations collections.
        /// </summary>
        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
    }
}
