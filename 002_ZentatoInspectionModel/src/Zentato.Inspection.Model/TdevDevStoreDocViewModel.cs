/*
 * Output shape of a store document, with its descriptive fields, status and audit data.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TdevDevStoreDocViewModel:BaseViewModel
    {
        public string C_ID { get; set; }

        public string C_Name { get; set; }

        public string C_DevStoreCode { get; set; }

        public string C_Type { get; set; }

        public string C_Url { get; set; }

        public string C_Remark { get; set; }

        public Guid C_CreateBy { get; set; }

        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// Nullable, unlike the creation pair, so a record may have no last-update data.
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }

        public DateTime? D_LastUpdatedOn { get; set; }

        public string C_Status { get; set; }
    }
}
