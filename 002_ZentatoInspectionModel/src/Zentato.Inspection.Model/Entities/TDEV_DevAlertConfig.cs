/*
 * Alert configuration identified by C_Code, with name, remark, status and audit fields; the
 * creator and last updater are user Guids linked through navigations to TSYS_User.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations.Schema;
namespace Zentato.Inspection.Model.Entities
{
    public partial class TDEV_DevAlertConfig
    {
        public string C_Code { get; set; }
        public string C_Name { get; set; }
        public string C_Remark { get; set; }
        public System.Guid C_CreateBy { get; set; }
        public System.DateTime D_CreateOn { get; set; }
        /// <summary>
        /// Nullable, unlike the creator fields, so a configuration can exist with no update
        /// recorded.
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Status { get; set; }

        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
    }
}
