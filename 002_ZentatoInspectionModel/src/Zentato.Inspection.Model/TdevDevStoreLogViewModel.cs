/*
 * Output shape of a log entry, adding id and creation audit to the creation fields.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TdevDevStoreLogViewModel:BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_Type { get; set; }
        public string C_DeviceCode { get; set; }
        public string C_LogMsg { get; set; }
        public string C_Remark { get; set; }
        /// <summary>
        /// A non-nullable Guid, so an unset creator is Guid.Empty.
        /// </summary>
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}
